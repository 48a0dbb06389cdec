using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

// The site tests share each site's database and its paged lists, whose postbacks name rows by their
// place: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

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

        /// <summary>A browser's User-Agent: Mono renders the validators' script and __PREVIOUSPAGE only for one.</summary>
        public const string Chrome = "Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Safari/537.36";

        /// <summary>The User-Agent sent: none, or Chrome to be served as a browser is.</summary>
        public string UserAgent;

        public SiteClient(string baseUrl) { BaseUrl = baseUrl.TrimEnd('/'); }

        public string Get(string path) { return pages[path] = Send(path, null); }

        /// <summary>True when path, as a browser gets it, checks control on the client with a required-field
        /// validator that shows message and keeps the form from posting while the field is empty (the
        /// sites render their client-side validation only for a browser).</summary>
        public bool BrowserRequires(string path, string control, string message)
        {
            string own = UserAgent;
            UserAgent = Chrome;
            string page = Get(path);
            UserAgent = own;
            return page.Contains("ValidatorOnSubmit()") && Regex.Matches(page, @"(\w+)\.controltovalidate = ""\w*_" + control + @""";")
                .Cast<Match>().Select(m => m.Groups[1].Value)
                .Any(v => page.Contains(v + ".evaluationfunction = \"RequiredFieldValidatorEvaluateIsValid\"")
                    && page.Contains(v + ".errormessage = \"" + message + "\""));
        }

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

        /// <summary>Posts back the page last read from path as multipart/form-data, as a form with a
        /// FileUpload does: fields as in Post, and one file for the upload control fileControl.</summary>
        public string PostFile(string path, IDictionary<string, string> fields, string fileControl, string fileName, byte[] content)
        {
            string page = pages[path], boundary = "----site" + Guid.NewGuid().ToString("N");
            var names = Regex.Matches(page, "name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Func<string, string> full = id => names.FirstOrDefault(n => n == id || n.EndsWith("$" + id)) ?? throw new ArgumentException("no control " + id + " on " + path);
            var body = new MemoryStream();
            Action<string> write = text => { byte[] b = Encoding.UTF8.GetBytes(text); body.Write(b, 0, b.Length); };
            var values = Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"\\1\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)))
                .Concat(fields.Select(f => new KeyValuePair<string, string>(full(f.Key), f.Value)));
            foreach (var v in values)
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + v.Key + "\"\r\n\r\n" + v.Value + "\r\n");
            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + full(fileControl) + "\"; filename=\"" + fileName +
                "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(content, 0, content.Length);
            write("\r\n--" + boundary + "--\r\n");
            return pages[path] = Send(path, body.ToArray(), "multipart/form-data; boundary=" + boundary);
        }

        string Send(string path, string form)
        {
            return Send(path, form == null ? null : Encoding.UTF8.GetBytes(form), "application/x-www-form-urlencoded");
        }

        string Send(string path, byte[] body, string contentType)
        {
            var request = (HttpWebRequest)WebRequest.Create(BaseUrl + path);
            request.CookieContainer = Cookies;
            request.UserAgent = UserAgent;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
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
