/*
 * Fills a mini-site products page, on the first request only, for the company named by the
 * miniwebname query value. LoadData fetches one DataSet: the first row of table 0 gives the logo
 * path, membership label and company name for controls found two levels up the control tree. Table
 * 1 feeds both that ancestor's rptProducts and this control's rptProductGallery.
 * PageNavigationLinkBuild then sets the page title and appends keyword and description meta tags
 * on the master page.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using B2BBLFE.Classes;

namespace MiniWebSites.UserControls
{
    public partial class MiniWebWUCProductsGallery : System.Web.UI.UserControl
    {
        /// <summary>
        /// Assigned only in LoadData, and only when miniwebname is present.
        /// </summary>
        private BLMiniWebPage blMiniWebPage = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadData();
            }
        }

        private void LoadData()
        {
            // Without miniwebname nothing is fetched or bound.
            if (Request.QueryString["miniwebname"] != null)
            {
                blMiniWebPage = new BLMiniWebPage();

                string strPageName = Request.QueryString["miniwebname"].ToString();

                DataSet dsCompany = blMiniWebPage.GetPage(strPageName);

                if (dsCompany.Tables.Count > 0)
                {
                    if (dsCompany.Tables[0].Rows.Count > 0)
                    {
                        // Parent.Parent is the container two levels up; the logo, name and year
                        // elements are found there by ID, not declared on this control.
                        System.Web.UI.HtmlControls.HtmlImage imgCompanyLogo = (System.Web.UI.HtmlControls.HtmlImage)this.Parent.Parent.FindControl("imgCompanyLogo");
                        
                        System.Web.UI.HtmlControls.HtmlGenericControl divCompanyName = (System.Web.UI.HtmlControls.HtmlGenericControl)this.Parent.Parent.FindControl("divCompanyName");
                        System.Web.UI.HtmlControls.HtmlGenericControl divMembershipYear = (System.Web.UI.HtmlControls.HtmlGenericControl)this.Parent.Parent.FindControl("MembershipYear_Div");

                        if (imgCompanyLogo != null)
                        {
                            // Example: RandomId ab12 and CompanyLogo logo.png give
                            // /Uploads/ab12/CompanyLogo/logo.png.
                            imgCompanyLogo.Src = "/Uploads/" + dsCompany.Tables[0].Rows[0]["RandomId"].ToString() + @"/CompanyLogo/" + dsCompany.Tables[0].Rows[0]["CompanyLogo"].ToString();
                        }

                        if(divMembershipYear!=null)
                        {
                            divMembershipYear.InnerHtml = GetMembershipYearInFormat(dsCompany.Tables[0].Rows[0]["Years"].ToString());
                        }
                        
                        // Encoded before going into InnerHtml, so markup characters in the name
                        // show as text.
                        divCompanyName.InnerHtml = System.Web.HttpUtility.HtmlEncode(dsCompany.Tables[0].Rows[0]["CompanyName"].ToString());

                        PageNavigationLinkBuild(dsCompany.Tables[0].Rows[0]["CompanyName"].ToString());
                    }
                }

                // Table 1 holds the product rows and is bound twice: to the ancestor's rptProducts
                // when it is found, and to this control's rptProductGallery.
                if (dsCompany.Tables.Count > 1)
                {
                    System.Web.UI.WebControls.Repeater rptProducts = (System.Web.UI.WebControls.Repeater)this.Parent.Parent.FindControl("rptProducts");

                    if (rptProducts != null)
                    {
                        rptProducts.DataSource = dsCompany.Tables[1].DefaultView;
                        rptProducts.DataBind();
                    }
                }

                if (dsCompany.Tables.Count > 1)
                {
                    rptProductGallery.DataSource = dsCompany.Tables[1].DefaultView;
                    rptProductGallery.DataBind();
                }
            }
        }

        /// <summary>
        /// Cuts to substringLength, trims, appends an ellipsis, then cuts again at the last space.
        /// Example: "Red Steel Pipe" with 10 becomes "Red Steel..." and then "Red", so the ellipsis
        /// survives only when the cut text has no space.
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
        /// Lowercases the title, keeps its runs of letters, digits and underscores, and joins them
        /// with hyphens until the next run would pass maxLength. The check counts the trailing
        /// hyphen that is removed later, so the slug never exceeds maxLength. Example: "Steel Pipe
        /// Fittings" with 12 gives the miniwebname value as the first segment followed by
        /// /steel-pipe.
        /// </summary>
        public string ToProductUrlFriendly(string title, int maxLength)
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
                    // A first word longer than maxLength is cut rather than dropped; e.g.
                    // Polyethylene with 5 gives polye.
                    if (result.Length == 0) result.Append(matchTitle.Value.Substring(0, maxLength));
                }
                matchTitle = matchTitle.NextMatch();
            }

            if (result.Length > 0 && result[result.Length - 1] == '-') result.Remove(result.Length - 1, 1);

            // Needs the miniwebname query value, which becomes the first path segment.
            return "/" + Request.QueryString["miniwebname"].ToString() + "/" + result.ToString();
        }

        /// <summary>
        /// Last two digits 11 to 13 take th; otherwise the last digit picks st, nd, rd or th. For
        /// example, 12 gives 12th Year, 22 gives 22nd Year and 111 gives 111th Year.
        /// </summary>
        private string GetMembershipYearInFormat(string year)
        {
            int intYear = 0;
            int.TryParse(year, out intYear);

            switch (intYear)
            {
                case 1:
                    {
                        return intYear + "st Year";
                    }
                case 2:
                    {
                        return intYear + "nd Year";
                    }
                case 3:
                    {
                        return intYear + "rd Year";
                    }
                case 4:
                    {
                        return intYear + "th Year";
                    }
                default:
                    {
                        if (intYear > 4)
                        {
                            int lastTwo = intYear % 100;
                            string suffix = (lastTwo >= 11 && lastTwo <= 13) ? "th" : (intYear % 10 == 1 ? "st" : intYear % 10 == 2 ? "nd" : intYear % 10 == 3 ? "rd" : "th");
                            return intYear + suffix + " Year";
                        }
                        // Unparsable text leaves 0, so zero, negative and unparsable values all
                        // show 1st Year.
                        return "1st Year";
                    }
            }
        }

        #region METATAGS PROCESSING
        /// <summary>
        /// Title, keywords and description are all the company name plus " - Products"; the title
        /// is set only when the master has the ltctrlMetaTags literal.
        /// </summary>
        private void PageNavigationLinkBuild(string companyName)
        {
            string titleText = string.Empty;
            string description = string.Empty;
            string keyWords = string.Empty;
            string page_nav_link = string.Empty;
            string page_nav_text = string.Empty;

            titleText = companyName + " - Products";
            keyWords = companyName + " - Products";
            description = companyName + " - Products";

            Literal ltctrlMetaTags = (Literal)this.Page.Master.FindControl("ltctrlMetaTags");

            if (ltctrlMetaTags != null)
            {
                this.Page.Master.Page.Title = titleText;

                // Appends to whatever the literal already holds, with values attribute-encoded for
                // the single-quoted attributes.
                ltctrlMetaTags.Text += "<meta name ='keywords' content='" + System.Web.HttpUtility.HtmlAttributeEncode(keyWords) + "' />";
                ltctrlMetaTags.Text += "<meta name ='description' content='" + System.Web.HttpUtility.HtmlAttributeEncode(description) + "' />";
            }
        }
        #endregion
    }
}
