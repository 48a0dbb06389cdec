/*
 * Fills a mini-site company profile from the miniwebname query value. One call to
 * BLMiniWebPage.GetPage returns a DataSet whose first table holds the company row and whose second
 * holds the products. The logo, company name, membership year and product repeater sit on this
 * control's grandparent container and are found there by ID, while the introduction goes into this
 * control's own divIntroduction. The page title and the keyword and description meta tags are then
 * appended through the master page's ltctrlMetaTags literal. All binding happens once, on the
 * first GET; postbacks keep what view state restores.
 */
namespace MiniWebSites.UserControls
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Data;
    using B2BBLFE.Classes;
    using System.Web.UI.HtmlControls;

    public partial class MinWebWUCCompanyProfile : System.Web.UI.UserControl
    {
        /// <summary>
        /// Created fresh in LoadData on each first request; it holds no state between requests.
        /// </summary>
        BLMiniWebPage blMiniWebPage = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadData();
            }
        }

        private void LoadData()
        {
            // Without miniwebname nothing is bound, and the profile controls keep whatever the
            // markup defines.
            if (Request.QueryString["miniwebname"] != null)
            {

                blMiniWebPage = new BLMiniWebPage();
                string pageTitle = Request.QueryString["miniwebname"].ToString();
                DataSet dsPages = blMiniWebPage.GetPage(pageTitle);
                if (dsPages.Tables.Count > 0)
                {
                    if (dsPages.Tables[0].Rows.Count > 0)
                    {
                        // These controls are looked up two levels up the control tree, so placing
                        // this control at a different nesting depth makes the lookups return null.
                        HtmlImage imgCompanyLogo = (HtmlImage)this.Parent.Parent.FindControl("imgCompanyLogo");
                        HtmlGenericControl divCompanyName = (HtmlGenericControl)this.Parent.Parent.FindControl("divCompanyName");
                        HtmlGenericControl divYears = (HtmlGenericControl)this.Parent.Parent.FindControl("MembershipYear_Div");

                        if (imgCompanyLogo != null)
                        {
                            // The logo URL is built from the row's RandomId folder: RandomId
                            // "ab12" with CompanyLogo "logo.png" gives
                            // "/Uploads/ab12/CompanyLogo/logo.png".
                            imgCompanyLogo.Src = "/Uploads/" + dsPages.Tables[0].Rows[0]["RandomId"].ToString() + "/CompanyLogo/" +  dsPages.Tables[0].Rows[0]["CompanyLogo"].ToString();
                        }

                        if (divYears != null)
                        {
                            divYears.InnerHtml = GetMembershipYearInFormat(dsPages.Tables[0].Rows[0]["Years"].ToString());
                        }

                        divIntroduction.InnerHtml = dsPages.Tables[0].Rows[0]["CompanyIntroduction"].ToString();
                        divCompanyName.InnerHtml = HttpUtility.HtmlEncode(dsPages.Tables[0].Rows[0]["CompanyName"].ToString());

                        // PageNavigationLinkBuild receives the raw name and HTML-encodes it only
                        // inside the meta tag content.
                        PageNavigationLinkBuild(dsPages.Tables[0].Rows[0]["CompanyName"].ToString());
                    }
                }

                // The product table is bound whenever GetPage returned a second table, even when
                // the company table had no rows.
                if (dsPages.Tables.Count > 1)
                {
                    //Navigate to nested master page.
                    //Populate the product items.
                    Repeater rptProducts = (Repeater)this.Parent.Parent.FindControl("rptProducts");
                    if (rptProducts != null)
                    {
                        rptProducts.DataSource = dsPages.Tables[1].DefaultView;
                        rptProducts.DataBind();
                    }
                }

            }
        }

        /// <summary>
        /// Turns the Years column into an ordinal label: "3" gives "3rd Year" and "7" gives "7th
        /// Year". Zero, negative numbers and text that fails to parse (TryParse leaves 0) all fall
        /// through to "1st Year".
        /// </summary>
        private string GetMembershipYearInFormat(string year)
        {
            int yr = 0;
            int.TryParse(year, out yr);
            switch (yr)
            {
                case 1:
                    return yr + "st Year";
                case 2:
                    return yr + "nd Year";
                case 3:
                    return yr + "rd Year";
                case 4:
                    return yr + "th Year";
                default:
                    return yr > 4 ? yr + "th Year" : "1st Year";
                
            }
        }

        /// <summary>
        /// Builds "&lt;name&gt; - Profile" for the title, keywords and description. The title is
        /// set and the two meta tags are appended only when the master has an ltctrlMetaTags
        /// literal.
        /// </summary>
        private void PageNavigationLinkBuild(string companyName)
        {
            string title = string.Empty;
            string desc = string.Empty;
            string keywords = string.Empty;
            string canonical = string.Empty;
            string navigation_Under_Banner = string.Empty;

            title = companyName + " - Profile";
            keywords = companyName + " - Profile";
            desc = companyName + " - Profile";
                     

            Literal ltctrlMetaTags = ((Literal)this.Page.Master.FindControl("ltctrlMetaTags"));
            if (ltctrlMetaTags != null)
            {
                this.Page.Master.Page.Title = title;

                // Appending rather than replacing keeps any tags the master or earlier controls
                // already wrote into the literal.
                ltctrlMetaTags.Text = ltctrlMetaTags.Text + "<meta name =\'keywords\' content=\'" + HttpUtility.HtmlEncode(keywords) + "\' />";
                ltctrlMetaTags.Text = ltctrlMetaTags.Text + "<meta name =\'description\' content=\'" + HttpUtility.HtmlEncode(desc) + "\' />";
             
            }
        }
    }
}
