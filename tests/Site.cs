/*
 * Drives the running site over HTTP the way a browser would, and reads the database behind it so
 * tests can check what a page wrote. A Site keeps one HttpClient whose cookie container carries
 * the login session from call to call, so a test logs in once and then uses Get and Post on the
 * same instance. Post scrapes the previous page's fields with Fields and Attr and lays the
 * caller's values over them, so the server gets back the view state it issued; PostBytes sends
 * only what it is given. Read and Bytes record the status of each response, and Read also records
 * the final URL, for the assertions that follow. Db opens a fresh connection for every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

// Logins of one user end each other's sessions (the single-session check): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A browser-like client of the site that scripts/test.sh started: cookies, form fields, post-backs.</summary>
    public class Site : IDisposable
    {
        /// <summary>
        /// Every relative path passed to Get, Post, GetBytes and PostBytes resolves against this
        /// root through BaseAddress.
        /// </summary>
        public const string Root = "http://127.0.0.1:8080/";
        private readonly HttpClient client;
        /// <summary>
        /// Set only by Read, so GetBytes and PostBytes leave it as it was. It holds the address of
        /// the request that produced the response, which after a redirect is the redirected one;
        /// tests use this to detect a bounce to Index.aspx.
        /// </summary>
        public string LastUrl { get; private set; }
        public HttpStatusCode LastStatus { get; private set; }

        public Site()
        {
            // The cookie container keeps the session cookie across requests, which Login depends
            // on. The five-minute timeout gives slow report pages room before a request is
            // cancelled.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Root), Timeout = TimeSpan.FromMinutes(5) };
        }

        /// <summary>The checkout's own folder (the one holding web/ and db/), above the tests' output.</summary>
        public static string Checkout()
        {
            // Starts at the test output directory and walks up one parent at a time until a folder
            // contains web/web.config.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "web", "web.config")))
            {
                // If no ancestor holds web/web.config, GetDirectoryName eventually returns null
                // and the next Path.Combine throws instead of looping forever.
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            return root;
        }

        public static Site LoggedIn(string login, string password)
        {
            Site site = new Site();
            site.Login(login, password);
            return site;
        }

        public string Login(string login, string password)
        {
            // The login page is fetched first so that its hidden fields, such as the view state,
            // are posted back with the credentials.
            string page = Get("Index.aspx");
            // Sending btnLogin with its value makes the server treat the post as a click on that
            // button. The returned text is the page reached after the post.
            return Post("Index.aspx", page, new Dictionary<string, string> { { "txtUserName", login }, { "txtPassword", password }, { "btnLogin", "Login" } });
        }

        public string Get(string path)
        {
            // Blocks on the task with .Result, so a network failure surfaces as an
            // AggregateException wrapping the HttpClient error.
            return Read(client.GetAsync(path).Result);
        }

        public byte[] GetBytes(string path, out string contentType)
        {
            return Bytes(client.GetAsync(path).Result, out contentType);
        }

        /// <summary>Posts the form as it is given (no fields of a page added), e.g. to leave a checked box out.</summary>
        public byte[] PostBytes(string path, IDictionary<string, string> form, out string contentType)
        {
            return Bytes(client.PostAsync(path, new FormUrlEncodedContent(form)).Result, out contentType);
        }

        private byte[] Bytes(HttpResponseMessage response, out string contentType)
        {
            // Unlike Read, this leaves LastUrl unchanged.
            LastStatus = response.StatusCode;
            // Convert.ToString turns a missing Content-Type into an empty string rather than null,
            // so callers can search the result directly.
            contentType = Convert.ToString(response.Content.Headers.ContentType);
            return response.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>Posts the page's form back: its hidden fields and inputs, with the given fields on top.</summary>
        public string Post(string path, string page, IDictionary<string, string> values)
        {
            Dictionary<string, string> form = Fields(page);
            foreach (KeyValuePair<string, string> v in values)
            {
                // The caller's values override the scraped ones, and keys that are not on the
                // page, such as __EVENTTARGET or a hidden field the test wants to forge, are
                // added.
                form[v.Key] = v.Value;
            }
            return Read(client.PostAsync(path, new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>Form fields from name, value pairs.</summary>
        public static Dictionary<string, string> Form(params string[] pairs)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Stepping by two drops an odd trailing name, and a repeated name keeps its last
            // value. For example, Form("a","1","b") yields only a=1.
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                form[pairs[i]] = pairs[i + 1];
            }
            return form;
        }

        /// <summary>The page lists records and, of the seeded employees E001..E005, exactly the expected ones.</summary>
        public static void ListsExactly(string page, IEnumerable<string> expected)
        {
            // An empty expectation fails at once, so this helper cannot be used to assert an empty
            // report; the no-record text is checked just below.
            Assert.NotEmpty(expected);
            Assert.DoesNotContain("There is no record", page);
            foreach (string code in new[] { "E001", "E002", "E003", "E004", "E005" })
            {
                // A code counts only when it is the whole text between '>' and '<', as in a table
                // cell. For example, with expected {E002}, a page containing ">E001<" fails with
                // "E001 not expected".
                Assert.True(page.Contains(">" + code + "<") == expected.Contains(code), code + (expected.Contains(code) ? " missing" : " not expected"));
            }
        }

        /// <summary>The hidden and text inputs, checked boxes and selected options of a page.</summary>
        public static Dictionary<string, string> Fields(string page)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(page, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                string tag = m.Value;
                // An input without a type attribute is treated as a text box.
                string name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLower();
                // Submit, button and image inputs are never posted, so the caller decides which
                // button fires by adding it to the values.
                if (name == null || type == "submit" || type == "button" || type == "image") continue;
                // As a browser does, unchecked boxes and radios are left out. The test is only
                // whether the word "checked" appears anywhere in the tag.
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, "checked", RegexOptions.IgnoreCase)) continue;
                // A checked box without a value posts "on", and a radio without one posts an empty
                // string. Values are HTML-decoded, so "&amp;" becomes "&". A repeated name keeps
                // the last input's value.
                form[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            // Only select tags whose name attribute is double-quoted are matched. The lazy body
            // stops at the first closing tag.
            foreach (Match m in Regex.Matches(page, "<select[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                // The two alternatives cover "selected" before or after the value attribute.
                Match selected = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected", RegexOptions.IgnoreCase);
                Match first = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                // Only one alternative can match, so joining both groups gives its value. Without
                // a selected option the first option is used, as a browser would, and a select
                // with no options posts "".
                string value = selected.Success ? selected.Groups[1].Value + selected.Groups[2].Value : (first.Success ? first.Groups[1].Value : "");
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(value);
            }
            return form;
        }

        private static string Attr(string tag, string name)
        {
            // The leading \s keeps "name" from matching inside, for example, "data-name". Only
            // double-quoted values are read, and the first occurrence wins.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        private string Read(HttpResponseMessage response)
        {
            // Captures the address that answered, after any redirects, before the body is read.
            LastUrl = response.RequestMessage.RequestUri.ToString();
            LastStatus = response.StatusCode;
            return response.Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }

    /// <summary>The seeded database, for reading back what a job wrote.</summary>
    public static class Db
    {
        public const string ConnectionString = "Server=127.0.0.1;Database=timecheck;User ID=timecheck;Password=timecheck;";

        /// <summary>
        /// Returns null when the query yields no rows. MySQL hands back COUNT(*) as a long, which
        /// is why tests compare it with 0L.
        /// </summary>
        public static object Scalar(string sql)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, con))
            {
                // Several statements may share one command, so an INSERT followed by SELECT
                // LAST_INSERT_ID() runs on the same connection and returns the new id.
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>The first column of the query's rows, as text.</summary>
        public static List<string> Column(string sql)
        {
            // A NULL cell becomes an empty string through Convert.ToString.
            List<string> values = new List<string>();
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, con))
            {
                con.Open();
                using (MySqlDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read()) values.Add(Convert.ToString(r[0]));
                }
            }
            return values;
        }

        public static int Execute(string sql)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, con))
            {
                con.Open();
                // Returns the number of rows affected. No transaction spans calls, so each call's
                // changes persist as soon as it returns.
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
