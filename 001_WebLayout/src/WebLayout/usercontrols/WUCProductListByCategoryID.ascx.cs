/*
 * Renders one page of products for a category chosen by the first of the rid1–rid4 query-string
 * keys present. It also fills a numbered pager and writes a breadcrumb, page title and meta tags
 * into the master page. Page_Load loads page 1 on the first request, and the pager and page-size
 * events reload through GetCustomersPageWise. That method asks BLProduct for a four-table DataSet:
 * table 0 holds the product rows, table 2 the totals and table 3 the category names and counts.
 * GetMinOrderDetails, GetFOBPriceDetails and ToSeoFriendly are public helpers that format single
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using B2BBLFE.Classes;

namespace WebLayout.usercontrols
{
    public class WUCProductListByCategoryID : System.Web.UI.UserControl
    {
        #region Variables

        /// <summary>
        /// Each of these data fields is assigned a new instance on every call that uses it, so no
        /// state carries between requests.
        /// </summary>
        private B2BBLFE.Classes.BLProduct blProduct = null;
        private B2BBLFE.Classes.BLCommon blCommon = null;
        private DataSet ds = null;
        /// <summary>
        /// Rows per page, passed to the product query and used for the "Last" page count; nothing
        /// in this class reassigns it.
        /// </summary>
        private int pageSize = 10;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_productcount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Repeater listproducts;
        protected global::System.Web.UI.WebControls.Repeater rptPager;

        #endregion

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET loads data; on postbacks the event handlers below choose the page
            // to show.
            if (!IsPostBack)
                GetCustomersPageWise(1);
        }
        protected void PageSize_Changed(object sender, EventArgs e)
        {
            // Page size is fixed here, so a size change simply rebinds from page 1.
            GetCustomersPageWise(1);
        }
        protected void Page_Changed(object sender, EventArgs e)
        {
            // int.Parse throws if the clicked LinkButton's CommandArgument is not a whole number.
            int pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            GetCustomersPageWise(pageIndex);
        }
        #endregion

        #region Custom Methods
        /// <summary>
        /// Returns the quantity followed by the unit name from BLCommon, or "Nil" when the quantity
        /// text is empty.
        /// </summary>
        public string GetMinOrderDetails(string minOrder, string minOrderUnitTypeId)
        {
            if (minOrder != string.Empty)
            {
            
                blCommon = new BLCommon();
                int iMinOrderUnitTypeId = 0;
                // A unit id that does not parse leaves 0, which is still passed to the lookup.
                Int32.TryParse(minOrderUnitTypeId.ToString(), out iMinOrderUnitTypeId);
                return (minOrder + " " + blCommon.FindMinOrderUnitType(iMinOrderUnitTypeId));

            }
            return "Nil";

        }
        /// <summary>
        /// Formats a price range as "currency start - end unit", or "Nil" when the start is empty;
        /// for example start "10.456" and end "20" give "… 10.46 - 20 …".
        /// </summary>
        public string GetFOBPriceDetails(string fobpricecurrencyid, string fobpricestart, string fobpriceend, string fobpriceunittypeid)
        {
            if (fobpricestart != string.Empty)
            {
               
                blCommon = new BLCommon();
                int iFOBPriceCurrencyId = 0;
                int iFOBPriceUnitTypeId = 0;
                Int32.TryParse(fobpricecurrencyid.ToString(), out iFOBPriceCurrencyId);
                Int32.TryParse(fobpriceunittypeid.ToString(), out iFOBPriceUnitTypeId);

                // Both the start and end texts must parse as decimals in the current culture, or
                // Convert.ToDecimal throws. Rounding keeps at most two decimals but adds no
                // trailing zeros.
                decimal newfobpricestart = Convert.ToDecimal(fobpricestart);
                string temp1 = decimal.Round(newfobpricestart, 2).ToString();

                newfobpricestart = Convert.ToDecimal(fobpriceend);
                string temp2 = decimal.Round(newfobpricestart, 2).ToString();
                return (blCommon.FindFOBCurrency(iFOBPriceCurrencyId) + " " + temp1 + " - " + temp2 + " " + blCommon.FindFOBPriceUnitType(iFOBPriceUnitTypeId));
            }
            return "Nil";

        }
        /// <summary>
        /// Loads and binds one page of products; does nothing when no rid key yields a positive id
        /// or the result does not have exactly four tables.
        /// </summary>
        private void GetCustomersPageWise(int pageIndex)
        {


            int recId = 0;
            // A missing or non-numeric rid value leaves recId at 0, so the block below is skipped.
            bool IsParse = Int32.TryParse(recIdstring(), out recId);

            if (recId > 0)
            {

                blProduct = new BLProduct();
                ds = blProduct.GetProductListByCategoryID(recId, pageIndex, pageSize);


                if (ds != null)
                {

                    // Table 1 is never read here; tables 2 and 3 must each have at least one row,
                    // even when table 0 is empty.
                    if (ds.Tables.Count == 4)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            this.listproducts.DataSource = ds.Tables[0].DefaultView;
                            this.listproducts.DataBind();
                            divMessage.Style.Add("display", "none");
                        }
                        else
                        {
                            // The repeater is not rebound when there are no rows, so the pager and
                            // counts below still update.
                            divMessage.InnerHtml = "No such results found.";
                            divMessage.Style.Add("display", "block");
                        }
                        int recordCount = Convert.ToInt32(ds.Tables[2].Rows[0]["TotalRecords"].ToString());
                        int totalpages = Convert.ToInt32(ds.Tables[2].Rows[0]["totalpages"].ToString());
                        // Maximum number of numbered links in the pager window.
                        int TotalNoLink = 7;
                        // The breadcrumb total is the sum of the four per-level counts in table 3,
                        // while the span shows this query's TotalRecords.
                        int totalproductcounts = int.Parse(ds.Tables[3].Rows[0]["cat1count"].ToString()) + int.Parse(ds.Tables[3].Rows[0]["cat2count"].ToString()) + int.Parse(ds.Tables[3].Rows[0]["cat3count"].ToString()) + int.Parse(ds.Tables[3].Rows[0]["cat4count"].ToString());
                        PageNavigationLinkBuild(ds.Tables[3], totalproductcounts);
                        this.span_productcount.InnerHtml = "(" + recordCount + ")";
                        this.PopulatePager(recordCount, pageIndex, totalpages, TotalNoLink);

                    }
                }

            }


        }
        /// <summary>
        /// Builds the pager list: "First", a sliding window of at most TotalNoLink page numbers
        /// around currentPage, then "Last". Each item's Value is the page number, and it is enabled
        /// unless it points at the current page.
        /// </summary>
        private void PopulatePager(int recordCount, int currentPage, int totalpages, int TotalNoLink)
        {
            // For example, 95 records with a page size of 10 give 9.5, which rounds up to 10
            // pages.
            double dblPageCount = (double)((decimal)recordCount / decimal.Parse(pageSize.ToString()));

            int pageCount = (int)Math.Ceiling(dblPageCount);
            List<ListItem> pages = new List<ListItem>();

            int start, end;
            if (TotalNoLink >= totalpages)
            {
                start = 1;
                end = totalpages;
            }
            else
            {
                // With TotalNoLink 7 and 20 pages, page 10 gives end 10+3-0 = 13 and start 7, so
                // pages 7–13 are shown. Page 2 gives 2-3 ≤ 0, so end is 7 and start 1. Page 19
                // gives end 22, capped to 20, so start is 14.
                if (((currentPage - (TotalNoLink / 2)) > 0))
                    end = currentPage + (TotalNoLink / 2) - ((TotalNoLink - 1) % 2);
                else
                    end = TotalNoLink;

                if (end > totalpages)
                    end = totalpages;
                if (((end - TotalNoLink) + 1) > 0)
                    start = ((end - TotalNoLink) + 1);
                else
                    start = 1;
            }

            if (pageCount > 0)
            {

                pages.Add(new ListItem("First", "1", currentPage > 1));


                for (int i = start; i <= end; i++)
                {
                    if (i <= totalpages)
                    {
                        if (i == currentPage)
                            pages.Add(new ListItem(i.ToString(), i.ToString(), !(i == currentPage)));
                        else
                            pages.Add(new ListItem(i.ToString(), i.ToString(), !(i == currentPage)));
                    }


                }

                // "Last" points at the page count computed from recordCount and pageSize, not at
                // totalpages.
                pages.Add(new ListItem("Last", pageCount.ToString(), currentPage < pageCount));
            }

            // A single page binds no pager; the repeater keeps whatever it was last bound to.
            if (totalpages > 1)
            {
                rptPager.DataSource = pages;
                rptPager.DataBind();
            }
        }
        /// <summary>
        /// Reads row 0 of the category table and uses node_name as the current category and up1–up3
        /// as its ancestors. From these it writes the breadcrumb into the master page's
        /// span_navigation and the title and meta tags into ltctrlMetaTags.
        /// </summary>
        private void PageNavigationLinkBuild(DataTable dataTable, int totalproductcounts)
        {
            string siteMerchantName = "SampleMart.example";
            string cat1 = string.Empty;
            string cat2 = string.Empty;
            string cat3 = string.Empty;
            string cat4 = string.Empty;
            string pageTitle = string.Empty;
            string pageDescription = string.Empty;
            string pageKeyword = string.Empty;

            // Commas in the category name become spaces so they do not split the comma-separated
            // keyword list.
            string keyword = dataTable.Rows[0]["node_name"].ToString().Trim().Replace(",", " ");

            pageTitle = keyword + ", " + keyword + " Products, " + keyword + " Manufactures, " + keyword + " Suppliers and Exporters Directory";
            pageKeyword = keyword + ", " + keyword + " Products, " + keyword + " Manufactures, " + keyword + " Suppliers, " + keyword + " Exporters";
            pageDescription = keyword + ", Find Quality " + keyword + " Products, " + keyword + " Manufactures, " + keyword + " Suppliers and Exporters at " + siteMerchantName + " , Sourcing Other Apparel, Automobiles &amp; Motorcycles, Business Services Products from Manufactures and Suppliers All Over The World at " + siteMerchantName + ".";

            // The rid key level decides how many ancestors appear. Each ancestor link uses a rid
            // level one lower than the node below it; on a rid3 page, for example, the parent
            // links with -rid2- and the grandparent with -rid1-.
            if (Request.QueryString["rid1"] != null) { cat1 = (dataTable.Rows[0]["node_name"].ToString() == string.Empty ? "" : " > " + dataTable.Rows[0]["node_name"].ToString()); }
            else if (Request.QueryString["rid2"] != null)
            {
                cat1 = (dataTable.Rows[0]["node_name"].ToString() == string.Empty ? "" : " > " + dataTable.Rows[0]["node_name"].ToString());
                cat2 = (dataTable.Rows[0]["up1_name"].ToString() == string.Empty ? "" : " > <a href='" + ToSeoFriendly(dataTable.Rows[0]["up1_name"].ToString() + "-rid1-" + dataTable.Rows[0]["up1_recID"].ToString(), 1000) + "'>" + dataTable.Rows[0]["up1_name"].ToString() + "</a>");
            }
            else if (Request.QueryString["rid3"] != null)
            {
                cat1 = (dataTable.Rows[0]["node_name"].ToString() == string.Empty ? "" : " > " + dataTable.Rows[0]["node_name"].ToString() + " ");
                cat2 = (dataTable.Rows[0]["up1_name"].ToString() == string.Empty ? "" : " > <a href='" + ToSeoFriendly(dataTable.Rows[0]["up1_name"].ToString() + "-rid2-" + dataTable.Rows[0]["up1_recID"].ToString(), 1000) + "'>" + dataTable.Rows[0]["up1_name"].ToString() + "</a>");
                cat3 = (dataTable.Rows[0]["up2_name"].ToString() == string.Empty ? "" : " > <a href='" + ToSeoFriendly(dataTable.Rows[0]["up2_name"].ToString() + "-rid1-" + dataTable.Rows[0]["up2_recID"].ToString(), 1000) + "'>" + dataTable.Rows[0]["up2_name"].ToString() + "</a>");
            }
            else if (Request.QueryString["rid4"] != null)
            {
                cat1 = (dataTable.Rows[0]["node_name"].ToString() == string.Empty ? "" : " > " + dataTable.Rows[0]["node_name"].ToString() + " ");
                cat2 = (dataTable.Rows[0]["up1_name"].ToString() == string.Empty ? "" : " > <a href='" + ToSeoFriendly(dataTable.Rows[0]["up1_name"].ToString() + "-rid3-" + dataTable.Rows[0]["up1_recID"].ToString(), 1000) + "'>" + dataTable.Rows[0]["up1_name"].ToString() + "</a>");
                cat3 = (dataTable.Rows[0]["up2_name"].ToString() == string.Empty ? "" : " > <a href='" + ToSeoFriendly(dataTable.Rows[0]["up2_name"].ToString() + "-rid2-" + dataTable.Rows[0]["up2_recID"].ToString(), 1000) + "'>" + dataTable.Rows[0]["up2_name"].ToString() + "</a>");
                cat4 = (dataTable.Rows[0]["up3_name"].ToString() == string.Empty ? "" : " > <a href='" + ToSeoFriendly(dataTable.Rows[0]["up3_name"].ToString() + "-rid1-" + dataTable.Rows[0]["up3_recID"].ToString(), 1000) + "'>" + dataTable.Rows[0]["up3_name"].ToString() + "</a>");
            }

            // Joined root-first: cat4 is the furthest ancestor and cat1 the current category. Each
            // non-empty part gets an extra separator span in front of the " > " it already
            // carries.
            string pageNavigationLink = cat4 + (cat3.Length > 0 ? " <span>&gt;</span> " : "") + cat3 + (cat2.Length > 0 ? " <span>&gt;</span> " : "") + cat2 + (cat1.Length > 0 ? " <span>&gt;</span> " : "") + cat1 + "";

            // Page.Master must be non-null here; a missing control is only skipped.
            HtmlGenericControl span_navigation = (HtmlGenericControl)(this.Page.Master.FindControl("span_navigation"));
            if (span_navigation != null)
            {
                span_navigation.InnerHtml = "You're here : <a href='/'>Home</a> " + pageNavigationLink + "(<a>" + totalproductcounts  + " products</a>)";
            }

            Literal ltctrlMetaTags = (Literal)(Page.Master.FindControl("ltctrlMetaTags"));
            if (ltctrlMetaTags != null)
            {
                // The title is set only when the meta literal exists, and the tags are appended,
                // so repeated calls on one request add duplicate meta tags.
                Page.Master.Page.Title = pageTitle;
                ltctrlMetaTags.Text += "<meta name ='keywords' content='" + pageKeyword + "' />";
                ltctrlMetaTags.Text += "<meta name ='description' content='" + pageDescription + "' />";
            }
        }
        /// <summary>
        /// Maps the rid key level to the link suffixes for the node and each ancestor, highest
        /// level first; with no rid key all four suffixes are filled in ascending order.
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
        /// <summary>
        /// Lower-cases the text and joins its runs of word characters with hyphens, stopping before
        /// a run that would pass maxLength. For example, "Home &amp; Garden-rid1-12" becomes
        /// "home-garden-rid1-12".
        /// </summary>
        public string ToSeoFriendly(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder str = new StringBuilder("");
            bool limitReached = false;
            while (m.Success && !limitReached)
            {
                if (str.Length + m.Value.Length <= maxLength)
                    str.Append(m.Value + "-");
                else
                {
                    limitReached = true;
                    // If even the first word is too long, it is cut to maxLength so the result is
                    // not empty.
                    if (str.Length == 0)
                        str.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }

            // Each appended word carries a trailing hyphen, so the last one is dropped here.
            if (str.Length > 0 && str[str.Length - 1] == '-')
                str.Remove(str.Length - 1, 1);
            return str.ToString();
        }

        /// <summary>
        /// The rid keys are checked from rid1 to rid4, and the first one present wins; "0" means no
        /// category was requested.
        /// </summary>
        private string recIdstring()
        {

            if (Request.QueryString["rid1"] != null)
            {                
                return Request.QueryString["rid1"].ToString();

            }
            else if (Request.QueryString["rid2"] != null)
            {                
                    return Request.QueryString["rid2"].ToString();
                
            }
            else if (Request.QueryString["rid3"] != null)
            {
               
                    return Request.QueryString["rid3"].ToString();
                
            }
            else if (Request.QueryString["rid4"] != null)
            {
                
                 return Request.QueryString["rid4"].ToString();
                
            }
            else
            {
                
                return "0";
            }

          
        }
        #endregion






      
    }
}
