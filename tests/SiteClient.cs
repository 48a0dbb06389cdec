using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Program.Tests
{
    /// <summary>A browser for the tests of a started site: keeps cookies, and posts a WebForms page back
    /// with the hidden fields (ViewState, EventValidation) of its last GET, naming controls by their IDs.</summary>
    public class SiteClient
    {
        public readonly string BaseUrl;
        public readonly CookieContainer Cookies = new CookieContainer();
        public HttpStatusCode Status;
        readonly Dictionary<string, string> pages = new Dictionary<string, string>();

        public SiteClient(string baseUrl) { BaseUrl = baseUrl.TrimEnd('/'); }

        public string Get(string path) { return pages[path] = Send(path, null); }

        /// <summary>Posts back the page last read from path: fields maps control IDs (txtName) or full
        /// names to values; the button to press is one of them.</summary>
        public string Post(string path, IDictionary<string, string> fields)
        {
            string page = pages[path];
            var form = new List<string>();
            foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"\\1\" value=\"([^\"]*)\""))
                form.Add(m.Groups[1].Value + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(m.Groups[2].Value)));
            var names = Regex.Matches(page, "name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            foreach (var f in fields)
            {
                string name = names.FirstOrDefault(n => n == f.Key || n.EndsWith("$" + f.Key));
                if (name == null) throw new ArgumentException("no control " + f.Key + " on " + path);
                form.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(f.Value));
            }
            return pages[path] = Send(path, string.Join("&", form));
        }

        string Send(string path, string form)
        {
            var request = (HttpWebRequest)WebRequest.Create(BaseUrl + path);
            request.CookieContainer = Cookies;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(form);
                using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                Status = response.StatusCode;
                return reader.ReadToEnd();
            }
        }

        /// <summary>The repository root (the folder that holds Program.sln), found from the test assembly.</summary>
        public static string RepoRoot()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(SiteClient).Assembly.CodeBase).LocalPath);
            while (!File.Exists(Path.Combine(dir, "Program.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>The mails in the site's pickup folder (.run/mail/SITE) that contain text, each as its
        /// headers and its decoded body.</summary>
        public static List<string> Mails(string site, string text)
        {
            string folder = Path.Combine(RepoRoot(), ".run", "mail", site);
            var found = new List<string>();
            if (!Directory.Exists(folder)) return found;
            foreach (string file in Directory.GetFiles(folder, "*.eml"))
            {
                string raw = File.ReadAllText(file);
                int split = raw.IndexOf("\r\n\r\n") >= 0 ? raw.IndexOf("\r\n\r\n") : raw.IndexOf("\n\n");
                string head = raw.Substring(0, split), body = raw.Substring(split).Trim();
                if (Regex.IsMatch(head, "Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase))
                    body = Encoding.UTF8.GetString(Convert.FromBase64String(body));
                if ((head + body).Contains(text)) found.Add(head + "\n\n" + body);
            }
            return found;
        }
    }
}
