/*
 * Admin page that lists categories in a paged repeater, narrows the list through three cascading
 * drop-downs and deletes entries. On the first request it loads the top-level categories into the
 * first drop-down and binds page 1 of the full list. Paging state lives only in the pageIndex and
 * pageSize fields, which reset on every request. Handlers therefore copy the page number from the
 * clicked pager link and the size from ddlPaging before rebinding. Choosing a category switches
 * the repeater to that category's children without paging; choosing the placeholder falls back one
 * level.
 */
namespace WebAdministrator.Authenticated
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Data;

    using B2BBizLayer.Classes;
    using B2BPropLayer.Classes;

    public partial class ManageCategories : BaseAdminPage
    {
        /// <summary>
        /// Each method that queries categories replaces this with a new instance.
        /// </summary>
        BLAdminCategory bladminCategory = null;
       
        /// <summary>
        /// pageIndex is 1-based. rowCount is filled by GetCategoryList through its ref parameter
        /// and gives the total that paging works from.
        /// </summary>
        public int pageSize = 10;
        public int rowCount = 0;
        public int pageIndex = 1;
      
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // These are set inside the Load event because BaseAdminPage turns them into meta
                // tags right after that event finishes.
                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";

                BindDropDownCategories();

                BindCategories();
            }
        }

        /// <summary>
        /// Parent id 0 returns the top-level categories. AppendDataBoundItems keeps the "-select
        /// category-" placeholder (value "0") ahead of the bound rows. The lower two lists get only
        /// the placeholder until a parent is chosen.
        /// </summary>
        private void BindDropDownCategories()
        {
            bladminCategory = new BLAdminCategory();
            DataSet dsCategories = bladminCategory.SelectCategoryByParent(0);
            ddlCategory1.Items.Clear();
            ddlCategory1.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory1.AppendDataBoundItems = true;
            ddlCategory1.DataSource = dsCategories.Tables[0].DefaultView;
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
            bladminCategory = new BLAdminCategory();
            // Requests one page of the full list; the label and pager are refreshed only when the
            // DataSet contains a table.
            DataSet dsCategories = bladminCategory.GetCategoryList(pageIndex, pageSize, ref rowCount);
            if (dsCategories.Tables.Count > 0)
            {
                rptCategories.DataSource = dsCategories.Tables[0].DefaultView;
                rptCategories.DataBind();

                PopulatePagingStatus(rowCount);
            }
        }

        private void PopulatePagingStatus(int rowCount)
        {
            // The label math divides by ddlPaging's selected value, not by the pageSize field. For
            // example, 25 rows at 10 per page gives 2.5, which rounds up to 3 pages.
            double dblPageCount = (double)((decimal)rowCount / decimal.Parse(ddlPaging.SelectedValue));
            int pageCount = (int)Math.Ceiling(dblPageCount);

            // With no rows the label keeps its previous text, but the pager is still rebuilt, with
            // no page links.
            if (rowCount == 0)
            { }
            else if (rowCount <= int.Parse(ddlPaging.SelectedValue))
            {
                // Everything fits on one page: 7 rows at 10 per page show "Showing 1 to 7 of 7".
                lblShowingRecords.Text = "Showing 1 to " + rowCount + " of " + rowCount;
            }
            else if (pageIndex == 1)
            {
                lblShowingRecords.Text = "Showing 1 to " + ddlPaging.SelectedValue + " of " + rowCount;
            }
            else if (pageIndex != 1 && pageIndex < pageCount)
            {
                // Middle pages: 25 rows, 10 per page and pageIndex 2 give "Showing 11 to 20 of
                // 25".
                lblShowingRecords.Text = "Showing " + (((pageIndex - 1) * int.Parse(ddlPaging.SelectedValue)) + 1) + " to " + (pageIndex * int.Parse(ddlPaging.SelectedValue)) + " of " + rowCount;
            }
            else if (pageIndex == pageCount)
            {
                // The last page ends at rowCount: pageIndex 3 of 25 rows gives "Showing 21 to 25
                // of 25".
                lblShowingRecords.Text = "Showing " + (((pageIndex - 1) * int.Parse(ddlPaging.SelectedValue)) + 1) + " to " + rowCount + " of " + rowCount;
            }

            PopulatePager(pageIndex, pageSize, rowCount);
        }

        /// <summary>
        /// Creates one ListItem per page, disabling the item for the current page, then binds a
        /// window of at most ten of them to rptPager.
        /// </summary>
        private void PopulatePager(int pageIndex, int pageSize, int rowCount)
        {
            double dblPageCount = (double)((decimal)rowCount / decimal.Parse(ddlPaging.SelectedValue));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            
            List<ListItem> pages = new List<ListItem>();
            if (pageCount > 0)
            {
                for (int i = 1; i <= pageCount; i++)
                {
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != pageIndex));
                }
            }
            rptPager.DataSource = pages;
            if (pageIndex > 5)
            {
                // The window starts five pages before the current one but never runs past the end.
                // With 20 pages and pageIndex 8 it skips 3 and shows pages 4 to 13. With pageIndex
                // 18 it skips min(13, 10) = 10 and shows pages 11 to 20. With 7 pages and
                // pageIndex 6, max(0, -3) = 0, so pages 1 to 7 show.
                rptPager.DataSource = pages.Skip(Math.Max(0, Math.Min(pageIndex - 5, pageCount - 10))).Take(10).ToList();
            }
            else
            {
                rptPager.DataSource = pages.Take(10).ToList();
            }

            rptPager.DataBind();
        }

        protected void Page_Changed(object sender, EventArgs e)
        {
            // The clicked pager LinkButton's CommandArgument holds the target page number.
            // pageSize comes from ddlPaging, and a non-numeric value makes TryParse set it to 0.
            this.pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);
            this.BindCategories();
        }

        protected void rptCategories_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Header, footer and separator rows are ignored; only data rows can raise the delete
            // command.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                if (e.CommandName == "DeleteCategory")
                {
                    bladminCategory = new BLAdminCategory();
                    int lintCategoryId = 0;
                    int.TryParse(e.CommandArgument.ToString(), out lintCategoryId);
                    // The CommandArgument carries the category id; if it does not parse, 0 is
                    // passed.
                    bladminCategory.DeleteCategory(lintCategoryId);
                    int.TryParse(ddlPaging.SelectedItem.Value, out pageSize);
                    // After the delete the list is rebound at page 1, because pageIndex is not
                    // carried across postbacks.
                    BindCategories();
                }
            }
        }

        /// <summary>
        /// Reloads the second drop-down with the children of the chosen top-level category and
        /// shows those children in the repeater. The placeholder ("0") restores the paged full list
        /// instead. The third drop-down is always cleared because its parent has changed.
        /// </summary>
        protected void ddlCategory1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int lintCategoryId = int.Parse(ddlCategory1.SelectedItem.Value);
            ddlCategory2.Items.Clear();
            ddlCategory2.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory2.AppendDataBoundItems = true;

            if (lintCategoryId > 0)
            {
                DataSet dsCategories = BindChildCategories(lintCategoryId);

                ddlCategory2.DataSource = dsCategories.Tables[0].DefaultView;
                ddlCategory2.DataTextField = "CategoryName";
                ddlCategory2.DataValueField = "Category_Id";
                ddlCategory2.DataBind();

                // This bind bypasses paging, so the label and pager keep their previous contents.
                ReBindCategoryList(dsCategories.Tables[0]);
            }
            else
            {
                BindCategories();
            }

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));
        }

        private void ReBindCategoryList(DataTable dataTable)
        {
            rptCategories.DataSource = dataTable.DefaultView;
            rptCategories.DataBind();
        }

        /// <summary>
        /// Works like the first-level handler one level down. Choosing the placeholder replays the
        /// first-level handler, which rebuilds this list from ddlCategory1's selection and shows
        /// that category's children again.
        /// </summary>
        protected void ddlCategory2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int lintCategoryId = int.Parse(ddlCategory2.SelectedItem.Value);
            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory3.AppendDataBoundItems = true;
            if (lintCategoryId > 0)
            {
                DataSet dsCategories = BindChildCategories(lintCategoryId);

                ddlCategory3.DataSource = dsCategories.Tables[0].DefaultView;
                ddlCategory3.DataTextField = "CategoryName";
                ddlCategory3.DataValueField = "Category_Id";
                ddlCategory3.DataBind();

                ReBindCategoryList(dsCategories.Tables[0]);
            }
            else
            {
                ddlCategory1_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Returns the direct children of Parent_Id from SelectCategoryByParent; callers read
        /// Tables[0].
        /// </summary>
        private DataSet BindChildCategories(int Parent_Id)
        {
            bladminCategory = new BLAdminCategory();
            DataSet dsCategories = bladminCategory.SelectCategoryByParent(Parent_Id);
            return dsCategories;
        }

        /// <summary>
        /// The third level has no further drop-down, so a selection only changes the repeater; the
        /// placeholder hands control back to the second-level handler.
        /// </summary>
        protected void ddlCategory3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int lintCategoryId = int.Parse(ddlCategory3.SelectedItem.Value);
            if (lintCategoryId > 0)
            {
                DataSet dsCategories = BindChildCategories(lintCategoryId);
                ReBindCategoryList(dsCategories.Tables[0]);
            }
            else
            {
                ddlCategory2_SelectedIndexChanged(sender, e);
            }
        }
    }
}
