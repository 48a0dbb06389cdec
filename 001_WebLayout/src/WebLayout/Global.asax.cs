using System;
using System.Text.RegularExpressions;
using System.Web;

namespace WebLayout
{
    /// <summary>
    /// The friendly addresses the pages link to, rewritten to the pages that serve them:
    /// category links {slug}-rid{n}-{id}.html (ProductCategories, WUCCategoryMenu, productdetail) to
    /// categories.aspx, the same without .html (WUCProductListByCategoryID) to products.aspx, and
    /// product links {slug}-pid-{id}.html / {slug}-sid-{id}.html to productdetail.aspx; the member
    /// pages' addresses (/signin.html, /SignIn.html, /SignIn, /my-personal-detail.html,
    /// /account-verified.html, /account-unverified.html) to their pages.
    /// </summary>
    public class Global : HttpApplication
    {
        static readonly Regex CategoryUrl = new Regex(@"^/(?:[^/]*-)?rid([1-4])-(\d+)\.html$", RegexOptions.IgnoreCase);
        static readonly Regex ProductListUrl = new Regex(@"^/(?:[^/]*-)?rid([1-4])-(\d+)$", RegexOptions.IgnoreCase);
        static readonly Regex ProductUrl = new Regex(@"^/(?:[^/]*-)?(pid|sid)-(\d+)\.html$", RegexOptions.IgnoreCase);
        static readonly Regex MemberUrl = new Regex(@"^/(signin|my-personal-detail|account-verified|account-unverified)(\.html)?$", RegexOptions.IgnoreCase);

        static string MemberPage(string name)
        {
            if (name == "signin") return "/signin.aspx";
            if (name == "my-personal-detail") return "/personaldetail.aspx";
            return "/AccountNotifications.aspx";
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            string path = Request.Path;
            string query = Request.Url.Query.TrimStart('?');
            Match m;
            if ((m = CategoryUrl.Match(path)).Success)
                Context.RewritePath("/categories.aspx", string.Empty, "rid" + m.Groups[1].Value + "=" + m.Groups[2].Value + (query.Length > 0 ? "&" + query : ""));
            else if ((m = ProductListUrl.Match(path)).Success)
                Context.RewritePath("/products.aspx", string.Empty, "rid" + m.Groups[1].Value + "=" + m.Groups[2].Value + (query.Length > 0 ? "&" + query : ""));
            else if ((m = ProductUrl.Match(path)).Success)
                Context.RewritePath("/productdetail.aspx", string.Empty, m.Groups[1].Value.ToLower() + "=" + m.Groups[2].Value + (query.Length > 0 ? "&" + query : ""));
            else if ((m = MemberUrl.Match(path)).Success)
                // the name stays as path info only for AccountNotifications, which tells its two notices apart by the address
                // (elsewhere it would make the browser's __PREVIOUSPAGE differ from the page, a cross-page post)
                Context.RewritePath(MemberPage(m.Groups[1].Value.ToLower()), m.Groups[1].Value.ToLower().StartsWith("account") ? "/" + m.Groups[1].Value.ToLower() : string.Empty, query);
        }
    }
}
