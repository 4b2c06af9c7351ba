/*
 * Gives tests a browser-like client for the running site, plus static helpers for redirects,
 * uploads, images, the mail log and the database. Each Site instance owns an HttpClient whose
 * cookie container keeps the session. The client never follows redirects, so tests inspect each
 * 302 through Location. Sql runs queries through the mysql command-line client, and LastMail reads
 * the file the mail sink writes, so tests can check effects outside HTTP.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorviVik.Tests
{
    /// <summary>The site started by ./run.sh, as a browser uses it, and MariaDB as the mysql client reads it.</summary>
    public class Site
    {
        public const string Password = "Yonetim.2026";
        /// <summary>
        /// Resolves the site's source folder four levels up from the test binaries' folder, so
        /// tests can check uploaded files on disk.
        /// </summary>
        public static readonly string Src = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/"));
        private readonly HttpClient client;

        public Site(bool signedIn = false)
        {
            // Cookies keep the sign-in session between calls, and because redirects are not
            // followed, every 302 stays visible to the test.
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            client = new HttpClient(handler) { BaseAddress = new Uri("http://127.0.0.1:8080") };
            if (signedIn)
            {
                // A successful sign-in answers 302; anything else fails the constructor, and with
                // it the test.
                Assert.Equal(HttpStatusCode.Found, Post("/Account/LogOn", "UserName", "admin", "Password", Password).StatusCode);
            }
        }

        public HttpResponseMessage Get(string url)
        {
            // Blocks on the task, so each request finishes before the test goes on.
            return client.GetAsync(url).Result;
        }

        public string Text(string url)
        {
            var response = Get(url);
            // Fails on any status other than 200, including redirects to sign-in or to the error
            // page.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Posts name, value, name, value... as a form.</summary>
        public HttpResponseMessage Post(string url, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Fields pair up as name then value; for example, "UserName", "admin", "Password", p
            // gives two fields. An odd count throws on the last name.
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            }
            return client.PostAsync(url, new FormUrlEncodedContent(form)).Result;
        }

        /// <summary>The fields that a page's form would submit unchanged.</summary>
        public Dictionary<string, string> Form(string url)
        {
            string html = Text(url);
            var fields = new Dictionary<string, string>();
            // Matches only inputs whose name attribute comes before their value attribute.
            foreach (Match input in Regex.Matches(html, "<input ([^>]*)name=\"(\\w+)\"[^>]*value=\"([^\"]*)\""))
            {
                // A checkbox counts only when "checked" appears before its name. The first input
                // with a given name wins, so an unchecked checkbox lets a later non-checkbox input
                // with the same name supply the value.
                if (!input.Value.Contains("checkbox") || input.Groups[1].Value.Contains("checked"))
                {
                    if (!fields.ContainsKey(input.Groups[2].Value))
                    {
                        fields[input.Groups[2].Value] = WebUtility.HtmlDecode(input.Groups[3].Value);
                    }
                }
            }
            foreach (Match select in Regex.Matches(html, "<select id=\"\\w+\" name=\"(\\w+)\">(.*?)</select>", RegexOptions.Singleline))
            {
                // A select posts its selected option, or its first option when none is marked.
                var option = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                fields[select.Groups[1].Value] = (option.Success ? option : Regex.Match(select.Groups[2].Value, "value=\"([^\"]*)\"")).Groups[1].Value;
            }
            return fields;
        }

        public HttpResponseMessage Post(string url, Dictionary<string, string> fields)
        {
            return Post(url, new FormUrlEncodedContent(fields));
        }

        public HttpResponseMessage Post(string url, HttpContent content)
        {
            return client.PostAsync(url, content).Result;
        }

        /// <summary>Submits the delete form that page shows for url, with its anti-forgery token.</summary>
        public HttpResponseMessage Delete(string page, string url)
        {
            string html = Text(page);
            // The action attribute is matched HTML-encoded, so an & in url is looked for as &amp;.
            Assert.Contains($"action=\"{WebUtility.HtmlEncode(url)}\"", html);
            // Takes the first anti-forgery token on the page.
            string token = Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            return Post(url, "__RequestVerificationToken", token);
        }

        /// <summary>The redirect's target, with the doubled slash of RedirectToAction("/Index") folded as nginx does.</summary>
        public static string Location(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            return response.Headers.Location.OriginalString.Replace("//", "/");
        }

        /// <summary>A multipart form with the upload under "File" and name, value... fields.</summary>
        public static MultipartFormDataContent Upload(string fileName, byte[] data, params string[] fields)
        {
            // The file always goes under the field name "File", alongside the plain fields added
            // below.
            var content = new MultipartFormDataContent { { new ByteArrayContent(data), "File", fileName } };
            for (int i = 0; i < fields.Length; i += 2)
            {
                content.Add(new StringContent(fields[i + 1]), fields[i]);
            }
            return content;
        }

        public static byte[] Png(int width, int height)
        {
            // Saves an empty bitmap of the given size as PNG; the tests rely only on its format
            // and dimensions.
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        public static string Body(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The last message that the SMTP sink printed, headers and decoded body.</summary>
        public static string LastMail()
        {
            string log = "";
            // Polls every 100 ms, at most 50 times (about five seconds), until the log ends with a
            // complete message; if it never does, the last read is used as it is.
            for (int i = 0; i < 50 && !log.EndsWith("END MESSAGE ------------\n"); i++)
            {
                Thread.Sleep(100);
                log = File.ReadAllText("/tmp/lorvivik/mail.log");
            }
            // Keeps only the last message in the log.
            string message = log.Substring(log.LastIndexOf("---------- MESSAGE FOLLOWS"));
            int split = message.IndexOf("\n\n");
            // The headers end at the first blank line. The body runs from there to the end marker
            // and is base64-decoded when the headers name that encoding.
            string head = message.Substring(0, split), body = message.Substring(split, message.LastIndexOf("------------ END") - split);
            return head + (head.Contains("base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(body)) : body);
        }

        public static string Sql(string query)
        {
            // -N drops column headers and -B prints tab-separated rows, one per line, so results
            // read like "a\tb\nc\td".
            var start = new ProcessStartInfo("mysql", "-N -B lorvivik") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            using (var mysql = Process.Start(start))
            {
                // Closing standard input ends the script so mysql exits; the output is read fully
                // before waiting, so a full pipe cannot stall the process.
                mysql.StandardInput.Write(query);
                mysql.StandardInput.Close();
                string output = mysql.StandardOutput.ReadToEnd().Trim();
                mysql.WaitForExit();
                // Any SQL error fails the test.
                Assert.Equal(0, mysql.ExitCode);
                return output;
            }
        }
    }
}
