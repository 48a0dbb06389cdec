/*
 * Shows a paged list of the products that belong to the Selected_UserId of the admin stored in
 * session. BindProducts reads the session user, fetches one page through SelectProduct, which
 * returns the total row count through rowCount, and then draws the "Showing x to y" label and a
 * pager of at most ten page links. Page_Changed and the delete command copy the page size from
 * ddlPaging, and Page_Changed also sets the page number, before binding again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebAdministrator.Authenticated.Accounts
{
    public partial class ProductList : BaseAdminPage
    {
        private B2BBizLayer.Classes.BLAdminProduct bladminProduct = null;
        private B2BPropLayer.Classes.PLAdminUser pladminUser = null;
        /// <summary>
        /// Each request builds a new page object, so pageIndex is back to 1 and pageSize to 10
        /// unless a handler sets them before BindProducts.
        /// </summary>
        public int pageSize = 10;
        public int rowCount = 0;
        public int pageIndex = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";

                BindProducts();
            }
        }

        #region General functions

        private void BindProducts()
        {
            bladminProduct = new B2BBizLayer.Classes.BLAdminProduct();
            LoggedAccount();

            // Products are fetched only when the session user has a Selected_UserId above zero.
            if (pladminUser.Selected_UserId > 0)
            {
                System.Data.DataSet dsProduct = bladminProduct.SelectProduct(pageIndex, pageSize, ref rowCount, pladminUser.Selected_UserId);
                if (dsProduct.Tables.Count > 0)
                {
                    rptProducts.DataSource = dsProduct.Tables[0].DefaultView;
                    rptProducts.DataBind();
                    // The status label and the pager are drawn only when the page has rows.
                    if (dsProduct.Tables[0].Rows.Count > 0)
                    {
                        PouplatePagingStatus(rowCount);
                        divNoList.Style.Add("display", "none");
                    }
                    else
                    {
                        divNoList.Style.Add("display", "block");
                        divNoList.InnerHtml = "No Products.";
                    }
                }
            }
        }

        private void LoggedAccount()
        {
            if (Session["AdminLoginDetails"] != null)
            {
                pladminUser = (B2BPropLayer.Classes.PLAdminUser)Session["AdminLoginDetails"];
            }
            else
            {
                pladminUser = new B2BPropLayer.Classes.PLAdminUser();
            }
        }

        private void PouplatePagingStatus(int rowCount)
        {
            // The page count is the total rows divided by the dropdown's size, rounded up; for
            // example 23 rows at 10 per page gives 2.3, so 3 pages.
            double dcnt = (double)(rowCount / decimal.Parse(ddlPaging.SelectedValue));
            int pageCount = (int)Math.Ceiling(dcnt);
            if (rowCount == 0)
            {
                // no content to show
            }
            else if (rowCount <= int.Parse(ddlPaging.SelectedValue))
            {
                lblShowingRecords.Text = "Showing 1 to " + rowCount + " of " + rowCount;
            }
            else if (pageIndex == 1)
            {
                lblShowingRecords.Text = "Showing 1 to " + ddlPaging.SelectedValue + " of " + rowCount;
            }
            else if (pageIndex != 1 && pageIndex < pageCount)
            {
                lblShowingRecords.Text = "Showing " + ((pageIndex - 1) * int.Parse(ddlPaging.SelectedValue) + 1) + " to " + pageIndex * (int.Parse(ddlPaging.SelectedValue)) + " of " + rowCount;
            }
            else if (pageIndex == pageCount)
            {
                lblShowingRecords.Text = "Showing " + ((pageIndex - 1) * int.Parse(ddlPaging.SelectedValue) + 1) + " to " + rowCount + " of " + rowCount;
            }
            PopulatePager(pageIndex, pageSize, rowCount);
        }

        private void PopulatePager(int pageIndex, int pageSize, int rowCount)
        {
            double dblPageCount = (double)(rowCount / decimal.Parse(ddlPaging.SelectedValue));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            List<ListItem> pages = new List<ListItem>();

            if (pageCount > 0)
            {
                for (int i = 1; i <= pageCount; i++)
                {
                    // The third ListItem argument is Enabled, so the link for the current page is
                    // disabled.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != pageIndex));
                }
            }
            rptPager.DataSource = pages;

            // Shows a window of ten pages that starts about five before the current one and is
            // kept inside the range. With 25 pages, page 12 skips 7 and shows 8–17, page 24 shows
            // 16–25 and page 3 shows 1–10.
            if (pageCount > 10)
            {
                rptPager.DataSource = pages.Skip(Math.Max(0, Math.Min(pageIndex - 5, pageCount - 10))).Take(10).ToList();
            }
            else
            {
                rptPager.DataSource = pages.Take(10).ToList();
            }

            rptPager.DataBind();
        }

        #endregion

        protected void rptProducts_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Header and footer rows carry no product, so only item rows are handled.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                if (e.CommandName == "DeleteProduct")
                {
                    bladminProduct = new B2BBizLayer.Classes.BLAdminProduct();
                    int productId = 0;
                    int.TryParse(e.CommandArgument.ToString(), out productId);
                    int response = bladminProduct.DeleteProduct(productId);
                    // pageIndex is still 1 on this request, so after a delete the list returns to
                    // the first page at the chosen size.
                    int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);
                    BindProducts();
                }
            }
        }

        protected void Page_Changed(Object sender, EventArgs e)
        {
            // Set the index of the new display page. 
            pageIndex = int.Parse(((LinkButton)sender).CommandArgument);
            int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);

            // Rebind the products to the Repeater
            // control based on the new page index. 
            BindProducts();
        }
    }
}
