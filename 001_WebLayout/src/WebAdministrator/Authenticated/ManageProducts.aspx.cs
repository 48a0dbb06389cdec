/*
 * Lists the logged-in admin user's products one page at a time. BindProducts reads the user from
 * session and asks SelectProduct for page pageIndex of pageSize rows, getting the total through
 * rowCount by ref. It then fills the repeater, the "Showing x to y" label and the pager. pageIndex
 * and pageSize start at 1 and 10 on every request. Page_Changed and the delete handler set them
 * before calling BindProducts again.
 */
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebAdministrator.Authenticated
{
    public class ManageProducts : BaseAdminPage
    {
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.UpdatePanel upPartialPost;
        protected System.Web.UI.HtmlControls.HtmlGenericControl selected_ProductId;
        protected System.Web.UI.WebControls.Label lblShowingRecords;
        protected System.Web.UI.WebControls.DropDownList ddlPaging;
        protected System.Web.UI.WebControls.Repeater rptProducts;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divNoList;
        protected System.Web.UI.WebControls.Repeater rptPager;

        #region Global Varaibles

        BLAdminProduct bladminProduct = null;
        PLAdminUser pladminUser = null;
        public int pageSize = 10;
        public int rowCount = 0;
        public int pageIndex = 1;

        #endregion

        #region Life Cycle Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";
                BindProducts();
            }
        }

        #endregion

        #region User Forms
        //Bind method
        private void BindProducts()
        {
            bladminProduct = new BLAdminProduct();
            LoggedAccount();
            // Without a session entry, LoggedAccount supplies a new PLAdminUser, and the query
            // runs only when Selected_UserId is above zero.
            if (pladminUser.Selected_UserId > 0)
            {
                DataSet ds = bladminProduct.SelectProduct(pageIndex, pageSize, ref rowCount, pladminUser.Selected_UserId);
                if (ds.Tables.Count > 0)
                {
                    rptProducts.DataSource = ds.Tables[0].DefaultView;
                    rptProducts.DataBind();
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The paging label and pager are rebuilt only when the page has rows;
                        // otherwise the "No Products." box is shown instead.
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
                pladminUser = (PLAdminUser)Session["AdminLoginDetails"];
                
            }
            else
            {
                pladminUser = new PLAdminUser();
            }
        }

        private void PouplatePagingStatus(int rowCount)
        {
            // Page count is rowCount divided by the dropdown's page size, rounded up: 23 rows at
            // 10 per page give 2.3, so 3 pages.
            var pgCount = (double)((decimal)rowCount / decimal.Parse(ddlPaging.SelectedValue));
            int pagecount = (int)Math.Ceiling(pgCount);

            if (rowCount == 0)
            {
                //No Records Found status
            }
            else
            {
                //Correct display of Page No 
                if (rowCount <= int.Parse(ddlPaging.SelectedValue))
                {
                    lblShowingRecords.Text = "Showing 1 to " + rowCount + " of " + rowCount;//Only one page displays
                }
                else if (pageIndex == 1)
                {
                    lblShowingRecords.Text = "Showing 1 to " + ddlPaging.SelectedValue + " of " + rowCount;
                }
                else if (pageIndex != 1 && pageIndex < pagecount)
                {
                    lblShowingRecords.Text = "Showing " + (((pageIndex - 1) * int.Parse(ddlPaging.SelectedValue)) + 1) + " to " + (pageIndex * int.Parse(ddlPaging.SelectedValue)) + " of " + rowCount;
                }
                else if (pageIndex == pagecount)
                {
                    lblShowingRecords.Text = "Showing " + (((pageIndex - 1) * int.Parse(ddlPaging.SelectedValue)) + 1) + " to " + rowCount + " of " + rowCount;
                }
            }
            PopulatePager(pageIndex, pageSize, rowCount);
        }

        private void PopulatePager(int pageIndex, int pageSize, int rowCount)
        {
            var pgCount = (double)((decimal)rowCount / decimal.Parse(ddlPaging.SelectedValue));
            int pagecount = (int)Math.Ceiling(pgCount);
            var pages = new List<ListItem>();
            if (pagecount > 0)
            {
                for (int n = 1; n <= pagecount; n++)
                {
                    pages.Add(new ListItem(n.ToString(), n.ToString(), n != pageIndex));// The current page is disabled, so user can't click it again.
                }

            }
            rptPager.DataSource = pages;

            // At most 10 page links are shown. Past page 5 the window starts five before the
            // current page but never runs past the last page: with 20 pages, page 8 shows 4 to 13
            // and page 18 shows 11 to 20.
            if (pagecount > 10 && pageIndex > 5)
            {
                rptPager.DataSource = pages.Skip(Math.Min(pageIndex - 5, pagecount - 10)).Take(10).ToList();//skip to 5 previous of pageIndex
            }
            else
            {
                rptPager.DataSource = pages.Take(10).ToList();
            }
            rptPager.DataBind();

        }
        #endregion

        #region User Control Events

        protected void rptProducts_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Only data rows handle commands; header, footer and separator items are ignored.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                if (e.CommandName == "DeleteProduct")
                {
                    bladminProduct = new BLAdminProduct();
                    int pid = 0;
                    // CommandArgument carries the product id. Text that does not parse leaves pid
                    // at 0, which is still passed to DeleteProduct.
                    int.TryParse(e.CommandArgument.ToString(), out  pid);
                    bladminProduct.DeleteProduct(pid);
                    // pageIndex is not set here, so after a delete the list is rebound from page 1
                    // with the dropdown's page size.
                    int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);
                    BindProducts();
                }
            }
        }

        #endregion

        protected void Page_Changed(object sender, EventArgs e)
        {
            // sender must be a LinkButton whose CommandArgument holds the target page number. The
            // page size is read again from the dropdown before rebinding.
            pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);
            BindProducts();
        }
    }
}
