/*
 * Builds the mini-site's navigation links and product URLs from the "miniwebname" query value, so
 * every link stays under the /{miniwebname}/ path. On the first request it also sets where the
 * form posts back, and ToProductUrlFriendly turns a product title into a slug under the same
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MiniWebSites
{
    public partial class MiniWebMaster : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only when there is no query string, the form posts back to the exact URL the
                // browser requested rather than to the page's own path.
                if (!Request.RawUrl.Contains("?"))
                {
                    form1.Action = Request.RawUrl;
                }

                if (Request.QueryString["miniwebname"] != null)
                {
                    // With miniwebname "acme" the links become "/acme", "/acme/products.html",
                    // "/acme/about-us.html" and "/acme/contact-us.html".
                    aHome.HRef = "/" + Request.QueryString["miniwebname"].ToString();
                    aProducts.HRef = "/" + Request.QueryString["miniwebname"].ToString() + "/products.html";
                    aCompanyProfile.HRef = "/" + Request.QueryString["miniwebname"].ToString() + "/about-us.html";
                    aContact.HRef = "/" + Request.QueryString["miniwebname"].ToString() + "/contact-us.html";
                }
            }
        }

        public string ToProductUrlFriendly(string title, int maxLength)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(title.ToLower(), "[\\w]+");
            System.Text.StringBuilder sb = new System.Text.StringBuilder("");
            bool gotMax = false;

            // Whole lowercased words are appended while the slug so far plus the next word fits
            // maxLength, with the hyphen not counted. For example "Red Cotton Shirt" with 12 gives
            // "red-", then "red-cotton-" (4+6=10), then stops at "shirt" because 11+5>12. A first
            // word longer than maxLength is cut to maxLength.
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

            // Drops the trailing hyphen, so the example returns "/{miniwebname}/red-cotton".
            if (sb[sb.Length - 1] == '-')
                sb.Remove(sb.Length - 1, 1);

            return "/" + Request.QueryString["miniwebname"].ToString() + "/" + sb.ToString();
        }
    }
}
