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
	///		Summary description for profile.
	/// </summary>
	public class profile : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblProfile;
		protected System.Web.UI.WebControls.Label lblEmailAddress;
		protected System.Web.UI.WebControls.Label lblHomePage;

		/// <summary>
		/// Public profile of the user named by the "profile" query value. An empty value or an
		/// unknown name redirects to the site root.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//If there is no specified profile send them back to the main page
			if (Request.QueryString["profile"] == "")
			{
				// Response.Redirect ends the response, so the lookup below is not reached for an
				// empty value.
				Response.Redirect("?");
			}

			//Get the user
			SqlConnection MyConnection = new SqlConnection(ConfigurationSettings.AppSettings["connString"]);
			SqlDataAdapter MyCommand = new SqlDataAdapter("SELECT * FROM gk_Users Where User_name=@UserName", MyConnection);
			MyCommand.SelectCommand.Parameters.AddWithValue("@UserName", Request.QueryString["profile"]);
			DataSet ds = new DataSet("ds");
			MyCommand.Fill(ds, "Users");
        
			if (ds.Tables["Users"].Rows.Count ==0)
			{
				//Not found, send them back to main page
				Response.Redirect("?");
			}
			else
			{
				
				lblEmailAddress.Text = HttpUtility.HtmlEncode(ds.Tables["Users"].Rows[0]["User_email"].ToString().Trim().Replace("@", " at ").Replace(".", " dot "));
                string homePage = ds.Tables["Users"].Rows[0]["User_Homepage"].ToString().Trim();
                // Only values passing IsLinkableUrl become anchors. Anything else is shown as
                // encoded text.
                if (IsLinkableUrl(homePage))
                {
                    lblHomePage.Text = "<a href=\"" + HttpUtility.HtmlAttributeEncode(homePage) + "\">" + HttpUtility.HtmlEncode(homePage) + "</a>";
                }
                else
                {
                    lblHomePage.Text = HttpUtility.HtmlEncode(homePage);
                }
			}
		}

		private static bool IsLinkableUrl(string url)
		{
			if (url.IndexOf(':') < 0)
			{
				return true;
			}
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
			}
			return false;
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
	}
}
