/*
 * Lets the signed-in user edit the email and home page stored in their gk_Users row. Page_Load
 * reads the row by identity name and fills the boxes on first display. btnTopInput_Click then
 * writes the trimmed box values back to that same row.
 */
namespace cms.components
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;
	using System.Data.SqlTypes;
	using System.Data.SqlClient;
	/// <summary>
	///		Summary description for editprofile.
	/// </summary>
	public class editprofile : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtEmailAddress;
		protected System.Web.UI.WebControls.TextBox txtHomePage;
		protected System.Web.UI.WebControls.Button btnTopInput;
		protected System.Web.UI.WebControls.Label lblMessage;

		/// <summary>
		/// The name box is set from the identity on every request, postbacks included.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			txtUserName.Text = this.Context.User.Identity.Name;

			SqlConnection MyConnection = new SqlConnection(ConfigurationSettings.AppSettings["connString"]);
			SqlDataAdapter MyCommand = new SqlDataAdapter("SELECT * FROM gk_Users Where User_name=@UserName", MyConnection);
			MyCommand.SelectCommand.Parameters.AddWithValue("@UserName", this.Context.User.Identity.Name);
			DataSet ds = new DataSet("ds");
			MyCommand.Fill(ds, "Users");
            
			// The click handler runs after Page_Load and reads these boxes, so filling them only
			// on first display keeps what the user typed. Refilling them on a postback would save
			// the old values.
			if (!IsPostBack)
			{
				// Expects a row for the signed-in name; if there is none, Rows[0] throws.
				txtEmailAddress.Text = ds.Tables["Users"].Rows[0]["User_Email"].ToString().Trim();
				txtHomePage.Text = ds.Tables["Users"].Rows[0]["User_Homepage"].ToString().Trim();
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

		protected void btnTopInput_Click(object sender, System.EventArgs e)
		{
			//update the user info
			SqlConnection MyConnection = new SqlConnection(ConfigurationSettings.AppSettings["connString"]);
			// The row is chosen by the identity name, not by txtUserName, so the user name box
			// cannot change which account is updated.
			SqlCommand MyUpdateCommand = new SqlCommand("Update gk_Users SET User_Email=@UserEmail, User_Homepage=@UserHomepage WHERE User_Name=@UserName", MyConnection);
			MyUpdateCommand.Parameters.AddWithValue("@UserEmail", txtEmailAddress.Text.Trim());
			MyUpdateCommand.Parameters.AddWithValue("@UserHomepage", txtHomePage.Text.Trim());
			MyUpdateCommand.Parameters.AddWithValue("@UserName", this.Context.User.Identity.Name);
			MyConnection.Open();
			try
			{
				// The connection was opened just before the try, so the finally block closes and
				// disposes it whether or not the update throws.
				MyUpdateCommand.ExecuteNonQuery();
			}
			finally
			{
				MyConnection.Close();
				MyUpdateCommand.Dispose();

				MyConnection.Dispose();
			}

			// Set after the finally block, so it shows only when the update did not throw.
			lblMessage.Text = "Changes Saved!";
		}
	}
}
