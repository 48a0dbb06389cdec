/*
 * Lists admin users one page at a time in a repeater, with a numbered pager and a "Showing x to y
 * of z" label, and lets an operator delete a user or pick one to work on. Every rebind goes
 * through BindUsers, which fetches the current page and the total count, then PouplatePagingStatus
 * sets the label and calls PopulatePager. The pageIndex and pageSize fields start fresh on each
 * request, so the pager and page-size handlers set them before rebinding. Picking a user copies
 * that user's details into the AdminLoginDetails session object and redirects.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Linq;

using B2BPropLayer.Classes;
using B2BBizLayer.Classes;
using System.Data;

namespace WebAdministrator.Authenticated.Accounts
{
    public partial class ManageUsers : BaseAdminPage
    {
        BLAdminUser bladminUser = null;
        PLAdminUser pladminUser = null;
        /// <summary>
        /// Default page size; BindUsers overwrites it from ddlPaging, and TryParse leaves 0 if the
        /// selected value isn't numeric.
        /// </summary>
        public int pageSize = 10;
        /// <summary>
        /// Total row count across all pages, filled by SelectUser through its ref parameter.
        /// </summary>
        public int rowCount = 0;
        /// <summary>
        /// One-based page number; a new page instance starts at 1, so only Page_Changed moves it
        /// for the current request.
        /// </summary>
        public int pageIndex = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request binds here; on postbacks the event handlers rebind when they
            // need to.
            if (!IsPostBack)
            {
                base.BaseMetaKeywords = "WEST";
                base.BaseMetaDescription = "HELLO TEST";

                divNoList.Style.Add("display", "none");
                BindUsers();
            }
        }

        private void BindUsers()
        {
            bladminUser = new BLAdminUser();
            PLAdminUser pladminUser = new PLAdminUser();
            // The page size is read from the drop-down on every bind, so it overrides the field's
            // default.
            int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);

            // SelectUser returns only the rows of pageIndex and reports the full count through
            // rowCount; the label and pager are built from that count, not from the rows returned.
            DataSet ds = bladminUser.SelectUser(pageIndex, pageSize, ref rowCount);
            if (ds.Tables.Count > 0)
            {
                rptUsers.DataSource = ds.Tables[0].DefaultView;
                rptUsers.DataBind();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    divNoList.Style.Add("display", "none");

                    // show pages
                    PouplatePagingStatus(rowCount);
                }
                else
                {
                    // With no rows the paging label and pager are not rebuilt; only the message
                    // div is shown.
                    divNoList.Style.Add("display", "block");
                    divNoList.InnerHtml = "No Users";
                }
            }
            else
            {
                divNoList.Style.Add("display", "block");
                divNoList.InnerHtml = "No Users";
            }
        }

        private void PouplatePagingStatus(int rowCount)
        {
            // Dividing by a decimal keeps the fraction so Ceiling rounds up: 23 rows at 10 per
            // page gives 2.3, then 3 pages.
            double dbl_TotalPage = (double)(rowCount / decimal.Parse(ddlPaging.SelectedValue));
            int total_TotalPage = (int)Math.Ceiling(dbl_TotalPage);
            if (rowCount == 0)
            {
            }
            else if (rowCount <= int.Parse(ddlPaging.SelectedValue))
            {
                // Everything fits on one page, e.g. 7 rows at 10 per page shows "Showing 1 to 7 of
                // 7".
                lblShowingRecords.Text = "Showing 1 to " + rowCount + " of " + rowCount;
            }
            else if (pageIndex == 1)
            {
                lblShowingRecords.Text = "Showing 1 to " + int.Parse(ddlPaging.SelectedValue) + " of " + rowCount;
            }
            else if (pageIndex != 1 && pageIndex < total_TotalPage)
            {
                // A middle page shows a full slice: page 2 of 23 rows at 10 per page gives
                // "Showing 11 to 20 of 23".
                lblShowingRecords.Text = "Showing " + ((pageIndex - 1) * int.Parse(ddlPaging.SelectedValue) + 1) + " to " +
                    ((pageIndex) * int.Parse(ddlPaging.SelectedValue)) + " of " +
                    rowCount;
            }
            else if (pageIndex == total_TotalPage)
            {
                // The last page ends at rowCount: page 3 of 23 rows gives "Showing 21 to 23 of
                // 23".
                lblShowingRecords.Text = "Showing " + ((pageIndex - 1) * int.Parse(ddlPaging.SelectedValue) + 1) + " to " + rowCount + " of " + rowCount;
            }

            PopulatePager(pageIndex, pageSize, rowCount);
        }

        /// <summary>
        /// Builds one item per page, then shows a window of at most ten. Past page 5 the window
        /// starts at pageIndex minus 4, clamped to the last ten pages and to the first page: with
        /// 20 pages, page 8 skips 3 and shows 4 to 13, page 18 skips 10 and shows 11 to 20; with 7
        /// pages, page 6 gives a negative skip that Max turns into 0, showing 1 to 7.
        /// </summary>
        private void PopulatePager(int pageIndex, int pageSize, int rowCount)
        {
            double dbl_TotalPage = (double)(rowCount / decimal.Parse(ddlPaging.SelectedValue));
            int total_TotalPage = (int)Math.Ceiling(dbl_TotalPage);

            List<ListItem> pages = new List<ListItem>();
            if (total_TotalPage > 0)
            {
                for (int i = 1; i <= total_TotalPage; i++)
                {
                    // The third argument is Enabled, so the current page's link is disabled.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != pageIndex));
                }
            }

            rptPager.DataSource = pages;
            if (pageIndex > 5)
                rptPager.DataSource = pages.Skip(Math.Max(0, Math.Min(pageIndex - 5, total_TotalPage - 10))).Take(10).ToList();
            else
                rptPager.DataSource = pages.Take(10).ToList();
            rptPager.DataBind();
        }

        /// <summary>
        /// Handles buttons inside user rows; header and footer commands are ignored.
        /// CommandArgument carries the user Id, and a non-numeric value becomes 0 through TryParse.
        /// </summary>
        protected void rptUsers_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem ||
                e.Item.ItemType == ListItemType.Item)
            {
                if (e.CommandName == "DeleteUser")
                {
                    bladminUser = new BLAdminUser();
                    int Id = 0;
                    int.TryParse(e.CommandArgument.ToString(), out Id);
                    // The list is rebound only when the delete reports affected rows, so a failed
                    // delete leaves the current view unchanged.
                    if (bladminUser.DeleteUser(Id) > 0)
                    {
                        BindUsers();
                    }
                }
                else if (e.CommandName == "GoUser")
                {
                    bladminUser = new BLAdminUser();
                    int Id = 0;
                    int.TryParse(e.CommandArgument.ToString(), out Id);

                    DataSet dsUser = bladminUser.SelectUser(Id);
                    if (dsUser.Tables[0].Rows.Count > 0)
                    {
                        pladminUser = new PLAdminUser();
                        // The selection is stored on the existing login object; if the session
                        // holds none, nothing is stored and no redirect happens.
                        if (Session["AdminLoginDetails"] != null)
                        {
                            pladminUser = (PLAdminUser)Session["AdminLoginDetails"];
                            pladminUser.Selected_UserId = Id;
                            pladminUser.Selected_First_Name = dsUser.Tables[0].Rows[0]["First_Name"].ToString();
                            pladminUser.Selected_Last_Name = dsUser.Tables[0].Rows[0]["Last_Name"].ToString();
                            pladminUser.Selected_RandomId = dsUser.Tables[0].Rows[0]["RandomId"].ToString();

                            // SetSession saves the object back into the session and redirects.
                            SetSession(pladminUser);
                            Response.Redirect("/WebAdministrator/Authenticated/Accounts/ProductList.aspx");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 for null or non-numeric text instead of throwing.
        /// </summary>
        int ConvertToInteger(string _strValue)
        {
            int retVal = 0;
            int.TryParse(_strValue, out retVal);
            return retVal;
        }

        /// <summary>
        /// Only "true" or "false", in any case, parse; anything else yields false.
        /// </summary>
        bool ConvertToBoolean(string _strValue)
        {
            bool retVal = false;
            bool.TryParse(_strValue, out retVal);
            return retVal;
        }

        private void SetSession(PLAdminUser pladminUser)
        {
            Session["AdminLoginDetails"] = pladminUser;
            string returnUrl = Request.QueryString["ReturnUrl"];
            // ReturnUrl from the query string is used only when IsLocalUrl accepts it; otherwise
            // the product list is the target.
            if (returnUrl == null || !IsLocalUrl(returnUrl)) returnUrl = "/WebAdministrator/Authenticated/Accounts/ProductList.aspx";
            Response.Redirect(returnUrl);
        }

        private static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;
            if (url[0] == '/')
                return url.Length == 1 || (url[1] != '/' && url[1] != '\\');
            if (url.Length > 1 && url[0] == '~' && url[1] == '/')
                return url.Length == 2 || (url[2] != '/' && url[2] != '\\');
            return false;
        }

        protected void Page_Changed(Object sender, EventArgs e)
        {
            // The pager LinkButton's CommandArgument is the page number bound from its ListItem;
            // int.Parse throws if it isn't numeric.
            pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);
            this.BindUsers();
        }

        protected void ddlPaging_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Going back to page 1 keeps the current page within the new, possibly smaller, page
            // count.
            pageIndex = 1;
            int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);
            BindUsers();
        }
    }
}
