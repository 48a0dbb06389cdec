/*
 * Master page code that, on a first request without a query string, points its form's action at
 * the URL the browser asked for. It also offers two text helpers: a shortener that cuts at word
 * boundaries and a builder for hyphenated slugs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using B2BBLFE.Classes;

namespace WebLayout.MasterPages
{
    public partial class MainPage : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // With a query string present, the form keeps its default action.
                if (!this.Request.RawUrl.Contains("?"))
                {
                    form1.Action = this.Request.RawUrl;
                }                
            }
        }

        /// <summary>
        /// The cut at the last space happens after the ellipsis is added, so the ellipsis is kept
        /// only when the cut text has no space; e.g. "Red Steel Pipe" with 10 gives "Red".
        /// </summary>
        public string DoSubString(string strFullName, int substringLength)
        {
            if (strFullName.Length > substringLength)
            {
                string shortFullName = strFullName.Substring(0, substringLength).Trim() + "...";
                if (shortFullName.LastIndexOf(" ") < 0) return shortFullName;
                return shortFullName.Substring(0, shortFullName.LastIndexOf(" "));
            }
            else
            {
                return strFullName;
            }
        }

        /// <summary>
        /// Returns only the slug, with no path prefix; e.g. "Hot-Rolled Steel!" with 20 gives
        /// hot-rolled-steel.
        /// </summary>
        public string ToSeoFriendly(string title, int maxLength)
        {
            Match matchTitle = Regex.Match(title.ToLower(), "[\\w]+");
            StringBuilder result = new StringBuilder("");
            Boolean maxLengthReached = false;
            while (matchTitle.Success && !maxLengthReached)
            {
                if ((result.Length + matchTitle.Value.Length) <= maxLength)
                {
                    result.Append(matchTitle.Value + "-");
                }
                else
                {
                    maxLengthReached = true;
                    if (result.Length == 0) result.Append(matchTitle.Value.Substring(0, maxLength));
                }
                matchTitle = matchTitle.NextMatch();
            }

            if (result.Length > 0 && result[result.Length - 1] == '-') result.Remove(result.Length - 1, 1);

            return result.ToString();
        }
    }
}
