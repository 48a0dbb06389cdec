/*
 * Admin page that lists categories one page at a time and lets the user delete them or narrow the
 * list through three cascading dropdowns. On the first request it fills the first dropdown and
 * binds page 1. Pager clicks and deletes rebind through BindCategories, which fetches one page
 * plus the total count; PopulatePagingStatus then writes the "Showing x to y of z" label and
 * PopulatePager builds the page links. Choosing a category in a dropdown shows that category's
 * children instead, and choosing a placeholder falls back one level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebAdministrator.Authenticated
{
    public partial class ManageCategories : BaseAdminPage
    {
        /// <summary>
        /// A new instance is created before each business-layer call, so nothing carries over
        /// between calls or requests.
        /// </summary>
        B2BBizLayer.Classes.BLAdminCategory bladminCategory = null;
        /// <summary>
        /// pageSize, rowCount and pageIndex are plain fields, so each request starts at page 1 with
        /// size 10; handlers set pageIndex and pageSize from the clicked link and ddlPaging before
        /// they rebind.
        /// </summary>
        public int pageSize = 10;
        public int rowCount = 0;
        public int pageIndex = 1;

        protected void Page_Load(object sender, EventArgs e)
        {

            // On postbacks the lists are left as they are, so event handlers see the user's
            // selection and rebind only where they need to.
            if (!IsPostBack)
            {
                // These are set here because BaseAdminPage.OnLoad reads them after Load has run
                // and turns them into meta tags.
                base.BaseMetaKeywords = "WEST";
                base.BaseMetaDescription = "HELLO TEST";
                this.BindDropDownCategories();
                this.BindCategories();
            }
        }

        private void BindDropDownCategories()
        {
            bladminCategory = new B2BBizLayer.Classes.BLAdminCategory();

            // Parent id 0 fills the first level of the cascade.
            System.Data.DataSet ds = bladminCategory.SelectCategoryByParent(0);


            ddlCategory1.Items.Clear();
            // The selection handlers treat the placeholder value "0" as no choice.
            // AppendDataBoundItems keeps the placeholder in the list when DataBind adds the
            // categories.
            ddlCategory1.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory1.AppendDataBoundItems = true;

            ddlCategory1.DataSource = ds.Tables[0].DefaultView;
            ddlCategory1.DataTextField = "CategoryName";
            ddlCategory1.DataValueField = "Category_Id";
            ddlCategory1.DataBind();




            ddlCategory2.Items.Clear();
            ddlCategory2.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));
        }

        private void BindCategories()
        {
            bladminCategory = new B2BBizLayer.Classes.BLAdminCategory();

            // rowCount is passed by ref so the call can return the total number of categories,
            // which drives the label and the pager; the DataSet holds only the requested page.
            System.Data.DataSet ds = bladminCategory.GetCategoryList(pageIndex, pageSize, ref rowCount);

            // If no table comes back, the repeater keeps what it showed before, but the paging
            // status is still recomputed from rowCount.
            if (ds.Tables.Count > 0)
            {
                rptCategories.DataSource = ds.Tables[0].DefaultView;
                rptCategories.DataBind();

            }

            PopulatePagingStatus(rowCount);
        }

        /// <summary>
        /// Builds the label from the page size in ddlPaging. For 25 rows at size 10 there are 3
        /// pages: page 1 gives 1 to 10, page 2 gives 11 to 20 and page 3 gives 21 to 25. With 0
        /// rows, or a pageIndex past the last page, no branch matches and the label keeps its
        /// earlier text.
        /// </summary>
        private void PopulatePagingStatus(int rowCount)
        {
            // The decimal division keeps the fraction, so Math.Ceiling counts a partial last page:
            // 25 / 10 = 2.5 becomes 3.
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
        /// Each page is a ListItem whose third argument, enabled, is false only for the current
        /// page. At most 10 pages are shown. With more than 10 pages and a current page past 5, the
        /// window starts five before the current page but never later than the last ten; for 30
        /// pages at page 28, Skip(Math.Min(23, 20)) lists pages 21 to 30.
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

        protected void Page_Changed(Object sender, EventArgs e)
        {
            // The clicked pager link carries its page number in CommandArgument.
            pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            // If ddlPaging's value does not parse, TryParse sets pageSize to 0.
            int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);

            this.BindCategories();
        }

        protected void rptCategories_ItemCommand(Object source, RepeaterCommandEventArgs e)
        {
            // Only data rows are handled; header, footer and separator rows carry no command.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                if (e.CommandName == "DeleteCategory")
                {
                    bladminCategory = new B2BBizLayer.Classes.BLAdminCategory();

                    int CID = 0;

                    // A non-numeric argument leaves CID at 0, which is still passed to
                    // DeleteCategory.
                    int.TryParse(e.CommandArgument.ToString(), out CID);

                    bladminCategory.DeleteCategory(CID);
                    int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);

                    // pageIndex still holds its initial 1 on this postback, so after a delete the
                    // list returns to page 1.
                    this.BindCategories();
                }

            }
        }

        /// <summary>
        /// Fills the second level with the children of the chosen category and shows those children
        /// in the repeater in place of the paged list. Choosing the placeholder restores the paged
        /// list. The third level is reset in both cases because its parent has changed.
        /// </summary>
        protected void ddlCategory1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int ParentCatId = int.Parse(ddlCategory1.SelectedItem.Value);

            ddlCategory2.Items.Clear();
            ddlCategory2.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory2.AppendDataBoundItems = true;

            if (ParentCatId > 0)
            {
                System.Data.DataSet ds = BindChildCategories(ParentCatId);

                ddlCategory2.DataSource = ds.Tables[0].DefaultView;
                ddlCategory2.DataTextField = "CategoryName";
                ddlCategory2.DataValueField = "Category_Id";
                ddlCategory2.DataBind();

                // The repeater shows every child row at once; the paging label and pager are not
                // rebound here.
                this.ReBindCategoryList(ds.Tables[0]);

            }
            else
            {
                this.BindCategories();
            }

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));

        }
        private void ReBindCategoryList(System.Data.DataTable dataTable)
        {
            rptCategories.DataSource = dataTable.DefaultView;
            rptCategories.DataBind();
        }

        /// <summary>
        /// Works the same way one level down. Choosing the placeholder reruns the first-level
        /// handler, which shows the children of the first-level choice again, or the paged list if
        /// that level is also on its placeholder.
        /// </summary>
        protected void ddlCategory2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int ParentCatId = int.Parse(ddlCategory2.SelectedItem.Value);

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory3.AppendDataBoundItems = true;

            if (ParentCatId > 0)
            {
                System.Data.DataSet ds = BindChildCategories(ParentCatId);

                ddlCategory3.DataSource = ds.Tables[0].DefaultView;
                ddlCategory3.DataTextField = "CategoryName";
                ddlCategory3.DataValueField = "Category_Id";
                ddlCategory3.DataBind();


                this.ReBindCategoryList(ds.Tables[0]);

            }
            else
            {
                ddlCategory1_SelectedIndexChanged(sender, e);
            }
        }

        private System.Data.DataSet BindChildCategories(int Parent_Id)
        {
            bladminCategory = new B2BBizLayer.Classes.BLAdminCategory();

            System.Data.DataSet ds = bladminCategory.SelectCategoryByParent(Parent_Id);

            return ds;

        }

        /// <summary>
        /// There is no dropdown below this level, so the handler only refilters the repeater.
        /// Choosing the placeholder reruns the second-level handler, which also rebinds
        /// ddlCategory3 and so clears this selection.
        /// </summary>
        protected void ddlCategory3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int ParentCatId = int.Parse(ddlCategory3.SelectedItem.Value);

            if (ParentCatId > 0)
            {
                System.Data.DataSet ds = BindChildCategories(ParentCatId);


                this.ReBindCategoryList(ds.Tables[0]);

            }
            else
            {
                ddlCategory2_SelectedIndexChanged(sender, e);
            }
        }

    }
}
