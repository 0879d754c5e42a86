/*
 * Shows one article chosen by the article query value. Its row is read from gk_Article, and its
 * title, overview, content, poster link and date go into labels. An empty value or an id with no
 * row gets a red not-found message instead.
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
	///		Summary description for article.
	/// </summary>
	public class article : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblOverview;
		protected System.Web.UI.WebControls.Label lblContent;
		protected System.Web.UI.WebControls.Label lblPoster;
		protected System.Web.UI.WebControls.Label lblDate;

		protected comments Comments1;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Only an empty value takes this branch. The id travels as the value of the "article"
			// key, so "?article=5" passes "5" to the query below.
			if (Request.QueryString["article"] =="")
			{
				lblTitle.Text = "None selected";
				lblContent.ForeColor  = Color.Red;
				lblContent.Text = "That article dosent exist";
			}
			else
			{
				SqlConnection MyConnection = new SqlConnection(ConfigurationSettings.AppSettings["connString"]);
				SqlDataAdapter MyCommand = new SqlDataAdapter("SELECT * FROM gk_Article where article_id=@ArticleId", MyConnection);
				MyCommand.SelectCommand.Parameters.AddWithValue("@ArticleId", Request.QueryString["article"]);
				DataSet ds = new DataSet("ds");
				MyCommand.Fill(ds, "Article");
        
				// An id with no matching row leaves the table empty. The labels then get
				// placeholder text and today's date in place of the article's fields.
				if (ds.Tables["Article"].Rows.Count ==0)
				{
					lblTitle.Text = "None Selected";
					lblContent.ForeColor  = Color.Red;
					lblContent.Text = "This article does not exist";
					lblPoster.Text = "Automation Bot";
					lblDate.Text = System.DateTime.Now.Date.ToString();
				}
				else
				{
					lblTitle.Text = ds.Tables["Article"].Rows[0]["article_title"].ToString().Trim();
					// Stored line breaks are turned into BR tags so paragraphs survive in the
					// rendered label; "a\r\nb" becomes "a<BR>\r\nb".
					lblContent.Text = ds.Tables["Article"].Rows[0]["article_content"].ToString().Trim().Replace("\r\n", "<BR>\r\n");
					// The owner name is URL-encoded for the link and HTML-encoded for its text.
					// The link goes to ?profile=, which default.aspx routes to the profile control
					// for that user.
					lblPoster.Text = "<a href='?profile=" + HttpUtility.UrlEncode(ds.Tables["Article"].Rows[0]["article_owner"].ToString().Trim())  + "'>" + HttpUtility.HtmlEncode(ds.Tables["Article"].Rows[0]["article_owner"].ToString().Trim())  + "</a>";
					lblDate.Text = ds.Tables["Article"].Rows[0]["article_datetime"].ToString().Trim();
					lblOverview.Text = ds.Tables["Article"].Rows[0]["article_overview"].ToString().Trim();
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
