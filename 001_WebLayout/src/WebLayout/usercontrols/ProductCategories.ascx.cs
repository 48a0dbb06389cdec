/*
 * Renders a product-category listing inside its parent page. On first load, or on a pager click,
 * it fetches one multi-table DataSet for the category named by the rid1 to rid4 query string and
 * the current page. It then hands each table to a filler: table 0 drives the breadcrumb, category
 * title, SEO meta tags, marquee and banner; table 1 the category menu; table 2 sponsored products;
 * table 3 the product list, count and paging labels. Several fillers reach controls outside this
 * control through Parent.Parent or the master page, and most of them skip a container they cannot
 * find. Page_Changed sets the pageIndex field before LoadData because the paging status reads that
 * field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using B2BBLFE.Classes;
using System.Linq;

namespace WebLayout.usercontrols
{
    /// <summary>
    /// Summary description for ProductCategories
    /// </summary>
    public partial class ProductCategories : System.Web.UI.UserControl
    {
        /// <summary>
        /// Created anew before each data call, so no instance outlives one load.
        /// </summary>
        private BLPage blPage = null;
        private BLCommon blCommon = null;
        DataSet ds = null;
        string pagename = "productcategories";
        /// <summary>
        /// Rows per page, sent to GetPage and used by every range and page-count calculation here.
        /// </summary>
        public int pageSize = 25;
        public int rowCount = 0;
        /// <summary>
        /// 1-based current page. A fresh control instance starts at 1 on each request, and
        /// PopulatePagingStatus reads this field rather than a parameter.
        /// </summary>
        public int pageIndex = 1;

        #region [Page events]
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request loads data; on postback the reload happens in Page_Changed
            // with the chosen page.
            if (!IsPostBack)
            {
                LoadData(pageIndex);
            }
        }
        #endregion

        #region [Load methods]
        private void LoadData(int _pageIndex)
        {
            int records = 0;
            blPage = new BLPage();
            // One call returns the total product count through records and up to four tables: 0
            // category details, 1 menu categories, 2 sponsored products, 3 this page's products.
            // SubCategoryID gives 0 when no numeric rid is present. This local hides the ds field.
            DataSet ds = blPage.GetPage(pagename, SubCategoryID(), _pageIndex, pageSize, out records);
            // Breadcrumb and meta tags are built first from table 0; each filler checks the table
            // count itself, so a DataSet with fewer tables leaves those parts unchanged.
            PageNavigationLinkBuild(ds, records);
            
            LoadMenuCategories(ds);
            LoadSponsoredProducts(ds);
            LoadProducts(ds, records);
        }
        private void LoadSponsoredProducts(DataSet ds)
        {
            // Looks two levels up the control tree for the sponsored repeater; if none is found
            // the method does nothing, but a control of another type with that ID makes the cast
            // throw.
            System.Web.UI.WebControls.Repeater rptSponserdProducts = (System.Web.UI.WebControls.Repeater) Parent.Parent.FindControl("rptSponsoredProducts");
            if (rptSponserdProducts != null)
            {
                if (ds.Tables.Count > 2)
                {
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        rptSponserdProducts.DataSource = ds.Tables[2].DefaultView;
                        rptSponserdProducts.DataBind();
                        rptSponserdProducts.Visible = true;
                    }
                    else
                    {
                        // With no sponsored rows the repeater is still made visible, but it is not
                        // rebound.
                        rptSponserdProducts.Visible = true;
                    }
                }
            }
        }
        private void LoadMenuCategories(DataSet ds)
        {
            if (ds.Tables.Count > 1)
            {
                // The menu repeater rptMenu and the placeholder smoothmenu2 both live inside the
                // CategoryMenu1 control found two levels up.
                Control categoryControl = this.Parent.Parent.FindControl("CategoryMenu1");
                if (categoryControl != null)
                {
                    Repeater rptMenuCategory = (Repeater)categoryControl.FindControl("rptMenu");
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        
                        
                        rptMenuCategory.DataSource = ds.Tables[1].DefaultView;
                        rptMenuCategory.DataBind();
                        rptMenuCategory.Visible = true;
                        // With categories present, a 'No Category' placeholder from the empty case
                        // is removed if the menu control holds one.
                        HtmlGenericControl noCategoryHtml = (HtmlGenericControl)categoryControl.FindControl("smoothmenu2");
                        if (noCategoryHtml != null)
                        {
                           categoryControl.Controls.Remove(noCategoryHtml);
                        }
                    }
                    else
                    {
                        rptMenuCategory.Visible = true;
                        // With no categories, a vertical-menu element with the fixed ID
                        // smoothmenu2 and one 'No Category' entry is added, the same ID the branch
                        // above removes.
                        HtmlGenericControl htmMenu = new HtmlGenericControl();
                        htmMenu.InnerHtml = "<ul><li><a>No Category</a></li></ul>";
                        htmMenu.ID = "smoothmenu2";
                        htmMenu.Attributes.Add("class", "ddsmoothmenu-v");
                        categoryControl.Controls.Add(htmMenu);
                    }
                }
            }
        }
        private void LoadProducts(DataSet ds, int recordCount)
        {
            // Needs all four tables; otherwise the list, the count and the pager are left
            // untouched.
            if (ds.Tables.Count > 3)
            {
                if (ds.Tables[3].Rows.Count > 0)
                {
                    listproducts.DataSource = ds.Tables[3].DefaultView;
                    listproducts.DataBind();
                    divMessage.Style.Add("display", "none");
                }
                else
                {
                    divMessage.InnerHtml = "No products posted.";
                    divMessage.Style.Add("display", "block");
                }
                // recordCount is the total across all pages from GetPage, not the rows shown, e.g.
                // 60 while 25 are on screen.
                span_productcount.InnerHtml = "(" + recordCount + ")";
                PopulatePagingStatus(recordCount);
            }
        }
        private void PopulatePagingStatus(int rowCount)
        {
            // Decimal division avoids integer truncation: 60 rows at 25 per page give 2.4, rounded
            // up to 3 pages; 50 rows give exactly 2.
            var pageCount = (double)((decimal)rowCount / Decimal.Parse(pageSize.ToString()));
            int lastPageIndex = (int)Math.Ceiling(pageCount);

            // Zero rows leave both labels untouched, though the pager is still rebuilt, empty.
            if (rowCount != 0)
            {
                // A single page wins over pageIndex: 18 rows show 'Showing 1 to 18 of 18'. A
                // pageIndex past the last page matches no branch and leaves the labels as they
                // were.
                if (rowCount <= int.Parse(pageSize.ToString()))
                {
                    lblTopShowingRecords.Text = "Showing 1 to " +rowCount + " of " + rowCount;
                    lblBottomShowingRecords.Text = "Showing 1 to " + rowCount + " of " + rowCount;
                }
                else if (pageIndex == 1)
                {
                    lblTopShowingRecords.Text = "Showing 1 to " + pageSize.ToString() + " of " + rowCount;
                    lblBottomShowingRecords.Text = "Showing 1 to " + pageSize.ToString() + " of " + rowCount;
                }
                else if (pageIndex != 1 && (pageIndex < lastPageIndex))
                {
                    // A middle page shows a full range: page 2 with 25 per page and 60 rows gives
                    // 'Showing 26 to 50 of 60'.
                    lblTopShowingRecords.Text = "Showing " + ((pageIndex - 1) * int.Parse(pageSize.ToString()) + 1) + " to " + (pageIndex  * int.Parse(pageSize.ToString())) + " of " + rowCount;
                    lblBottomShowingRecords.Text = "Showing " + ((pageIndex - 1) * int.Parse(pageSize.ToString()) + 1) + " to " + (pageIndex * int.Parse(pageSize.ToString())) + " of " + rowCount;
                }
                else if (pageIndex == lastPageIndex)
                {
                    // The last page ends at the row total: page 3 of 60 rows gives 'Showing 51 to
                    // 60 of 60'.
                    lblTopShowingRecords.Text = "Showing " + ((pageIndex - 1) * int.Parse(pageSize.ToString()) + 1) + " to " + rowCount + " of " + rowCount;
                    lblBottomShowingRecords.Text = "Showing " + ((pageIndex - 1) * int.Parse(pageSize.ToString()) + 1) + " to " + rowCount + " of " + rowCount;
                }
            }
            PopulatePager(pageIndex, pageSize, rowCount);
        }
        /// <summary>
        /// One item per page, disabled for the current page. At most ten links show. Past page 5
        /// they start at pageIndex - 5 and stop at the last page; with 20 pages on page 15 that is
        /// Skip(10), pages 11 to 20. Otherwise pages 1 to 10 show.
        /// </summary>
        private void PopulatePager(int pageIndex, int pageSize, int rowCount)
        {
            var pageCount = (double)((decimal)rowCount / Decimal.Parse(pageSize.ToString()));
            int lastPageIndex = (int)Math.Ceiling(pageCount);
            var listItems = new List<ListItem>();
            // Zero rows give 0 pages and an empty list, so both pagers bind to nothing.
            if (lastPageIndex > 0)
            {
                for (int i = 1; i <= lastPageIndex; i++)
                {
                    listItems.Add(new ListItem(i.ToString(), i.ToString(), i != pageIndex));
                }
            }
            rptTopPaging.DataSource = listItems;
            rptBottomPaging.DataSource = listItems;
            if (lastPageIndex > 10 && pageIndex > 5)
            {
                // Math.Min keeps a full ten-link window near the end: with 12 pages on page 10,
                // Skip(Min(5, 2)) shows pages 3 to 12 rather than only 6 to 12.
                rptTopPaging.DataSource = listItems.Skip(Math.Min(pageIndex - 5, lastPageIndex - 10)).Take(10).ToList();
                rptBottomPaging.DataSource = listItems.Skip(Math.Min(pageIndex - 5, lastPageIndex - 10)).Take(10).ToList();
            }
            else
            {
                // Ten or fewer pages, or a current page of 5 or less, show the first ten links.
                rptTopPaging.DataSource = listItems.Take(10).ToList();
                rptBottomPaging.DataSource = listItems.Take(10).ToList();
            }
            rptTopPaging.DataBind();
            rptBottomPaging.DataBind();
        }
        private void GetProductList(int _pageIndex)
        {
            int level_id;
            int _pagecount = 0;
            bool flag = int.TryParse(recIdstring(), out level_id);
            if (level_id > 0)
            {
                blPage = new BLPage();
                ds = blPage.GetProductPagingCall("", level_id, _pageIndex, pageSize, out _pagecount);

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            listproducts.DataSource = ds.Tables[0].DefaultView;
                            listproducts.DataBind();
                            divMessage.Style.Add("display", "none");
                        }
                        else
                        {
                            divMessage.InnerHtml = "No such results found.";
                            divMessage.Style.Add("display", "block");
                        }
                    }
                    span_productcount.InnerHtml = "(" + _pagecount + ")";
                    PopulatePagingStatus(_pagecount);
                }
            }
        }
        #endregion

        #region [Events]
        // Paging
        protected void Page_Changed(object sender, EventArgs e)
        {
            
            // sender must be a LinkButton whose CommandArgument is a page number; any other sender
            // makes the as-cast yield null, and non-numeric text makes int.Parse throw.
            pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            LoadData(pageIndex);
        }
        #endregion

        #region [Common methods]
        private void PageNavigationLinkBuild(DataSet ds,int totalproductcounts)
        {
            // Everything below reads only the first row of table 0: the current category, its SEO
            // fields and up to three ancestor levels, up1 the parent and up3 the farthest.
            if (ds.Tables.Count > 0)
            {
                // The menu title and footer marquee are optional; a missing container leaves that
                // element unset.
                Control categoryControl = this.Parent.Parent.FindControl("CategoryMenu1");
                Control footerControl = this.Parent.Parent.FindControl("MasterFooter1");
                HtmlGenericControl divCategoryMenuTitle = null;
                HtmlGenericControl divMarqueeText = null;
                if (categoryControl != null)
                {
                    divCategoryMenuTitle = (HtmlGenericControl)categoryControl.FindControl("divCategoryMenuTitle");
                }
                if (footerControl != null)
                {
                    divMarqueeText = (HtmlGenericControl)footerControl.FindControl("divMarqueeText");
                }
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    string c1_name = string.Empty;
                    string c1_url = string.Empty;
                    string c2_name = string.Empty;
                    string c2_url = string.Empty;
                    string c3_name = string.Empty;
                    string c3_url = string.Empty;
                    string c1_id = string.Empty;
                    string c2_id = string.Empty;
                    string c3_id = string.Empty;
                    string category_meta_description = string.Empty;
                    string category_meta_title = string.Empty;
                    string category_meta_keyword = string.Empty;
                    string category_nav_bar = string.Empty;
                    string category_banner = string.Empty;
                    category_banner = Convert.ToString(dt.Rows[0]["node_Banner"]);
                    // Blank SEO fields become empty strings here and are replaced by generated
                    // text further down.
                    category_meta_title = (!string.IsNullOrEmpty(dt.Rows[0]["node_SEO_Title"].ToString()) ? dt.Rows[0]["node_SEO_Title"].ToString().Trim() : "");
                    category_meta_description = (!string.IsNullOrEmpty(dt.Rows[0]["node_SEO_MetaDescription"].ToString()) ? dt.Rows[0]["node_SEO_MetaDescription"].ToString().Trim() : "");
                    category_meta_keyword = (!string.IsNullOrEmpty(dt.Rows[0]["node_SEO_MetaKeyword"].ToString()) ? dt.Rows[0]["node_SEO_MetaKeyword"].ToString().Trim() : "");
                    category_nav_bar = (!string.IsNullOrEmpty(dt.Rows[0]["node_SEO_MarqueeText"].ToString()) ? dt.Rows[0]["node_SEO_MarqueeText"].ToString().Trim() : "");
                    // The first rid key present, checked rid1 to rid4, gives the category depth
                    // and so how many ancestor links exist; the current category itself stays
                    // plain text.
                    if (Request.QueryString["rid1"] != null)
                    {
                        c1_id = dt.Rows[0]["node_recID"].ToString();
                        c1_name = dt.Rows[0]["node_name"].ToString();
                    }
                    else if (Request.QueryString["rid2"] != null)
                    {
                        c1_name = dt.Rows[0]["node_name"].ToString();
                        c1_id = dt.Rows[0]["node_recID"].ToString();
                        c2_id = dt.Rows[0]["up1_recID"].ToString();
                        // Each ancestor link is slug + '-ridN-' + id + '.html', where N is that
                        // ancestor's own level: a level-2 page links its parent as level 1, e.g.
                        // 'food-items-rid1-5.html'.
                        c2_url = " <a href='" + ToSeoFriendly(dt.Rows[0]["up1_name"].ToString(), 200) + "-rid1-" + c2_id + ".html'>" + dt.Rows[0]["up1_name"].ToString() + "</a>";
                    }
                    else if (Request.QueryString["rid3"] != null)
                    {
                        c1_name = dt.Rows[0]["node_name"].ToString();
                        c1_id = dt.Rows[0]["node_recID"].ToString();
                        c2_name = dt.Rows[0]["up1_name"].ToString();
                        c3_name = dt.Rows[0]["up2_name"].ToString();
                        c2_id = dt.Rows[0]["up1_recID"].ToString();
                        // At level 3 the parent (up1) is level 2 and the grandparent (up2) level
                        // 1.
                        c2_url = " <a href='" + ToSeoFriendly(dt.Rows[0]["up1_name"].ToString(), 200) + "-rid2-" + c2_id + ".html'>" + dt.Rows[0]["up1_name"].ToString() + "</a>";
                        c3_id = dt.Rows[0]["up2_recID"].ToString();
                        c3_url = " <a href='" + ToSeoFriendly(dt.Rows[0]["up2_name"].ToString(), 200) + "-rid1-" + c3_id + ".html'>" + dt.Rows[0]["up2_name"].ToString() + "</a>";
                    }
                    else if (Request.QueryString["rid4"] != null)
                    {
                        c1_name = dt.Rows[0]["node_name"].ToString();
                        c1_id = dt.Rows[0]["node_recID"].ToString();
                        c2_id = dt.Rows[0]["up1_recID"].ToString();
                        c2_url = " <a href='" + ToSeoFriendly(dt.Rows[0]["up1_name"].ToString(), 200) + "-rid3-" + c2_id + ".html'>" + dt.Rows[0]["up1_name"].ToString() + "</a>";
                        c3_id = dt.Rows[0]["up2_recID"].ToString();
                        c3_url = " <a href='" + ToSeoFriendly(dt.Rows[0]["up2_name"].ToString(), 200) + "-rid2-" + c3_id + ".html'>" + dt.Rows[0]["up2_name"].ToString() + "</a>";
                        // At level 4 the c1 slots hold the farthest ancestor's link, while c1_name
                        // keeps the current category's name, which ends the breadcrumb.
                        c1_id = dt.Rows[0]["up3_recID"].ToString();
                        c1_url = " <a href='" + ToSeoFriendly(dt.Rows[0]["up3_name"].ToString(), 200) + "-rid1-" + c1_id + ".html'>" + dt.Rows[0]["up3_name"].ToString() + "</a>";
                    }
                    if (divCategoryMenuTitle != null)
                    {
                        divCategoryMenuTitle.InnerHtml = c1_name;
                    }
                    // Breadcrumb runs farthest ancestor to current: c1_url, c3_url, c2_url, then
                    // c1_name, with a separator span before each of the last three when it is
                    // non-empty. A level-2 page gives separator, parent link, separator, current
                    // name.
                    string pageURL = c1_url + (c3_url.Length > 0 ? " <span class='page_nav_seperator'>&nbsp;</span> " : "") + c3_url + (c2_url.Length > 0 ? " <span  class='page_nav_seperator'>&nbsp;</span> " : "") + c2_url + (c1_name.Length > 0 ? " <span  class='page_nav_seperator'>&nbsp;</span> " : "") + c1_name;
                    HtmlGenericControl span_nav = (HtmlGenericControl)this.Page.Master.FindControl("span_navigation");
                    if(span_nav!=null)
                    {
                        // The count shown is the total from GetPage, not the rows on this page.
                        span_nav.InnerHtml = "You're here : <a href='/'>Home</a> " + pageURL + " (<a>" + totalproductcounts + " products</a>)";
                    }
                    // Each missing SEO value is generated from the category name alone.
                    if (category_meta_title.Length == 0)
                    {
                        category_meta_title = c1_name + ", " + c1_name + " products, " + c1_name + " manufactures, " + c1_name + " suppliers, " + c1_name + " exporters on TalviVia.com";
                    }
                    if (category_meta_keyword.Length == 0)
                    {
                        category_meta_keyword = c1_name + ", " + c1_name + " products, " + c1_name + " suppliers, " + c1_name + " manufacturers," + c1_name + " wholesales," + c1_name + " exporters," + c1_name + " importers," + c1_name + " buyers," + c1_name + " enquiry," + c1_name + " bulk order," + c1_name + " shipping";
                    }
                    if (category_meta_description.Length == 0)
                    {
                        category_meta_description = c1_name + " – Find quality " + c1_name + " manufactures, " + c1_name + " suppliers, " + c1_name + " manufacturers, " + c1_name + " wholesales, " + c1_name + " exporters, " + c1_name + " importers, " + c1_name + " buyers, " + c1_name + " enquiry, " + c1_name + " bulk order, " + c1_name + " shipping. Get detailed information of " + c1_name + " from suppliers, manufactures, exporters, wholesales, importers, buyers, enquiry, bulk order through online business directory – TalviVia.com ";
                    }
                    // Stored marquee text wins; without it a sentence generated from the category
                    // name is shown.
                    if (divMarqueeText != null && category_nav_bar.Length == 0)
                    {
                        divMarqueeText.InnerHtml = c1_name + " manufactures, " + c1_name + " suppliers, " + c1_name + " manufacturers, " + c1_name + " wholesales, " + c1_name + " exporters, " + c1_name + " importers, " + c1_name + " buyers, " + c1_name + " enquiry, " + c1_name + " bulk order, " + c1_name + " shipping. Get detailed information of " + c1_name + " from suppliers, manufactures, exporters, wholesales, importers, buyers, enquiry, bulk order through online business directory – TalviVia.com ";
                    }
                    else if (divMarqueeText != null)
                    {
                        divMarqueeText.InnerHtml = category_nav_bar;
                    }
                    if (category_banner.Length > 0)
                    {
                        // The banner file name goes to an image handler with a fixed 634 by 120
                        // size and a banner folder; without a banner the image is hidden.
                        imgCategoryBanner.Src = "/ImageHandler.ashx?file="+category_banner + "&file_location=/Uploads/Common/Categories/Banners&h=120&w=634";
                        imgCategoryBanner.Visible = true;
                    }
                    else imgCategoryBanner.Visible = false;

                    // Meta tags
                    Literal ltctrlMetaTags = (Literal)this.Page.Master.FindControl("ltctrlMetaTags");
                    // The title is set only when the meta-tag literal exists, and the tags are
                    // appended, so each call adds another keywords and description pair to what
                    // the literal already holds.
                    if (ltctrlMetaTags != null)
                    {
                        this.Page.Master.Page.Title = category_meta_title;
                        ltctrlMetaTags.Text += "<meta name ='keywords' content='" + category_meta_keyword + "' />";
                        ltctrlMetaTags.Text += "<meta name ='description' content='" + category_meta_description + "' />";
                    }
                }
            }
        }
        /// <summary>
        /// Maps the current depth to URL suffixes, nearest first: on a rid3 page rid1 gets '-rid3-'
        /// for the category, rid2 '-rid2-' for its parent, rid3 '-rid1-' for the grandparent and
        /// rid4 stays empty. With no rid key the four follow their own numbers.
        /// </summary>
        private void SetLevelId(out string rid1, out string rid2, out string rid3, out string rid4)
        {
            if (Request.QueryString["rid1"] != null)
            {
                rid1 = "-rid1-";
                rid2 = string.Empty;
                rid3 = string.Empty;
                rid4 = string.Empty;
            }
            else if (Request.QueryString["rid2"] != null)
            {
                rid1 = "-rid2-";
                rid2 = "-rid1-";
                rid3 = string.Empty;
                rid4 = string.Empty;
            }
            else if (Request.QueryString["rid3"] != null)
            {
                rid1 = "-rid3-";
                rid2 = "-rid2-";
                rid3 = "-rid1-";
                rid4 = string.Empty;
            }
            else if (Request.QueryString["rid4"] != null)
            {
                rid1 = "-rid4-";
                rid2 = "-rid3-";
                rid3 = "-rid2-";
                rid4 = "-rid1-";
            }
            else
            {
                rid1 = "-rid1-";
                rid2 = "-rid2-";
                rid3 = "-rid3-";
                rid4 = "-rid4-";
            }
        }
        private string recIdstring()
        {
            // Keys are checked rid1 first, so if several are present the lowest-numbered one wins;
            // with none the result is '0'.
            if (Request.QueryString["rid1"] != null) return Request.QueryString["rid1"].ToString();
            else if (Request.QueryString["rid2"] != null) return Request.QueryString["rid2"].ToString();
            else if (Request.QueryString["rid3"] != null) return Request.QueryString["rid3"].ToString();
            else if (Request.QueryString["rid4"] != null) return Request.QueryString["rid4"].ToString();
            return "0";
        }
        private int SubCategoryID()
        {
            int topcatid = 0;
            // A missing or non-numeric id leaves 0, which GetPage then receives as the category
            // id.
            int.TryParse(recIdstring(), out topcatid);
            return topcatid;
        }
        public string ToSeoFriendly(string title, int maxLength)
        {
            if (title.Length > 0)
            {
                // Runs of \w (letters, digits, underscore) become the words; spaces and
                // punctuation only separate them. 'Men's T-Shirts & Tops' gives men, s, t, shirts,
                // tops and so 'men-s-t-shirts-tops'.
                Match m = Regex.Match(title.ToLower(), "[\\w]+");
                StringBuilder str = new StringBuilder("");
                bool maxLengthExceeded = false;
                while (m.Success && !maxLengthExceeded)
                {
                    // The check ignores the hyphen about to be added, but once the trailing hyphen
                    // is removed the result stays within maxLength; the first word that does not
                    // fit ends the loop and drops every later word.
                    if ((str.Length + m.Value.Length <= maxLength))
                    {
                        str.Append(m.Value + "-");
                    }
                    else
                    {
                        maxLengthExceeded = true;
                        // A first word longer than maxLength is cut to maxLength rather than
                        // giving an empty result.
                        if (str.Length == 0)
                            str.Append(m.Value.Substring(0, maxLength));
                    }
                    m = m.NextMatch();
                }
                if (str.Length > 0 && str[str.Length - 1] == '-')
                    str.Remove(str.Length - 1, 1);
                return str.ToString();
            }
            else return string.Empty;
        }
        public string GetMinOrderDetails(string minOrder, string minOrderUnitTypeId)
        {
            // An empty minimum order gives 'Nil'; otherwise the quantity is followed by the unit
            // name, with a non-numeric unit id looked up as 0.
            if (minOrder != string.Empty)
            {
                blCommon = new BLCommon();
                int _minOrderUnitTypeId = 0;
                Int32.TryParse(minOrderUnitTypeId.ToString(), out _minOrderUnitTypeId);
                return minOrder + " " + blCommon.FindMinOrderUnitType(_minOrderUnitTypeId);
            }
            else return "Nil";
        }
        public string GetFOBPriceDetails(string fobPriceCurrencyId, string fobPriceStart, string fobPriceEnd, string fobPriceUnitTypeId)
        {
            // An empty start price gives 'Nil' whatever the other arguments are.
            if (fobPriceStart != string.Empty)
            {
                blCommon = new BLCommon();
                int _fobPriceCurrencyId = 0;
                int _fobPriceUnitTypeId = 0;
                // Non-numeric currency or unit ids become 0 before lookup.
                Int32.TryParse(fobPriceCurrencyId.ToString(), out _fobPriceCurrencyId);
                Int32.TryParse(fobPriceUnitTypeId.ToString(), out _fobPriceUnitTypeId);
                // Convert.ToDecimal parses with the current culture and throws FormatException on
                // non-numeric text. Decimal.Round uses banker's rounding, so 2.345 becomes 2.34
                // and 2.355 becomes 2.36.
                decimal d1 = System.Convert.ToDecimal(fobPriceStart);
                string _fobPriceStart = Decimal.Round(d1, 2).ToString();

                d1 = System.Convert.ToDecimal(fobPriceEnd);
                string _fobPriceEnd = Decimal.Round(d1, 2).ToString();

                // The result reads currency, start, ' - ', end, then unit, joined by spaces.
                return blCommon.FindFOBCurrency(_fobPriceCurrencyId) +" " + _fobPriceStart + " - " + _fobPriceEnd + " " + blCommon.FindFOBPriceUnitType(_fobPriceUnitTypeId);
            }
            else return "Nil";
        }
        #endregion
    }
}
