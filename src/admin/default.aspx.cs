namespace cms.admin
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Configuration;
    using System.Data.SqlTypes;
    using System.Data.SqlClient;

	/// <summary>
	///		Summary description for _default.
	/// </summary>
	public class _default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblSite;
		
		/// <summary>
		/// Only signed-in users whose gk_Users row has User_IsAdmin equal to "1" stay on this page;
		/// everyone else is redirected to the site root.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (this.Context.User.Identity.IsAuthenticated == false)
			{
				Response.Redirect("../?");
			}
			else
			{
				SqlConnection MyConnection = new SqlConnection(ConfigurationSettings.AppSettings["connString"]);
				// The user name is bound as a parameter from the signed-in identity, not from the
				// request.
				SqlDataAdapter MyCommand = new SqlDataAdapter("SELECT User_IsAdmin FROM gk_Users WHERE USER_NAME=@UserName", MyConnection);
				MyCommand.SelectCommand.Parameters.AddWithValue("@UserName", User.Identity.Name);
				DataSet ds = new DataSet("ds");
				MyCommand.Fill(ds, "Users");
                
				//if they are not the admin
				if (ds.Tables["users"].Rows[0]["User_IsAdmin"].ToString() != "1")
				{
					Response.Redirect("../?");
				}
			}
			// Response.Redirect ends the response by default, so only admins reach this line.
			lblSite.Text = Request.ServerVariables["SERVER_NAME"];
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
	}
}
