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
	///		Summary description for reviewlist.
	/// </summary>
	public class reviewlist : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater rptList;

		/// <summary>
		/// Binds every review to the repeater, newest first by review_datetime. An empty table
		/// renders no items.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			SqlConnection MyConnection = new SqlConnection(ConfigurationSettings.AppSettings["connString"]);
			SqlDataAdapter MyCommand = new SqlDataAdapter("SELECT * FROM gk_review order by review_datetime desc", MyConnection);
			DataSet ds = new DataSet("ds");
			MyCommand.Fill(ds, "ReviewList");
        
			// DefaultView has no sort of its own, so the query's ORDER BY is what the repeater
			// shows.
			rptList.DataSource = ds.Tables["ReviewList"].DefaultView;
			rptList.DataBind();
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
