/*
 * Creates an unverified account. On a valid postback, Submit1_ServerClick checks that the
 * passwords match and the user name is free. It then stores the name, email, hashed password and a
 * random verification code in gk_Users and mails the code to the given address. The verify control
 * later matches that code to finish activation. Page_Load must validate first, because the click
 * handler reads Page.IsValid.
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
	using System.Security.Cryptography;
	using System.Text;
	using System.Web.Mail;
	/// <summary>
	///		Summary description for register.
	/// </summary>
	public class register : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel pnlShow;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvUsername;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvPassword;
		protected System.Web.UI.WebControls.TextBox txtConfirmPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvConfirm;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator revEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvEmail;
		protected System.Web.UI.HtmlControls.HtmlInputSubmit Submit1;
		protected System.Web.UI.WebControls.ValidationSummary vSummary;
		protected System.Web.UI.WebControls.Label lblMessage;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Validation runs on every postback here, before the click handler, so IsValid holds
			// the validators' result when Submit1_ServerClick checks it.
			if (this.Page.IsPostBack) this.Page.Validate();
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

		protected void Submit1_ServerClick(object sender, System.EventArgs e)
		{
			if (!this.Page.IsValid) return;
			// The comparison is exact and untrimmed, so a trailing space in one box counts as a
			// mismatch.
			if (txtPassword.Text != txtConfirmPassword.Text)
			{
				lblMessage.Text = "Your passwords do not match!";
				return;
			}
			else
			{
				//First see if there is already a user in the system with this username
				SqlConnection MyConnection = new SqlConnection(ConfigurationSettings.AppSettings["connString"]);
				// The lookup matches on the trimmed user name alone, and any row found stops the
				// registration.
				SqlDataAdapter MyCommand = new SqlDataAdapter("SELECT User_ID FROM gk_USERS WHERE USER_Name=@UserName", MyConnection);
				MyCommand.SelectCommand.Parameters.AddWithValue("@UserName", txtUserName.Text.Trim());
				DataSet ds = new DataSet("ds");
				MyCommand.Fill(ds, "user");
        
				if (ds.Tables["user"].Rows.Count != 0)
				{
					lblMessage.Text = "There either is an account with that username, or that email address has been used before";
					// Fill opened and closed the connection itself, so only disposal is left on
					// this early return.
					MyConnection.Dispose();
					return;
				}

				SqlCommand MyInsertCommand;
				MyInsertCommand = new SqlCommand("INSERT INTO gk_USERS (User_Name, User_Password, User_Email, User_Vercode) VALUES (@UserName, @UserPassword, @UserEmail, @UserVerCode)", MyConnection);
       
				// Parameters are bound by name, so adding them in a different order from the
				// INSERT's column list does not matter.
				SqlParameter paramEmail = MyInsertCommand.Parameters.Add(new SqlParameter("@UserEmail", SqlDbType.Char, 50));
				paramEmail.Value = txtEmail.Text.Trim();
				SqlParameter paramUserName = MyInsertCommand.Parameters.Add(new SqlParameter("@UserName", SqlDbType.Char, 50));
				paramUserName.Value = txtUserName.Text.Trim();

				//Generate the VerCode
				RNGCryptoServiceProvider Rng = new RNGCryptoServiceProvider();
				// Sixteen random bytes become 32 lower-case hex characters, two per byte (a byte
				// of 10 gives "0a"). That length fits the 50-character parameter.
				byte[] CodeBytes = new byte[16];
				Rng.GetBytes(CodeBytes);
				StringBuilder sb = new StringBuilder();
				foreach (byte b in CodeBytes)
					sb.Append(b.ToString("x2"));

				//Now create a password
				string Password = HashPassword(txtPassword.Text);

				SqlParameter paramCode = MyInsertCommand.Parameters.Add(new SqlParameter("@UserVerCode", SqlDbType.Char, 50));
				paramCode.Value = sb.ToString();
				SqlParameter paramPassword = MyInsertCommand.Parameters.Add(new SqlParameter("@UserPassword", SqlDbType.Char, 50));
				paramPassword.Value = Password;
          
				// The row is stored before the mail is sent, so a failing send still leaves the
				// account in place with its code unused.
				MyConnection.Open();
				try
				{
					MyInsertCommand.ExecuteNonQuery();
				}
				finally
				{
					MyConnection.Close();
					MyConnection.Dispose();
					MyInsertCommand.Dispose();
				}

				//Send them an email

				MailMessage MyMail = new MailMessage();

				// An empty SmtpServer setting falls back to the local host.
				if (ConfigurationSettings.AppSettings["SmtpServer"].Length == 0)
				{                    
					SmtpMail.SmtpServer = "localhost"; 
				}
				else
				{
					SmtpMail.SmtpServer = ConfigurationSettings.AppSettings["SmtpServer"].Trim();     
				}
				MyMail.From = "automailer@" + Request.ServerVariables["SERVER_NAME"];
				MyMail.To = txtEmail.Text.Trim();
				MyMail.Subject = "Activate your account";
				MyMail.BodyFormat = MailFormat.Html;
				// The link is built from the host plus the request path with "default.aspx" cut
				// out, then ?verify appended. A request to a folder's default.aspx therefore
				// points at that folder.
				MyMail.Body = "<font face='Verdana' size=2>Account verification for [<strong>" + HttpUtility.HtmlEncode(txtUserName.Text.Trim()) + "</strong>]</p><p>In order to use your new account, you have to verify your account. Goto http://" + 

                    Request.ServerVariables["SERVER_NAME"] + Request.ServerVariables["url"].Replace("default.aspx", "") + "?verify and enter this code:</p><table width='250' border='0' cellspacing='0' cellpadding='0'><tr><td bgcolor='#D6D3CE'><strong>" + sb.ToString() + "</strong></td>  </tr></table></font>";    
				
				SmtpMail.Send(MyMail);
     
				// Hiding the form after success keeps the same details from being submitted again
				// from this page.
				pnlShow.Visible = false;
				lblMessage.Text = "An email has been sent to the address you provided, please check your email and follow the link specified";
			}

		}

		//The password as gk_Users holds it: MD5, lower-case hex
		internal static string HashPassword(string Password)
		{
			// MD5 gives 16 bytes, written out as 32 lower-case hex characters, the same width as
			// the verification code.
			MD5CryptoServiceProvider Prov = new System.Security.Cryptography.MD5CryptoServiceProvider();
			// ASCII encoding turns any character outside ASCII into '?', so such characters all
			// hash alike.
			byte[] ProvBytes = System.Text.Encoding.ASCII.GetBytes(Password);

			byte[] HashBytes = Prov.ComputeHash(ProvBytes);
			StringBuilder sb = new StringBuilder();
			foreach (byte b in HashBytes)
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}
}
