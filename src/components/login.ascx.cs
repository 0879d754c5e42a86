namespace cms.components
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;
	using System.Data.SqlClient;

	/// <summary>
	///		Summary description for login.
	/// </summary>
	public class login : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.Button btnLogin;
		protected System.Web.UI.WebControls.Label lblMessage;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

		protected void btnLogin_Click(object sender, System.EventArgs e)
		{
			SqlConnection MyConnection = new SqlConnection(ConfigurationSettings.AppSettings["connString"]);
			SqlDataAdapter MyCommand = new SqlDataAdapter("SELECT User_Name, User_VerCode FROM gk_Users WHERE User_Name=@UserName AND User_Password=@UserPassword", MyConnection);
			MyCommand.SelectCommand.Parameters.AddWithValue("@UserName", txtUserName.Text.Trim());
			MyCommand.SelectCommand.Parameters.AddWithValue("@UserPassword", register.HashPassword(txtPassword.Text));
			DataSet ds = new DataSet("ds");
			MyCommand.Fill(ds, "Users");

			if (ds.Tables["Users"].Rows.Count == 0)
			{
				lblMessage.Text = "Wrong user name or password";
			}
			else if (ds.Tables["Users"].Rows[0]["User_VerCode"].ToString().Trim() != "0")
			{
				//verify.ascx sets the code to 0
				lblMessage.Text = "Your account has not been verified yet";
			}
			else
			{
				System.Web.Security.FormsAuthentication.SetAuthCookie(ds.Tables["Users"].Rows[0]["User_Name"].ToString().Trim(), false);
				Response.Redirect("?");
			}
		}
	}
}
