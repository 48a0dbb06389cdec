/*
 * Admin page that lists products one page at a time and deletes them on request. BindProducts
 * fetches one page plus the total count. It then shows either the "Showing x to y of z" label with
 * the pager, or, for an empty page, a "No Products." message. Pager links and deletes rebind
 * through BindProducts after setting pageIndex and pageSize from the click and from ddlPaging.
 * Paging state lives in plain fields, so each request starts at page 1 with size 10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebAdministrator.Authenticated
{
    public partial class ManageProducts : BaseAdminPage
    {
        B2BBizLayer.Classes.BLAdminProduct bladminProduct = null;
        B2BPropLayer.Classes.PLAdminUser pladminUser = null;
        public int pageSize = 10;
        public int rowCount = 0;
        public int pageIndex = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // These are read by BaseAdminPage.OnLoad after Load has run, which turns them into
                // meta tags.
                base.BaseMetaKeywords = "WEST";
                base.BaseMetaDescription = "HELLO TEST";
                BindProducts();
            }
        }

        private void BindProducts()
        {
            bladminProduct = new B2BBizLayer.Classes.BLAdminProduct();
            // rowCount is filled by ref with the total product count; the DataSet holds only the
            // requested page.
            System.Data.DataSet ds = bladminProduct.SelectProduct(pageIndex, pageSize, ref rowCount);

            if (ds.Tables.Count > 0)
            {
                rptProducts.DataSource = ds.Tables[0].DefaultView;
                rptProducts.DataBind();

                // The label and pager are updated only when the page has rows. An empty page shows
                // the message instead and leaves the label and pager as they were.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    PouplatePagingStatus(rowCount);
                    divNoList.Style.Add(HtmlTextWriterStyle.Display, "none");
                }
                else
                {
                    divNoList.Style.Add(HtmlTextWriterStyle.Display, "block");
                    divNoList.InnerHtml = "No Products.";
                }
            }


        }

        /// <summary>
        /// The label arithmetic uses ddlPaging's value. For example, 45 rows at size 20 give
        /// Ceiling(2.25) = 3 pages, so page 2 shows 21 to 40 and page 3 shows 41 to 45. Zero rows,
        /// or a pageIndex past the last page, leave the label unchanged.
        /// </summary>
        private void PouplatePagingStatus(int rowCount)
        {
            double noPages = (double)((decimal)rowCount / decimal.Parse(ddlPaging.SelectedValue));
            int totalPages = (int)(Math.Ceiling(noPages));

            if (rowCount != 0)
            {
                if (rowCount <= int.Parse(ddlPaging.SelectedValue))
                {
                    lblShowingRecords.Text = "Showing 1 to " + rowCount + " of " + rowCount;
                }
                else if (pageIndex == 1)
                {
                    lblShowingRecords.Text = "Showing 1 to " + ddlPaging.SelectedValue + " of " + rowCount;
                }
                else if (pageIndex != 1 && pageIndex < totalPages)
                {
                    lblShowingRecords.Text = "Showing " + ((((pageIndex - 1) * int.Parse(ddlPaging.SelectedValue)) + 1)) + " to " + ((pageIndex) * int.Parse(ddlPaging.SelectedValue)) + " of " + rowCount;

                }
                else if (pageIndex == totalPages)
                {
                    lblShowingRecords.Text = "Showing " + ((((pageIndex - 1) * int.Parse(ddlPaging.SelectedValue)) + 1)) + " to " + rowCount + " of " + rowCount;
                }

            }
            PopulatePager(pageIndex, pageSize, rowCount);


        }

        /// <summary>
        /// The current page is added disabled, so it renders without a link. At most 10 pages are
        /// listed; past page 5 the list moves with the current page and stops at the last page.
        /// For example, with 20 pages and current page 15, Skip(10) lists pages 11 to 20.
        /// </summary>
        private void PopulatePager(int pageIndex, int pageSize, int rowCount)
        {
            double noPages = (double)((decimal)rowCount / decimal.Parse(ddlPaging.SelectedValue));
            int totalPages = (int)(Math.Ceiling(noPages));

            List<ListItem> pages = new List<ListItem>();

            if (totalPages > 0)
            {
                for (int i = 1; i <= totalPages; i++)
                {
                    pages.Add(new ListItem(
                        i.ToString(),
                        i.ToString(),
                        i != pageIndex));

                }
            }

            rptPager.DataSource = pages;
            if (totalPages > 10 && pageIndex > 5)
            {
                rptPager.DataSource = pages.Skip(Math.Min(pageIndex - 5, totalPages - 10)).Take(10).ToList();
            }
            else
            {
                rptPager.DataSource = pages.Take(10).ToList();
            }
            rptPager.DataBind();
        }

        protected void rptProducts_ItemCommand(Object source, RepeaterCommandEventArgs e)
        {
            // Only data rows raise the delete command.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                if (e.CommandName == "DeleteProduct")
                {
                    bladminProduct = new B2BBizLayer.Classes.BLAdminProduct();

                    int pID = 0;

                    // A non-numeric argument leaves pID at 0, which is still passed to
                    // DeleteProduct.
                    int.TryParse(e.CommandArgument.ToString(), out pID);

                    bladminProduct.DeleteProduct(pID);

                    // Rebinds page 1 with the page size selected in ddlPaging.
                    int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);
                    this.BindProducts();
                }

            }
        }

        protected void Page_Changed(Object sender, EventArgs e)
        {
            // The pager link's CommandArgument holds the page number; if ddlPaging's value does
            // not parse, TryParse sets pageSize to 0.
            pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);
            this.BindProducts();
        }

    }
}
