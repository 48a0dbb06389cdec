/*
 * Fills a menu repeater with the categories chosen by the catid query value, and builds breadcrumb
 * links, page meta tags and footer marquee text on the master page. Page_Load parses the query
 * value on the first request only and hands it to BindCategories, which fetches a data set from
 * the business layer and binds its first table. PageNavigationLinkBuild reads a single hierarchy
 * row, uses ToSeoFriendly to make the link paths and DoSubString to shorten the last crumb, and
 * writes into controls it finds on the master page by ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using B2BBizLayer.Classes;
using System.Web.UI.HtmlControls;
using System.Web;

namespace Shopping.usercontrols
{
    public class bindcategoriesmenu :System.Web.UI.UserControl
    {
        #region Declare Controls

        /// <summary>
        /// Bound in BindCategories to the default view of the first table the business layer
        /// returns.
        /// </summary>
        protected System.Web.UI.WebControls.Repeater rptMenu;

        /// <summary>
        /// Replaced with a new instance on each BindCategories call.
        /// </summary>
        BLAdminCategory bladminCategory = null;
        public int pageSize = 10;
        public int rowCount = 0;
        public int pageIndex = 1;
        #endregion

        #region Event Controls

        protected void Page_Load(object sender, EventArgs e)
        {

            // Binding only on the first request leaves the repeater's items to be restored from
            // view state on postbacks.
            if (!IsPostBack)
            {
                if (Request.QueryString["catid"] != null)
                {     string tags;
                          int categoryId;

                          tags = Request.QueryString["catid"].ToString();
                          categoryId = 0;
                          // A missing catid skips binding, but a non-numeric one leaves categoryId
                          // at 0 and 0 is still passed on.
                          int.TryParse(tags, out categoryId);

                    BindCategories(categoryId);
                }
            }
        }
        /// <summary>
        /// Only row 0 of the table is read, so the table must hold at least one row with the node
        /// and up1 to up3 name and recID columns.
        /// </summary>
        private void PageNavigationLinkBuild(DataTable dataTable, string productname, string cityname, string statename, string countryname)
        {
            string domainname = "TalviVia.com";

            string title = string.Empty;
            string url = string.Empty;
            string term = string.Empty;
            string presentLevel = string.Empty;
            string metaDescription = string.Empty;
            string metaKeyWords = string.Empty;
            string metaTitle = string.Empty;
            title = dataTable.Rows[0]["node_name"].ToString().Trim().Replace(",", " ");

            List<System.Web.UI.WebControls.ListItem> Names;
            string Links;
            int loop;
            int counter;
            HtmlGenericControl spanNavigation;
            Names = new List<System.Web.UI.WebControls.ListItem>();

            // Levels with an empty name are skipped, so the list runs from the node upward with no
            // gaps.
            if (dataTable.Rows[0]["node_name"].ToString() != string.Empty)
            {
                Names.Add(new System.Web.UI.WebControls.ListItem(dataTable.Rows[0]["node_name"].ToString(), dataTable.Rows[0]["node_recID"].ToString()));
            }
            if (dataTable.Rows[0]["up1_name"].ToString() != string.Empty)
            {
                Names.Add(new System.Web.UI.WebControls.ListItem(dataTable.Rows[0]["up1_name"].ToString(), dataTable.Rows[0]["up1_recID"].ToString()));
            }
            if (dataTable.Rows[0]["up2_name"].ToString() != string.Empty)
            {
                Names.Add(new System.Web.UI.WebControls.ListItem(dataTable.Rows[0]["up2_name"].ToString(), dataTable.Rows[0]["up2_recID"].ToString()));
            }
            if (dataTable.Rows[0]["up3_name"].ToString() != string.Empty)
            {
                Names.Add(new System.Web.UI.WebControls.ListItem(dataTable.Rows[0]["up3_name"].ToString(), dataTable.Rows[0]["up3_recID"].ToString()));
            }

            metaTitle = productname + ", " + productname + " Products, " + productname + " Manufactures, " + productname + " Suppliers and Exporters Directory in " + cityname + ", " + statename + ", " + countryname;

            metaKeyWords = productname + ", " + productname + " Products, " + productname + " Manufactures, " + productname + " Suppliers, " + productname + " Exporters  in " + cityname + ", " + statename + ", " + countryname;

            metaDescription = productname + ", Find Quality " + productname + " Products, " + productname + " Manufactures, " + productname + " in " + cityname + ", " + statename + ", " + countryname + " Suppliers and Exporters at " + domainname;

            Links = "";
            loop = 1;
            // Walking the list backward puts the top ancestor first, and loop numbers the links
            // from 1. For example, node Pipes (42) under Steel (7) gives steel-rid1-7.html and
            // then pipes-rid2-42.html.
            for (counter = Names.Count - 1; counter >= 0; counter--)
            {
                Links = Links + " <span class='page_nav_seperator'>&nbsp;&nbsp;</span> <a href='" + ToSeoFriendly(Names[counter].Text + "-rid" + loop + "-" + Names[counter].Value, 1000) + ".html'>" + Names[counter].Text + "</a>";
                loop++;
            }

            spanNavigation = (HtmlGenericControl)(this.Page.Master.FindControl("span_navigation"));
            if (spanNavigation != null)
                spanNavigation.InnerHtml = "You're here : <a href='/'>Home</a> " + Links + " <span class='page_nav_seperator'>&nbsp;&nbsp;</span> " + DoSubString(productname, 93);

            System.Web.UI.WebControls.Literal myMetaTags;
            myMetaTags = (System.Web.UI.WebControls.Literal)this.Page.Master.FindControl("ltctrlMetaTags");

            // The page title is set only when the meta tag literal exists, and the tags are
            // appended to any text it already holds.
            if (myMetaTags != null)
            {
                this.Page.Master.Page.Title = metaTitle;
                myMetaTags.Text = myMetaTags.Text + "<meta name ='keywords' content='" + metaKeyWords + "' />";
                myMetaTags.Text = myMetaTags.Text + "<meta name ='description' content='" + metaDescription + "' />";
            }

            System.Web.UI.Control myFooter = (System.Web.UI.Control)this.Page.Master.FindControl("MasterFooter1");
            HtmlGenericControl marqueeText = null;

            if (myFooter != null)
            {
                marqueeText = (HtmlGenericControl)myFooter.FindControl("divMarqueeText");
            }

            // The marquee gets the keyword text only when it has no text yet.
            if (marqueeText.InnerText.Length == 0)
                marqueeText.InnerHtml = metaKeyWords;

        }


        /// <summary>
        /// Lowercases the title and joins its runs of letters, digits and underscores with hyphens,
        /// stopping at the first word that would pass maxLength. For example, "Steel Pipes-rid1-42"
        /// becomes steel-pipes-rid1-42, and a title with no such characters gives an empty string.
        /// </summary>
        public string ToSeoFriendly(string title, int maxLength)
        {
            var match = System.Text.RegularExpressions.Regex.Match(title.ToLower(), @"[\w]+");
            System.Text.StringBuilder result = new System.Text.StringBuilder("");
            bool maxLengthHit = false;
            while (match.Success && !maxLengthHit)
            {
                if (result.Length + match.Value.Length <= maxLength)
                {
                    result.Append(match.Value + "-");
                }
                else
                {
                    maxLengthHit = true;
                    // A first word longer than maxLength is cut to maxLength, so the result is
                    // never empty because of length alone.
                    if (result.Length == 0) result.Append(match.Value.Substring(0, maxLength));
                }
                match = match.NextMatch();

            }
            // Drops the hyphen left after the last appended word.
            if (result.Length > 0 && result[result.Length - 1] == '-') result.Remove(result.Length - 1, 1);
            return result.ToString();

        }

        public string DoSubString(string strFullName, int substringLength)
        {
            if (strFullName.Length > substringLength)
            {
                // For example, ("abcdef", 3) returns "abc...". Trailing spaces are trimmed before
                // the dots are added.
                return strFullName.Substring(0, substringLength).Trim() + "...";
            }
            else
            {
                return strFullName;
            }
        }

        private void BindCategories(int categoryId)
        {
            bladminCategory = new BLAdminCategory();
            DataSet categoriesDataSet = bladminCategory.SelectCategory(categoryId);
            // When the data set has no tables, the repeater is left unbound.
            if (categoriesDataSet.Tables.Count > 0)
            {
                rptMenu.DataSource = categoriesDataSet.Tables[0].DefaultView;
                rptMenu.DataBind();
            }
        }

        #endregion

    }
}
