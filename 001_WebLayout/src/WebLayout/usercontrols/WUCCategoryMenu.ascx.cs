/*
 * Category menu control whose RebuildUrl turns a category title into a hyphenated slug and appends
 * a rid marker. The marker is either passed in or, when empty, chosen one level below the first of
 * rid1, rid2 or rid3 found in the query string.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using B2BBLFE.Classes;

namespace WebLayout.usercontrols
{
    public partial class WUCCategoryMenu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }

        public string RebuildUrl(string title, string parameterName, int maxLength)
        {
            // An empty parameterName means the marker is picked from the query string; rid1 is
            // checked first, so a request carrying both rid1 and rid2 still gets -rid2-.
            if (parameterName.Length == 0)
            {
                if (Request.QueryString["rid1"] != null)
                {
                    parameterName = "-rid2-";
                }
                else if (Request.QueryString["rid2"] != null)
                {
                    parameterName = "-rid3-";
                }
                else if (Request.QueryString["rid3"] != null)
                {
                    parameterName = "-rid4-";
                }
                else
                {
                    parameterName = "-rid1-";
                }
            }

            // Word runs are lowercased and joined by hyphens until the next would pass maxLength;
            // the trailing hyphen is removed before the marker is added.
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

            // Example: "Steel Pipes" with maxLength 20 and no rid values gives steel-pipes-rid1-.
            return result.ToString() + parameterName;
        }
    }
}
