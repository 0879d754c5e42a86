/*
 * Picks the body of every page from the query string. The first key, or the whole query text when
 * there are no keys, selects one user control. That control is loaded into the ph placeholder
 * beside the top and nav controls. Unknown or empty names show the welcome control.
 */
namespace cms
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for _default.
	/// </summary>
	public class _default : System.Web.UI.Page
	{
		protected cms.components.top TopControl;
		protected cms.components.nav Nav1;
		protected System.Web.UI.WebControls.PlaceHolder ph;
        
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// "?article=5" yields "article" from its first key. A bare "?verify", as in the
			// registration email, has no key and is matched through the whole query text.
			string strPage = Request.QueryString.HasKeys() ? Request.QueryString.GetKey(0).Trim() : Request.QueryString.ToString().Trim();            
			
			System.Web.UI.Control MyC;
			switch (strPage)
			{                
				case "login":
					MyC = this.LoadControl("components/login.ascx");
					break;

				case "register":
					MyC = this.LoadControl("components/register.ascx");
					break;

				case "article":
					MyC = this.LoadControl("components/article.ascx");
					break;

				case "review":
					MyC = this.LoadControl("components/review.ascx");
					break;

				case "profile":
					MyC = this.LoadControl("components/profile.ascx");
					break;

				case "articlelist":
					MyC = this.LoadControl("components/articlelist.ascx");
					break;

				case "verify":
					MyC = this.LoadControl("components/verify.ascx");
					break;

				case "reviewlist":
					MyC = this.LoadControl("components/reviewlist.ascx");
					break;

				case "logout":           
					// Signing out clears the forms ticket. The redirect to "?" then sends the
					// browser back to the welcome page with no keys.
					System.Web.Security.FormsAuthentication.SignOut();
					Response.Redirect("?");
					MyC = this.LoadControl("components/welcome.ascx");
					break;                    

				case "editprofile":
					// Anonymous visitors get the login control in place of the profile editor,
					// which reads the signed-in name.
					if (User.Identity.IsAuthenticated == false)
					{
						MyC = this.LoadControl("components/login.ascx");
					}
					else
					{
						MyC = this.LoadControl("components/editprofile.ascx");
					}
					break;

				
				default:
					MyC = this.LoadControl("components/welcome.ascx");
					break;
			}
			ph.Controls.Add(MyC);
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
