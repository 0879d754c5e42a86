namespace cms.components
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Configuration;
    using System.Data.SqlTypes;
    using System.Data.SqlClient;
	/// <summary>
	///		Summary description for verify.
	/// </summary>
	public class verify : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel pnl;
		protected System.Web.UI.WebControls.TextBox txtVerify;
		protected System.Web.UI.WebControls.Button Button1;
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

		/// <summary>
		/// Marks verified every account whose stored code equals the trimmed input, by setting
		/// User_VerCode to '0'. The form panel is hidden on both outcomes.
		/// </summary>
		protected void Button1_Click(object sender, System.EventArgs e)
		{
			pnl.Visible = false;
			SqlConnection MyConnection = new SqlConnection(ConfigurationSettings.AppSettings["connString"]);
			// A used code is overwritten, so entering the same code again matches no row.
			SqlCommand MyVerifyCommand = new SqlCommand("UPDATE gk_USERS SET User_VerCode='0' WHERE User_VerCode=@VerCode", MyConnection);
			MyVerifyCommand.Parameters.AddWithValue("@VerCode", txtVerify.Text.Trim());
			MyConnection.Open();
			int Rows;
			try
			{
				Rows = MyVerifyCommand.ExecuteNonQuery();
			}
			finally
			{
				MyConnection.Close();
				MyVerifyCommand.Dispose();

				MyConnection.Dispose();
			}

			// If ExecuteNonQuery throws, the exception leaves after the finally block runs. Rows
			// is therefore always assigned here.
			if (Rows == 0)
			{
				lblMessage.Text = "That verification code is not valid";
				return;
			}
			lblMessage.Text= "Your account has now been verified, you can now login";
		}
	}
}
