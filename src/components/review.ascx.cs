/*
 * Shows one review chosen by the review query value. Its row is read from gk_review into the
 * title, content, poster link and date labels. An empty value or an id with no row gets a red
 * not-found message instead.
 */
namespace cms.components
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Configuration;
    using System.Data.SqlTypes;
    using System.Data.SqlClient;
	using System.Security.Cryptography;
	using System.Web.Mail;
	/// <summary>
	///		Summary description for review.
	/// </summary>
	public class review : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblContent;
		protected System.Web.UI.WebControls.Label lblPoster;
		protected System.Web.UI.WebControls.Label lblDate;

	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Only an empty value lands here; "?review=3" passes "3" on to the query.
			if (Request.QueryString["review"] =="")
			{
				lblTitle.Text = "None selected";
				lblContent.ForeColor  = Color.Red;
				lblContent.Text = "That Review dosent exist";
			}
			else
			{
				SqlConnection MyConnection = new SqlConnection(ConfigurationSettings.AppSettings["connString"]);
				SqlDataAdapter MyCommand = new SqlDataAdapter("SELECT * FROM gk_review where review_id=@ReviewId", MyConnection);
				MyCommand.SelectCommand.Parameters.AddWithValue("@ReviewId", Request.QueryString["review"]);
				DataSet ds = new DataSet("ds");
				MyCommand.Fill(ds, "Review");
        
				// The table was filled as "Review". Looking it up as "review" still finds it,
				// because DataSet table names match regardless of case when only one table fits.
				if (ds.Tables["review"].Rows.Count == 0)
				{
					lblTitle.Text = "None Selected";
					lblContent.ForeColor  = Color.Red;
					lblContent.Text = "This Review does not exist";
					lblPoster.Text = "Automation Bot";
					lblDate.Text = System.DateTime.Now.Date.ToString();
				}
				else
				{
					lblTitle.Text= ds.Tables["Review"].Rows[0]["review_title"].ToString().Trim();
					// Stored CRLF line breaks become BR tags so paragraphs show in the label.
					lblContent.Text = ds.Tables["Review"].Rows[0]["review_content"].ToString().Trim().Replace("\r\n", "<BR>\r\n");
					// The owner is URL-encoded inside the ?profile= link and HTML-encoded as its
					// text, so the name links to that user's profile.
					lblPoster.Text = "<a href='?profile=" + HttpUtility.UrlEncode(ds.Tables["review"].Rows[0]["review_owner"].ToString().Trim()) + "'>" + HttpUtility.HtmlEncode(ds.Tables["review"].Rows[0]["review_owner"].ToString().Trim()) + "</a>";
					lblDate.Text = ds.Tables["Review"].Rows[0]["review_datetime"].ToString().Trim();
				}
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
