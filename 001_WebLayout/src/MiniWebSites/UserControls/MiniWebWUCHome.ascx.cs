/*
 * Fills a mini-site home view from the miniwebname query value. One GetPage call returns company
 * data in table 0 and products in table 1. Logo, company name, membership year and products go
 * into controls found two levels above this control. The introduction and page title use this
 * control's own fields. PageNavigationLinkBuild then adds the browser title and meta tags through
 * the master page. A missing query value or an empty table 0 sends the visitor to the site root.
 */
using B2BBLFE.Classes;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace MiniWebSites.UserControls
{
    public class MiniWebWUCHome : System.Web.UI.UserControl
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl divPageTitle;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divIntroduction;

        #region Global Variables

        BLMiniWebPage blMiniWebPage = null;

        #endregion

        #region Life cycle Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack) { LoadData(); }
        }

        #endregion

        #region User Defined Function
        private void LoadData()
        {
            if (Request.QueryString["miniwebname"] != null)
            {
                blMiniWebPage = new BLMiniWebPage();
                string miniwebname = Request.QueryString["miniwebname"].ToString();
                // Only row 0 of table 0 is read. If the DataSet has no tables at all, neither
                // branch below runs, so nothing is shown and no redirect happens.
                DataSet ds = blMiniWebPage.GetPage(miniwebname);
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // These controls live outside this user control, so FindControl runs on
                        // the grandparent. The logo and membership year are skipped when their
                        // controls are not found.
                        HtmlImage imgCompanyLogo = (HtmlImage)this.Parent.Parent.FindControl("imgCompanyLogo");
                        HtmlGenericControl divCompanyName = (HtmlGenericControl)this.Parent.Parent.FindControl("divCompanyName");
                        HtmlGenericControl membershipyeardiv = (HtmlGenericControl)this.Parent.Parent.FindControl("MembershipYear_Div");

                        if (imgCompanyLogo != null)
                        {
                            // The path is built from the row's RandomId folder and CompanyLogo
                            // file name, as /Uploads/{RandomId}/CompanyLogo/{CompanyLogo}.
                            imgCompanyLogo.Src = "/Uploads/" + ds.Tables[0].Rows[0]["RandomId"].ToString() + "/CompanyLogo/" + ds.Tables[0].Rows[0]["CompanyLogo"].ToString();
                        }
                        if (membershipyeardiv != null)
                        {
                            membershipyeardiv.InnerHtml = GetMembershipYearInFormat(ds.Tables[0].Rows[0]["Years"].ToString());
                        }
                        // CompanyIntroduction goes in as stored markup, while the company name is
                        // HTML-encoded before it is shown.
                        divIntroduction.InnerHtml = ds.Tables[0].Rows[0]["CompanyIntroduction"].ToString();
                        divCompanyName.InnerHtml = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["CompanyName"].ToString());
                        divPageTitle.InnerHtml = "Welcome to " + HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["CompanyName"].ToString());

                        //Code for Page & Footer Navigation Links
                        int totalproductcounts = ds.Tables.Count > 1 ? ds.Tables[1].Rows.Count : 0;
                        PageNavigationLinkBuild(ds.Tables[0], totalproductcounts);
                    }
                    else
                    {
                        // Response.Redirect ends the response by default, so an unknown mini-site
                        // never reaches the product binding below.
                        Response.Redirect("/");return;
                    }
                }

                if (ds.Tables.Count > 1)
                {
                    Repeater rptProducts = (Repeater)this.Parent.Parent.FindControl("rptProducts");
                    if (rptProducts != null)
                    {
                        rptProducts.DataSource = ds.Tables[1].DefaultView;
                        rptProducts.DataBind();
                    }
                }
            }
            else { Response.Redirect("/"); return; }
        }
        
        /// <summary>
        /// Turns the Years column into a label. Unparsable text gives 0, and 0 or less shows as 1st
        /// Year. Above 4, GetOrdinalSuffix picks the ending: 21 gives 21st Year and 12 gives 12th
        /// Year.
        /// </summary>
        private string GetMembershipYearInFormat(string year)
        {
            int yeartoint = 0;
            int.TryParse(year, out yeartoint);
            switch (yeartoint)
            {
                case 1: return yeartoint + "st Year";
                case 2: return yeartoint + "nd Year";
                case 3: return yeartoint + "rd Year";
                case 4: return yeartoint + "th Year";
                default: return yeartoint > 4 ? yeartoint + GetOrdinalSuffix(yeartoint) + " Year" : "1st Year";
            }
        }

        private static string GetOrdinalSuffix(int number)
        {
            // Endings for 11 to 13 are checked on the last two digits, so 111 and 112 both take th
            // even though 111 % 10 is 1.
            int lastTwo = number % 100;
            if (lastTwo >= 11 && lastTwo <= 13) return "th";
            switch (number % 10)
            {
                case 1: return "st";
                case 2: return "nd";
                case 3: return "rd";
                default: return "th";
            }
        }

        /// <summary>
        /// Title, keywords and description all become the company name plus " - About us". The meta
        /// tags are appended to the master page's literal, so tags already there stay. Nothing is
        /// set when that literal is missing.
        /// </summary>
        void PageNavigationLinkBuild(DataTable dt, int totalproductcounts)
        {
            if (dt.Rows.Count > 0)
            {
                //SEO Enhancement for mini site
                string pageTitle = string.Empty;
                string metaDesc = string.Empty;
                string metaKeyWord = string.Empty;
                pageTitle = dt.Rows[0]["CompanyName"].ToString() + " - About us";
                metaKeyWord = dt.Rows[0]["CompanyName"].ToString() + " - About us";
                metaDesc = dt.Rows[0]["CompanyName"].ToString() + " - About us";
                Literal ltctrlMetaTags;
                ltctrlMetaTags = (Literal)Page.Master.FindControl("ltctrlMetaTags");
                if (ltctrlMetaTags != null)
                {
                    Page.Master.Page.Title = pageTitle;
                    ltctrlMetaTags.Text = ltctrlMetaTags.Text + "<meta name ='keywords' content='" + HttpUtility.HtmlAttributeEncode(metaKeyWord) + "' />";
                    ltctrlMetaTags.Text = ltctrlMetaTags.Text + "<meta name ='description' content='" + HttpUtility.HtmlAttributeEncode(metaDesc) + "' />";
                }
            }
        }

        #endregion
    }
}
