using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using B2BBLFE.Classes;

namespace MiniWebSites
{
    /// <summary>
    /// Maps the addresses that MiniWebs.Master links to onto the pages: /{name} (home),
    /// /{name}/products.html, /{name}/about-us.html, /{name}/contact-us.html and
    /// /{name}/{product-slug}, the product whose name gives that slug among the company's products.
    /// Paths of files and folders that exist are served as they are; / is the plain index.html, since
    /// Default.aspx without a name sends the visitor back to /.
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            string path = HttpUtility.UrlDecode(Request.RawUrl.Split('?')[0]).TrimEnd('/');
            if (path.Length == 0)
            {
                Context.RewritePath("/index.html");
                return;
            }
            if (File.Exists(Server.MapPath(path)) || Directory.Exists(Server.MapPath(path)))
                return;

            string[] parts = path.Substring(1).Split('/');
            if (parts.Length > 2 || parts[0].Contains("."))
                return;

            string query = "miniwebname=" + HttpUtility.UrlEncode(parts[0]);
            if (parts.Length == 1)
            {
                Context.RewritePath("/Default.aspx", string.Empty, query);
                return;
            }

            switch (parts[1])
            {
                case "products.html":
                    Context.RewritePath("/products.aspx", string.Empty, query);
                    return;
                case "about-us.html":
                    Context.RewritePath("/companyprofile.aspx", string.Empty, query);
                    return;
                case "contact-us.html":
                    Context.RewritePath("/contact.aspx", string.Empty, query);
                    return;
            }

            DataSet dsPage = new BLMiniWebPage().GetPage(parts[0]);
            if (dsPage.Tables.Count > 1)
            {
                foreach (DataRow product in dsPage.Tables[1].Rows)
                {
                    if (ToProductSlug(product["ProductName"].ToString(), 100) == parts[1])
                    {
                        Context.RewritePath("/MiniWebSites/productdetail.aspx", string.Empty, query + "&wpid=" + product["Product_Id"]);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The last part of MiniWebMaster.ToProductUrlFriendly: the words of the title in lower case,
        /// joined by '-', up to maxLength characters (that one reads its page's Request, which
        /// BeginRequest has no page for, so it cannot be called here).
        /// </summary>
        private static string ToProductSlug(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), "[\\w]+");
            StringBuilder sb = new StringBuilder("");
            bool gotMax = false;
            while (m.Success && !gotMax)
            {
                if ((sb.Length + m.Value.Length) <= maxLength)
                    sb.Append(m.Value + "-");
                else
                {
                    gotMax = true;
                    if (sb.Length == 0)
                        sb.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            if (sb.Length > 0 && sb[sb.Length - 1] == '-')
                sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }
    }
}
