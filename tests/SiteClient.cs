using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// The site tests share each site's database and its paged lists, whose postbacks name rows by their
// place: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>A browser for the tests of a started site: keeps cookies, follows redirects only when made
    /// to (Location tells where one goes), and posts the page it holds back as a browser does, naming
    /// controls by their IDs or the ends of their names.</summary>
    public class SiteClient
    {
        public readonly string BaseUrl;
        public CookieContainer Cookies = new CookieContainer();
        public HttpStatusCode Status;
        public string Html = "", Location, ContentType;
        public byte[] Body;
        /// <summary>The address of the page held, where Post sends its form.</summary>
        public Uri Url;
        readonly bool follow;
        bool resource;

        /// <summary>A browser's User-Agent: Mono renders the validators' script and __PREVIOUSPAGE only for one.</summary>
        public const string Chrome = "Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Safari/537.36";

        /// <summary>The User-Agent sent: none, or Chrome to be served as a browser is.</summary>
        public string UserAgent;

        public SiteClient(string baseUrl, bool follow = false) { BaseUrl = baseUrl.TrimEnd('/'); this.follow = follow; }

        public SiteClient Get(string path) { return Send(path, (HttpContent)null); }

        /// <summary>Goes where the last answer redirects.</summary>
        public SiteClient Follow() { return Get(new Uri(Url, Location).AbsoluteUri); }

        /// <summary>Gets path (an image, a file, another page) with these cookies, keeping the page held; its status is the caller's to check.</summary>
        public SiteClient Fetch(string path) { return new SiteClient(BaseUrl, follow) { Cookies = Cookies, resource = true }.Get(WebUtility.HtmlDecode(path)); }

        /// <summary>True when path, as a browser gets it, checks control on the client with a required-field
        /// validator that shows message and keeps the form from posting while the field is empty (the
        /// sites render their client-side validation only for a browser).</summary>
        public bool BrowserRequires(string path, string control, string message)
        {
            string own = UserAgent;
            UserAgent = Chrome;
            string page = Get(path).Html;
            UserAgent = own;
            return page.Contains("ValidatorOnSubmit()") && Regex.Matches(page, @"(\w+)\.controltovalidate = ""\w*_" + control + @""";")
                .Cast<Match>().Select(m => m.Groups[1].Value)
                .Any(v => page.Contains(v + ".evaluationfunction = \"RequiredFieldValidatorEvaluateIsValid\"")
                    && page.Contains(v + ".errormessage = \"" + message + "\""));
        }

        /// <summary>Posts the form of the page held back to it as a browser does (hidden and filled fields, ticked
        /// boxes, chosen options, textareas) with fields "name=value" (name: a control's ID or the end of its
        /// name; the button pressed is one; an image button is "name.x=1"); a name alone is the control that
        /// posts back (the event target).</summary>
        public SiteClient Post(params string[] fields) { return Post(null, fields); }

        /// <summary>Posts as above, as multipart/form-data when the form is one or files (keyed "control|file
        /// name") are given; the other upload fields go empty, as a browser sends them.</summary>
        public SiteClient Post(Dictionary<string, byte[]> files, params string[] fields)
        {
            Dictionary<string, string> form = Form();
            foreach (string field in fields.Where(f => f != null))
            {
                int split = field.IndexOf('=');
                string key = split < 0 ? field : field.Substring(0, split), name = Name(key.EndsWith(".x") ? key.Substring(0, key.Length - 2) : key);
                if (split < 0) { form["__EVENTTARGET"] = name; form["__EVENTARGUMENT"] = ""; }
                else if (key.EndsWith(".x")) form[name + ".x"] = form[name + ".y"] = "1";
                else form[name] = field.Substring(split + 1);
            }
            if (files == null && !Html.Contains("multipart/form-data"))
                return Send(Url.AbsoluteUri, form.Select(f => f.Key + "=" + f.Value).ToArray());
            var content = new MultipartFormDataContent();
            foreach (var f in form) content.Add(new StringContent(f.Value), f.Key);
            foreach (Match m in Regex.Matches(Html, "<input [^>]*type=\"file\"[^>]*>"))
            {
                string name = Attr(m.Value, "name");
                var file = (files ?? new Dictionary<string, byte[]>()).FirstOrDefault(f => Name(f.Key.Split('|')[0]) == name);
                string fileName = file.Key == null ? "" : file.Key.Split('|')[1];
                var part = new ByteArrayContent(file.Value ?? new byte[0]);
                part.Headers.ContentType = new MediaTypeHeaderValue(fileName.EndsWith(".png") ? "image/png" : "application/octet-stream");
                part.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + name + "\"", FileName = "\"" + fileName + "\"" };
                content.Add(part);
            }
            return Send(Url.AbsoluteUri, content);
        }

        /// <summary>The fields that a browser posts from the page held, by name.</summary>
        Dictionary<string, string> Form()
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input [^>]*>"))
            {
                string name = Attr(m.Value, "name"), type = Attr(m.Value, "type") ?? "text";
                if (name != null && !Regex.IsMatch(type, "^(submit|button|image|reset|file)$") && (!Regex.IsMatch(type, "^(checkbox|radio)$") || Attr(m.Value, "checked") != null))
                    form[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, "<select [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(m.Groups[2].Value, "<option [^>]*selected[^>]*value=\"([^\"]*)\"");
                if (!option.Success && !Regex.IsMatch(m.Value, "^<select [^>]*( size=| multiple)"))
                    option = Regex.Match(m.Groups[2].Value, "<option [^>]*value=\"([^\"]*)\"");
                if (option.Success) form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(option.Groups[1].Value);
            }
            foreach (Match m in Regex.Matches(Html, "<textarea [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "^\r?\n", ""));
            return form;
        }

        static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The full name of a field or a postback control of the page held, from its ID or the end of its name.</summary>
        public string Name(string id)
        {
            Match m = Regex.Match(Html, "(?:name=\"|&#39;)((?:[^\"&]*\\$)?" + Regex.Escape(id) + ")[\"&]");
            Assert.True(m.Success, "no control " + id + " on " + Url);
            return WebUtility.HtmlDecode(m.Groups[1].Value);
        }

        /// <summary>The full name of the first control `control` after the text near (the last one before it
        /// when before is set), e.g. a button in a row of a list.</summary>
        public string Near(string near, string control, bool before = false)
        {
            int at = Html.IndexOf(near);
            Assert.True(at >= 0, "no " + near + " on " + Url);
            string pattern = "[\\w$]*\\$" + Regex.Escape(control) + "\\b";
            Match m = before ? Regex.Matches(Html.Substring(0, at), pattern).Cast<Match>().LastOrDefault() : Regex.Match(Html.Substring(at), pattern);
            Assert.True(m != null && m.Success, "no " + control + " near " + near);
            return m.Value;
        }

        /// <summary>The value that the page held would post for a field (an input, the chosen option, a textarea).</summary>
        public string Value(string id) { string v; return Form().TryGetValue(Name(id), out v) ? v : null; }

        /// <summary>The text in the element whose ID is id or ends in _id; null when there is none.</summary>
        public string Text(string id)
        {
            Match m = Regex.Match(Html, "id=\"(?:[^\"]*_)?" + id + "\"[^>]*>([^<]*)<");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        public string Tag(string id)
        {
            return Regex.Match(Html, "<[a-z]+ [^>]*id=\"[^\"]*" + id + "\"[^>]*>").Value;
        }

        /// <summary>The address of the image whose ID is id or ends in _id; null when it has none.</summary>
        public string Src(string id)
        {
            Match m = Regex.Match(Html, "id=\"(?:[^\"]*_)?" + id + "\" src=\"([^\"]+)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>Calls an action of the Welbefen site's handlers/learner.ashx, as its pages' script does.</summary>
        public string Call(string action, params string[] values)
        {
            return Send("/handlers/learner.ashx", new[] { "action=" + action }.Concat(values).ToArray()).Html;
        }

        /// <summary>Posts fields "name=value" to path as a form does (a handler, an MVC action).</summary>
        public SiteClient Send(string path, params string[] fields)
        {
            return Send(path, new StringContent(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Substring(0, Math.Max(f.IndexOf('='), 0))) + "=" +
                WebUtility.UrlEncode(f.Substring(f.IndexOf('=') + 1)))), Encoding.UTF8, "application/x-www-form-urlencoded"));
        }

        /// <summary>Gets path, or posts content to it; a server error on a page fails the test.</summary>
        public SiteClient Send(string path, HttpContent content)
        {
            var request = (HttpWebRequest)WebRequest.Create(path.StartsWith("http") ? path : BaseUrl + path);
            request.CookieContainer = Cookies;
            request.AllowAutoRedirect = follow;
            request.UserAgent = UserAgent;
            request.Timeout = 180000;
            if (content != null)
            {
                request.Method = "POST";
                request.ContentType = content.Headers.ContentType.ToString();
                byte[] data = content.ReadAsByteArrayAsync().Result;
                using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var body = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(body);
                Status = response.StatusCode;
                Location = response.Headers["Location"];
                ContentType = response.ContentType;
                Url = response.ResponseUri;
                Body = body.ToArray();
                Html = Encoding.UTF8.GetString(Body);
            }
            Assert.True(resource || (int)Status < 500, Url + " answered " + (int)Status + ": " + Html);
            return this;
        }

        /// <summary>A red PNG of the given size.</summary>
        public static byte[] Png(int width, int height)
        {
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                    g.Clear(System.Drawing.Color.Red);
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>The repository root (the folder that holds Program.sln), found from the test assembly.</summary>
        public static string RepoRoot()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(SiteClient).Assembly.CodeBase).LocalPath);
            while (!File.Exists(Path.Combine(dir, "Program.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>The mails in the site's pickup folder (.run/mail/SITE) that match pattern, oldest first, each
        /// as its headers and its decoded body.</summary>
        public static List<string> Mails(string site, string pattern)
        {
            string folder = Path.Combine(RepoRoot(), ".run", "mail", site);
            var found = new List<string>();
            if (!Directory.Exists(folder)) return found;
            foreach (string file in Directory.GetFiles(folder, "*.eml").OrderBy(f => f))
            {
                string raw = File.ReadAllText(file);
                int split = raw.IndexOf("\r\n\r\n") >= 0 ? raw.IndexOf("\r\n\r\n") : raw.IndexOf("\n\n");
                string head = raw.Substring(0, split), body = raw.Substring(split).Trim();
                if (Regex.IsMatch(head, "Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase))
                    body = Encoding.UTF8.GetString(Convert.FromBase64String(body));
                if (Regex.IsMatch(head + "\n\n" + body, pattern, RegexOptions.Multiline)) found.Add(head + "\n\n" + body);
            }
            return found;
        }
    }
}
