/*
 * Fills a product detail view of a mini website from the miniwebname and wpid query values.
 * BLMiniWebPage.GetPage returns up to three tables: company logo, name and membership years; the
 * product list; and the chosen product. Most targets are found with FindControl on this control's
 * grandparent and on the master page's ltctrlMetaTags literal, so the output depends on where the
 * control is placed. The product title, image and description go into this control's own elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text.RegularExpressions;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;
using B2BBLFE.Classes;
namespace WebLayout.MiniWebSites.UserControls
{
    public partial class MiniWebWUCProductDetail : System.Web.UI.UserControl
    {
        BLMiniWebPage blMiniWebPage = null;
        protected void Page_Load(object sender, EventArgs e)
        {
           // Data is loaded only on the first request; postbacks keep what view state restored.
           if (!IsPostBack)
            {
            LoadData();
            }
        }
        /// <summary>
        /// Both query values must be present; a wpid that isn't numeric is passed as 0.
        /// </summary>
        private void LoadData()
        { if (Request.QueryString["miniwebname"] != null && Request.QueryString["wpid"] != null)
            {

                blMiniWebPage = new BLMiniWebPage();
        string miniWebName = Request.QueryString["miniwebname"].ToString();
        int wpId = 0; 
        int.TryParse(Request.QueryString["wpid"], out wpId);
        DataSet dataSet = blMiniWebPage.GetPage(miniWebName, wpId);
        if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
        {
                // The logo and membership controls are looked up two levels up the parent chain
                // and skipped when absent.
                HtmlImage imgCompanyLogo = (HtmlImage)this.Parent.Parent.FindControl("imgCompanyLogo"); // HtmlImage
                if (imgCompanyLogo != null)
                {
                    // The logo path is the row's RandomId folder under /Uploads plus its
                    // CompanyLogo file name.
                    imgCompanyLogo.Src = "/Uploads/" + dataSet.Tables[0].Rows[0]["RandomId"].ToString() + "/CompanyLogo/" + dataSet.Tables[0].Rows[0]["CompanyLogo"].ToString();
                }

                    HtmlGenericControl divCompanyName = (HtmlGenericControl)this.Parent.Parent.FindControl("divCompanyName");
                    HtmlGenericControl MembershipYear_Div = (HtmlGenericControl)this.Parent.Parent.FindControl("MembershipYear_Div");
                    if (MembershipYear_Div != null)
                    {
                        MembershipYear_Div.InnerHtml =  GetMembershipYearInFormat(dataSet.Tables[0].Rows[0]["Years"].ToString());
                    }
                    divCompanyName.InnerHtml = HttpUtility.HtmlEncode(dataSet.Tables[0].Rows[0]["CompanyName"].ToString());
                }
            
        if (dataSet.Tables.Count > 1)
        {
            // BIND ALL PRODUCTS FIRST

            Repeater rptProducts = (Repeater)this.Parent.Parent.FindControl("rptProducts");
            // The product list is bound only when a repeater with that id exists on the
            // grandparent.
            if (rptProducts != null)
            {
                rptProducts.DataSource = dataSet.Tables[1].DefaultView;
                rptProducts.DataBind();
            }
        }

        if (dataSet.Tables.Count > 2)
        {
            if (dataSet.Tables[2].Rows.Count > 0)

            {
                        divProductTitle.InnerHtml = HttpUtility.HtmlEncode(dataSet.Tables[2].Rows[0]["ProductName"].ToString());
                       // The product photo is requested through ImageHandler.ashx from the
                       // ProductImages folder under the company's RandomId folder, then placed in
                       // an img element with id zoom_01.
                       string photofetchString = "/ImageHandler.ashx?file=" + dataSet.Tables[2].Rows[0]["PrimaryPhoto"].ToString() + "&file_location=/Uploads/" +dataSet.Tables[2].Rows[0]["RandomId"].ToString() + "/ProductImages&h=180&w=180";
                        divZoomBox.InnerHtml = "<img id=\"zoom_01\"  src=\"" + photofetchString + "\" alt=\"\" />";
                        //PAGE NAVIGATION LINK IS BUILD HERE
                        PageNavigationLinkBuild(dataSet.Tables[2].Rows[0]["productname"].ToString(),dataSet.Tables[2].Rows[0]["cityName"].ToString(),dataSet.Tables[2].Rows[0]["StateName"].ToString(),dataSet.Tables[2].Rows[0]["countryName"].ToString());
                divProductDescription.InnerHtml = dataSet.Tables[2].Rows[0]["LongDescription"].ToString();

            }
        }
    }
        }

        /// <summary>
        /// An English ordinal suffix is added: "1" gives "1st Year", "3" gives "3rd Year" and "12"
        /// gives "12th Year"; zero, negative or non-numeric input gives "1st Year".
        /// </summary>
        private string GetMembershipYearInFormat(string year)
        {
            int membershipyear = 0;
            int.TryParse(year, out membershipyear);

            switch (membershipyear)
            {
                case 1:
                    return membershipyear + "st Year";
                case 2:
                    return membershipyear + "nd Year";
                case 3:
                    return membershipyear + "rd Year";
                case 4:
                    return membershipyear + "th Year";
                default:
                    return membershipyear > 4 ? membershipyear + "th Year" : "1st Year";
            }
        }
        /// <summary>
        /// Product, city, state and country are joined with spaces into one string, used
        /// HTML-encoded as the page title and as keywords and description meta tags appended to the
        /// master's ltctrlMetaTags literal. Nothing is written when that literal is missing, and
        /// each call adds another pair of tags.
        /// </summary>
        private void PageNavigationLinkBuild(string productName , string cityName , string stateName , string countryName)
        {
            string webTitle = string.Empty;
            string metaDescrption = string.Empty;
            string keywords = string.Empty;
            string title = string.Empty;
            string SkypePhone = string.Empty; 
            webTitle = productName + " " + cityName + " " + stateName + " " + countryName; //heading or title made here. 
            keywords = productName + " " + cityName + " " +stateName + " " +countryName; 
            metaDescrption = productName+ " " + cityName + " " + stateName  + " " + countryName;             
            title = productName + " " + cityName + " " + stateName + " " + countryName; 
            Literal ltctrlMetaTags = (Literal)this.Page.Master.FindControl("ltctrlMetaTags");
            if (ltctrlMetaTags != null)
            {
                this.Page.Master.Page.Title = HttpUtility.HtmlEncode(webTitle);
                ltctrlMetaTags.Text = ltctrlMetaTags.Text + "<meta name ='keywords' content='" + HttpUtility.HtmlEncode(keywords) + "' />";
                ltctrlMetaTags.Text = ltctrlMetaTags.Text + "<meta name ='description' content='" + HttpUtility.HtmlEncode(metaDescrption) + "' />";              
            }
        }
        /// <summary>
        /// This builds a lower-case, dash-separated slug from runs of word characters, adding whole
        /// words while the text so far plus the next word fits maxLength, then dropping the
        /// trailing dash. For example, "Hello World Foo" with maxLength 11 gives "hello-" (6
        /// characters); 6 + 5 = 11 fits, giving "hello-world-"; 12 + 3 = 15 stops; the result is
        /// "hello-world". A first word longer than maxLength is cut to maxLength characters.
        /// </summary>
        public string ToSeoFriendly(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), "[\\w]+");
            System.Text.StringBuilder str = new System.Text.StringBuilder("");
            bool bTooLong = false;
            while (m.Success && !bTooLong)
            {
                if (str.Length + m.Value.Length <= maxLength)
                {
                    str.Append(m.Value + "-");
                }
                else
                {
                    bTooLong = true;
                    if (str.Length == 0) //no words fit into maxlength
                        str.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            //remove trailing dash
            if (str.Length > 0 && str[str.Length - 1] == '-')
                str.Remove(str.Length - 1, 1);
            return str.ToString();
        }
    }
}
