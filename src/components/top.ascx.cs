namespace cms.components
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for top.
	/// </summary>
	public class top : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel pnlLoggedIn;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Panel pnlNotLoggedIn;
		
		/// <summary>
		/// Exactly one of the two panels is visible. The user name label is filled only for a
		/// signed-in user.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (this.Context.User.Identity.IsAuthenticated == true)
			{
				pnlNotLoggedIn.Visible = false;
				pnlLoggedIn.Visible = true;
				lblUserName.Text = this.Context.User.Identity.Name;
			}
			else
			{
				pnlNotLoggedIn.Visible = true;
				pnlLoggedIn.Visible = false;
			}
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
