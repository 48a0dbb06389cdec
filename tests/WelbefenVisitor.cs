using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
    /// <summary>A visitor of the Welbefen site (http://127.0.0.1:8084) with its own cookies; redirects are not followed.</summary>
    class WelbefenVisitor
    {
        const string Site = "http://127.0.0.1:8084";

        public readonly CookieContainer Cookies = new CookieContainer();
        public HttpStatusCode Status;
        public string Location;
        public string Html;
        public byte[] Body;

        public WelbefenVisitor Get(string url)
        {
            return Send(url, null);
        }

        /// <summary>Calls an action of handlers/learner.ashx, as the pages' script does.</summary>
        public string Call(string action, params string[] values)
        {
            return Send("/handlers/learner.ashx", "action=" + action + "&" + string.Join("&", values.Select(v =>
                v.Substring(0, v.IndexOf('=') + 1) + WebUtility.UrlEncode(v.Substring(v.IndexOf('=') + 1))))).Html;
        }

        /// <summary>Posts the form of the page at path: fields are named by the end of their control name.</summary>
        public WelbefenVisitor Post(string path, params string[] fields)
        {
            Get(path);
            StringBuilder body = new StringBuilder();
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                body.Append(m.Groups[1].Value + "=" + WebUtility.UrlEncode(WebUtility.HtmlDecode(m.Groups[2].Value)) + "&");
            foreach (string field in fields)
            {
                string key = field.Substring(0, field.IndexOf('='));
                string name = Regex.Match(Html, "name=\"([^\"]*\\$" + key + "|" + key + ")\"").Groups[1].Value;
                Assert.False(name == "", "no field " + key + " on " + path);
                body.Append(WebUtility.UrlEncode(name) + "=" + WebUtility.UrlEncode(field.Substring(key.Length + 1)) + "&");
            }
            return Send(path, body.ToString());
        }

        WelbefenVisitor Send(string url, string form)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url.StartsWith("http") ? url : Site + url);
            request.CookieContainer = Cookies;
            request.AllowAutoRedirect = false;
            request.Timeout = 120000;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] data = Encoding.UTF8.GetBytes(form);
                using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (MemoryStream body = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(body);
                Status = response.StatusCode;
                Location = response.Headers["Location"];
                Body = body.ToArray();
                Html = Encoding.UTF8.GetString(Body);
            }
            return this;
        }

        public string Text(string id)
        {
            return WebUtility.HtmlDecode(Regex.Match(Html, "<(span|h1|h2|div) id=\"[^\"]*" + id + "\"[^>]*>([^<]*)<").Groups[2].Value);
        }

        public string Tag(string id)
        {
            return Regex.Match(Html, "<[a-z]+ [^>]*id=\"[^\"]*" + id + "\"[^>]*>").Value;
        }
    }
}
