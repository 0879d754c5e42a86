/*
 * Exercises the running site end to end over HTTP: each test drives pages with GETs and with form
 * posts built from the page's own hidden fields and field names, then checks status codes and the
 * markup that comes back. The client keeps cookies and does not follow redirects, so a test can
 * log in once and then act as that user, and a 302 reply serves as proof of a redirect.
 * Registration tests read the verification code out of the mail log file named by CMS_MAIL, so
 * they need that variable set.
 */
namespace cms.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Net.Http;
	using System.Text.RegularExpressions;
	using Xunit;

	// Runs over HTTP against the site that "./run.sh test" starts with tests/content.sql loaded:
	// alice (admin) and bob, carol and dave (not admins), each with the password "password".
	public class SiteTests
	{
		static readonly string Url = Environment.GetEnvironmentVariable("CMS_URL") ?? "http://127.0.0.1:8080/";
		static readonly string MailLog = Environment.GetEnvironmentVariable("CMS_MAIL");
		/// <summary>
		/// xUnit builds a new instance of the class for each test, so each test gets its own cookie
		/// jar and starts logged out; with redirects off, Response.Redirect shows up as 302 Found
		/// instead of the target page.
		/// </summary>
		readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = new Uri(Url) };

		/// <summary>
		/// Fails the test on any status other than 200, so callers that expect a redirect use
		/// client.GetAsync directly.
		/// </summary>
		string Get(string path)
		{
			HttpResponseMessage response = client.GetAsync(path).Result;
			Assert.Equal(HttpStatusCode.OK, response.StatusCode);
			return response.Content.ReadAsStringAsync().Result;
		}

		// Posts the form of the page at path as a browser does: its hidden fields, the given values, the button
		HttpResponseMessage Post(string path, string button, params string[] values)
		{
			// The page is fetched first so the post carries the hidden fields the server rendered
			// with it, and so the full names of the fields can be looked up.
			string page = Get(path);
			List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
			// Only hidden inputs whose attributes appear in the order type, name, id, value are
			// picked up; values are HTML-decoded because they appear encoded in the markup.
			foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
				form.Add(new KeyValuePair<string, string>(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)));
			// values holds id and value pairs, so ("txtUserName", "bob") posts "bob" under the
			// full name found for txtUserName; an odd count throws on the missing value.
			for (int i = 0; i < values.Length; i += 2)
				form.Add(new KeyValuePair<string, string>(FieldName(page, values[i]), values[i + 1]));
			// Posting the button's name makes the server raise that button's click handler; the
			// value itself is not checked.
			form.Add(new KeyValuePair<string, string>(FieldName(page, button), "go"));
			return client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
		}

		/// <summary>
		/// Finds the first name attribute ending in "$" plus the id, so a field rendered inside
		/// controls is matched by its last part; with no match it gives an empty name.
		/// </summary>
		static string FieldName(string page, string id)
		{
			return Regex.Match(page, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
		}

		static string Text(HttpResponseMessage response)
		{
			return response.Content.ReadAsStringAsync().Result;
		}

		/// <summary>
		/// A good login ends in Response.Redirect("?") and so gives 302, while a refused one
		/// renders a message with 200, which fails this check.
		/// </summary>
		void LogIn(string name, string password)
		{
			Assert.Equal(HttpStatusCode.Found, Post("?login", "btnLogin", "txtUserName", name, "txtPassword", password).StatusCode);
		}

		string Register(string name, string password, string confirm, string email = null)
		{
			// Without an email, the name plus "@example.com" is used, so each new name gets its
			// own address.
			return Text(Post("?register", "Submit1", "txtUserName", name, "txtPassword", password, "txtConfirmPassword", confirm, "txtEmail", email ?? name + "@example.com"));
		}

		static string MailedCode(string name)
		{
			// The name is put into the pattern as it stands and must match the HTML-encoded form
			// in the mail; "." does not cross line breaks, so the name and the 32-digit hex code
			// must share a line; no match gives "", which tests use to show no mail was sent.
			return Regex.Match(File.ReadAllText(MailLog), "\\[<strong>" + name + "</strong>\\].*<strong>([0-9a-f]{32})</strong>").Groups[1].Value;
		}

		[Fact]
		public void HomeShowsNewsOldestFirst()
		{
			string page = Get("");
			Assert.True(page.IndexOf("First news") >= 0 && page.IndexOf("First news") < page.IndexOf("Second news"));
		}

		[Fact]
		public void ArticleListShowsNewestFirstWithLinks()
		{
			string page = Get("?articlelist");
			Assert.True(page.IndexOf("<a href=\"?article=2\">New article</a>") >= 0 && page.IndexOf("New article") < page.IndexOf("Old article"));
		}

		[Fact]
		public void ArticleShowsItsFields()
		{
			string page = Get("?article=1");
			Assert.Contains("Old article", page);
			Assert.Contains("Old overview", page);
			Assert.Contains("Line one<BR>\r\nLine two", page);
			Assert.Contains("<a href='?profile=alice'>alice</a>", page);
			Assert.Contains("2026-01-05 10:00:00", page);
		}

		[Fact]
		public void MissingOrUnselectedArticleAndReview()
		{
			Assert.Contains("This article does not exist", Get("?article=99"));
			Assert.Contains("None selected", Get("?article="));
			Assert.Contains("This Review does not exist", Get("?review=99"));
			Assert.Contains("None selected", Get("?review="));
		}

		[Fact]
		public void ReviewListShowsNewestFirstWithLinks()
		{
			string page = Get("?reviewlist");
			Assert.True(page.IndexOf("<a href=\"?review=2\">New review</a>") >= 0 && page.IndexOf("New review") < page.IndexOf("Old review"));
		}

		[Fact]
		public void ReviewShowsItsFields()
		{
			string page = Get("?review=1");
			Assert.Contains("Old review", page);
			Assert.Contains("Good<BR>\r\nBad", page);
			Assert.Contains("<a href='?profile=alice'>alice</a>", page);
			Assert.Contains("2026-01-06 10:00:00", page);
		}

		[Fact]
		public void ProfileShowsMaskedEmailAndLinkedHomePage()
		{
			string page = Get("?profile=bob");
			Assert.Contains("bob at example dot com", page);
			Assert.Contains("<a href=\"http://bob.example.com/\">", page);
		}

		[Fact]
		public void ProfileOfUnsafeHomePageOrUnknownUser()
		{
			string page = Get("?profile=alice");
			Assert.Contains("javascript:alert(1)", page);
			// The javascript: home page must appear only as text, never as a link.
			Assert.DoesNotContain("href=\"javascript", page);
			// An unknown profile redirects instead of rendering a page.
			Assert.Equal(HttpStatusCode.Found, client.GetAsync("?profile=nobody").Result.StatusCode);
		}

		[Fact]
		public void RegisterStoresAccountAndMailsCode()
		{
			string page = Register("erin", "secret", "secret");
			Assert.Contains("An email has been sent", page);
			Assert.DoesNotContain("txtUserName", page);
			Assert.Matches("^[0-9a-f]{32}$", MailedCode("erin"));
			Register("tom&jerry", "secret", "secret", "tom@example.com");
			// The mail shows the name HTML-encoded, so the code is looked up under tom&amp;jerry.
			Assert.Matches("^[0-9a-f]{32}$", MailedCode("tom&amp;jerry"));
		}

		[Fact]
		public void RegisterRefusesMismatchAndTakenName()
		{
			Assert.Contains("Your passwords do not match!", Register("frank", "one", "two"));
			Assert.Contains("There either is an account with that username", Register("bob", "other", "other"));
			// A name with a leading space is refused as taken, just as bob itself is.
			Assert.Contains("There either is an account with that username", Register(" bob", "other", "other", "bob@example.com"));
			Assert.Contains("The e-mail address is not valid", Register("ivy", "secret", "secret", "ivy"));
			Assert.Contains("An email has been sent", Register("ivy", "secret", "secret"));
			Assert.Equal("", MailedCode("frank"));
			Assert.Equal("", MailedCode("bob"));
		}

		[Fact]
		public void VerifyWithMailedCodeLetsUserLogIn()
		{
			Register("gina", "secret", "secret");
			// The unverified account is refused even with the right password.
			Assert.Contains("Your account has not been verified yet", Text(Post("?login", "btnLogin", "txtUserName", "gina", "txtPassword", "secret")));
			Assert.Contains("That verification code is not valid", Text(Post("?verify", "Button1", "txtVerify", "nosuchcode")));
			Assert.Contains("Your account has now been verified", Text(Post("?verify", "Button1", "txtVerify", MailedCode("gina"))));
			LogIn("gina", "secret");
		}

		[Fact]
		public void LogInShowsNameOrRefusesWrongPassword()
		{
			Assert.Contains("Wrong user name or password", Text(Post("?login", "btnLogin", "txtUserName", "bob", "txtPassword", "wrong")));
			LogIn("bob", "password");
			Assert.Contains("<span id=\"TopControl_lblUserName\">bob</span>", Get(""));
		}

		[Fact]
		public void EditProfileSavesChanges()
		{
			// Without a login, the edit page shows the login form.
			Assert.Contains("btnLogin", Get("?editprofile"));
			LogIn("carol", "password");
			Assert.Contains("value=\"carol@example.com\"", Get("?editprofile"));
			Assert.Contains("Changes Saved!", Text(Post("?editprofile", "btnTopInput", "txtEmailAddress", "carol@new.org", "txtHomePage", "https://carol.org/")));
			string page = Get("?profile=carol");
			Assert.Contains("carol at new dot org", page);
			Assert.Contains("<a href=\"https://carol.org/\">", page);
			// An empty home page and an address containing & must still save, and the & comes back
			// encoded in the masked address.
			Post("?editprofile", "btnTopInput", "txtEmailAddress", "carol&co@new.org", "txtHomePage", "");
			Assert.Contains("carol&amp;co at new dot org", Get("?profile=carol"));
		}

		[Fact]
		public void LogOutReturnsToHome()
		{
			LogIn("dave", "password");
			Assert.Equal(HttpStatusCode.Found, client.GetAsync("?logout").Result.StatusCode);
			// After logging out, the home page offers the login link again.
			Assert.Contains("?login", Get(""));
		}

		[Fact]
		public void AdminPageOnlyForAdmins()
		{
			// The anonymous user, and later bob, who is not an admin, are both redirected away
			// from the admin page.
			Assert.Equal(HttpStatusCode.Found, client.GetAsync("admin/default.aspx").Result.StatusCode);
			LogIn("bob", "password");
			Assert.Equal(HttpStatusCode.Found, client.GetAsync("admin/default.aspx").Result.StatusCode);
			LogIn("alice", "password");
			Assert.Contains("<span id=\"lblSite\">localhost</span>", Get("admin/default.aspx"));
		}
	}
}
