/*
 * Lists a course's refund records five per page, with a numbered pager and first, previous, next
 * and last links. Each record can be edited or deleted through the sibling add-refund control.
 * LoadRefundDetails is the single way to fetch a page: it binds the rows, and PopulatePager then
 * works out the page window and stores the last page number in a hidden field. The current page
 * lives in another hidden field. Each navigation handler reads it, loads the new page and writes
 * it back, then one of three helpers sets which navigation links are enabled.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ZennoRio.classes;
using BLWelbefen.classes;

namespace TaldaNex.usercontrols
{
    public partial class WUCViewRefundDetails : System.Web.UI.UserControl
    {
        #region Private Variables

        private BLAdmin BLAdminObj;

        #endregion Private Variables

        #region Protected Event

        protected void Page_Load(object sender, EventArgs e)
        {
            // The first request shows page 1; later pages come from the pager handlers.
            if (!IsPostBack)
            {
                LoadRefundDetails(1);
            }
        }

        public void LoadRefundDetails(int PageIndex)
        {
            DataSet dsRefundDetails = null;
            // Without a CourseId query value nothing is fetched, the data set stays null and the
            // empty message is shown.
            if (Request.QueryString["CourseId"] != null)
            {
                BLAdminObj = new BLAdmin();
                int recordCount = 0;

                // Returns one page of PageSize rows for the course; the first row's RecordCount is
                // read below as the total across all pages, which the pager needs.
                dsRefundDetails = BLAdminObj.RefundHistory("coursewithpage", int.Parse(Request.QueryString["CourseId"].ToString()), PageIndex, PageSize);

                if (dsRefundDetails.Tables[0].Rows.Count > 0)
                {
                    hf_recordCount.Value = dsRefundDetails.Tables[0].Rows[0]["RecordCount"].ToString();
                    // A RecordCount that does not parse leaves recordCount at 0, which gives an
                    // empty pager.
                    int.TryParse(dsRefundDetails.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);
                    rptRefundDetails.DataSource = dsRefundDetails;
                    rptRefundDetails.DataBind();

                    PopulatePager(recordCount, PageIndex);
                    divPage.Visible = true;
                }
                else
                {
                    // Binding null clears rows left from an earlier page, for example after the
                    // last record has been deleted.
                    rptRefundDetails.DataSource = null;
                    rptRefundDetails.DataBind();
                    divPage.Visible = false;
                }
            }
            if (dsRefundDetails == null)
            {
                trEmptyMessage.Visible = true;
            }
            else if (dsRefundDetails.Tables.Count == 0)
            {
                trEmptyMessage.Visible = true;
            }
            else if (dsRefundDetails.Tables[0].Rows.Count == 0)
            {
                trEmptyMessage.Visible = true;
            }
            else
            {
                trEmptyMessage.Visible = false;
            }
        }

        protected void rptRefundDetails_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
        {
            // The add-refund control is looked up by id in the same parent; when it is not found,
            // neither command does anything.
            WUCAddRefundDetails usercontrol = (WUCAddRefundDetails)this.Parent.FindControl("wucRefundDetails");

            // Edit fills the add control's form from the record; any other command name deletes
            // the record.
            if (e.CommandName == "Edit")
            {
                if (usercontrol != null)
                {
                    BLAdminObj = new BLAdmin();

                    // The command argument is the payment history id; it is also written to the
                    // add control's hdnPaymentHistoryId field below.
                    DataTable dtRefundDetails = BLAdminObj.GetRefundDetailsForEdit(int.Parse(e.CommandArgument.ToString())).Tables[0];

                    ((Label)usercontrol.FindControl("lblsucessmessage")).Text = "";
                    // A user missing from the dropdown is added first, because setting
                    // SelectedValue to a value not in the list throws.
                    if (((DropDownList)usercontrol.FindControl("ddlUsers")).Items.FindByValue(dtRefundDetails.Rows[0]["User_Id"].ToString()) == null)
                        ((DropDownList)usercontrol.FindControl("ddlUsers")).Items.Add(new ListItem(dtRefundDetails.Rows[0]["Name"].ToString(), dtRefundDetails.Rows[0]["User_Id"].ToString()));
                    ((HiddenField)usercontrol.FindControl("hdnPaymentHistoryId")).Value = e.CommandArgument.ToString();
                    ((DropDownList)usercontrol.FindControl("ddlUsers")).SelectedValue = dtRefundDetails.Rows[0]["User_Id"].ToString();
                    ((TextBox)usercontrol.FindControl("txtPaidAmount")).Text = dtRefundDetails.Rows[0]["PaidAmount"].ToString();
                    ((TextBox)usercontrol.FindControl("txtRefundAmount")).Text = dtRefundDetails.Rows[0]["RefundAmount"].ToString();
                    ((TextBox)usercontrol.FindControl("txtRefundDate")).Text = dtRefundDetails.Rows[0]["RefundDate"].ToString();
                    ((TextBox)usercontrol.FindControl("txtModeofpayment")).Text = dtRefundDetails.Rows[0]["ModeOfPayment"].ToString();
                    ((TextBox)usercontrol.FindControl("txtRefNo")).Text = dtRefundDetails.Rows[0]["RefundPayRefNo"].ToString();
                    ((TextBox)usercontrol.FindControl("txtComments")).Text = dtRefundDetails.Rows[0]["RefundComment"].ToString();
                }
            }
            else
            {
                if (usercontrol != null)
                {
                    BLAdminObj = new BLAdmin();
                    BLAdminObj.DeleteRefundDetails(int.Parse(e.CommandArgument.ToString()));

                    // After a delete the list returns to page 1, since the current page may no
                    // longer exist.
                    LoadRefundDetails(1);

                    ((Label)usercontrol.FindControl("lblsucessmessage")).Style.Add("display", "block");
                    ((Label)usercontrol.FindControl("lblsucessmessage")).Text = "Refund details deleted successfully";
                    usercontrol.HideSuccessLable();

                    ((TextBox)usercontrol.FindControl("txtRefundAmount")).Text = "";
                    ((TextBox)usercontrol.FindControl("txtRefundDate")).Text = "";
                    ((TextBox)usercontrol.FindControl("txtModeofpayment")).Text = "";
                    ((TextBox)usercontrol.FindControl("txtRefNo")).Text = "";
                    ((TextBox)usercontrol.FindControl("txtComments")).Text = "";
                    ((TextBox)usercontrol.FindControl("txtPaidAmount")).Text = "";

                    // The fields cleared above leave none of the deleted record's values in the
                    // form; the add control then reloads its user list.
                    usercontrol.LoadUsers();
                }
            }
        }

        /// <summary>
        /// Rows per page, passed to RefundHistory and used to turn the record count into a page
        /// count.
        /// </summary>
        private int PageSize = 5;
        private void PopulatePager(int recordCount, int currentPage)
        {
            // The page count rounds up: 23 records at 5 per page give 4.6, so 5 pages; 0 records
            // give 0 pages and an empty pager.
            double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int pageCount = (int)Math.Ceiling(dblPageCount);

            hf_LastPage.Value = pageCount.ToString();

            List<ListItem> pages = new List<ListItem>();

            int startIndex = 1;
            int endIndex = 1;
            
            // Same as pageCount >= 1; with no pages the pager is bound empty.
            if (pageCount > startIndex || pageCount == startIndex)
            {
                switch (currentPage)
                {
                    // On pages 1 to 4 the pager shows pages 1 to 5, or fewer when the course has
                    // fewer pages.
                    case 1:
                        startIndex = 1;
                        if (pageCount > 5)
                            endIndex = 5;
                        else
                            endIndex = pageCount;
                        break;
                    case 2:
                        startIndex = 1;
                        if (pageCount > 5) endIndex = 5;
                        else
                            endIndex = pageCount;
                        break;
                    case 3:
                        startIndex = 1;
                        if (pageCount > 5)
                            endIndex = 5;
                        else
                            endIndex = pageCount;
                        break;
                    case 4:
                        startIndex = 1;
                        if (pageCount > 5)
                            endIndex = 5;
                        else
                            endIndex = pageCount;
                        break;
                    default:
                        // From page 5 on, the window is centred on the current page and shifted
                        // left near the end. With 10 pages, page 6 shows 4 to 8, page 9 shows 6 to
                        // 10 and page 10 shows 6 to 10.
                        if (currentPage == (pageCount - 1))
                            startIndex = currentPage - 3;
                        else if (currentPage == pageCount)
                            startIndex = currentPage - 4;
                        else
                            startIndex = currentPage - 2;
                        endIndex = (currentPage + 2);
                        if (pageCount > endIndex)
                            endIndex = currentPage + 2;
                        else
                            endIndex = pageCount;

                        break;
                }

                for (int i = startIndex; !(i > endIndex); i++)
                {
                    // Every page number is a link except the current page, whose item is created
                    // disabled.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), (!(i == currentPage))));
                }
                // When the window holds a single page, Next and Last are disabled.
                if (startIndex == endIndex)
                {
                    lb_Next.Enabled = false;
                    lb_Next.Style.Add("color", "black");
                    lb_Last.Enabled = false;
                    lb_Last.Style.Add("color", "black");
                }

            }
            rptPager.DataSource = pages;
            rptPager.DataBind();
        }

        protected void Page_Changed(object sender, EventArgs e)
        {
            // The clicked pager link carries its page number as the command argument.
            int pageIndex = int.Parse((sender as LinkButton).CommandArgument);

            // Loading runs first because it refreshes hf_LastPage, which the check below compares
            // against.
            LoadRefundDetails(pageIndex);
            hf_currentPage.Value = pageIndex.ToString();
            int last;
            int.TryParse(hf_LastPage.Value, out last);
            if (pageIndex == 1)
            {
                FirstAndPrevious();
            }
            else if (pageIndex == last)
            {
                LastAndNext();
            }
            else
            {
                common();
            }
        }

        protected void lb_First_Click(object sender, EventArgs e)
        {
            LoadRefundDetails(1);
            hf_currentPage.Value = "1";
            FirstAndPrevious();
        }

        /// <summary>
        /// hf_currentPage is empty until a page has been chosen, which parses as 0 and is treated
        /// as page 1; Previous never goes below page 1.
        /// </summary>
        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            int currentpage;
            int.TryParse(hf_currentPage.Value, out currentpage);
            if (currentpage == 0)
                currentpage = 1;
            if (currentpage > 1)
                currentpage--;
            if (currentpage == 1)
                FirstAndPrevious();
            else
                common();
            LoadRefundDetails(currentpage);
            hf_currentPage.Value = currentpage.ToString();
        }

        protected void lb_Next_Click(object sender, EventArgs e)
        {
            int currentpage;
            // hf_LastPage is read before loading, so it holds the value from the previous bind;
            // Next never moves past that last page.
            int.TryParse(hf_currentPage.Value, out currentpage);
            int LastPage;
            int.TryParse(hf_LastPage.Value, out LastPage);

            if (currentpage == 0)
                currentpage++;
            if (currentpage < LastPage)
                currentpage++;
            if (currentpage == LastPage)
                LastAndNext();
            else
                common();
            LoadRefundDetails(currentpage);
            hf_currentPage.Value = currentpage.ToString();
        }

        protected void lb_Last_Click(object sender, EventArgs e)
        {
            // Jumps straight to the page count stored by the last pager bind.
            int currentpage;
            int.TryParse(hf_LastPage.Value, out currentpage);
            LastAndNext();
            LoadRefundDetails(currentpage);
            hf_currentPage.Value = currentpage.ToString();
        }

        /// <summary>
        /// On the first page, First and Previous are disabled and greyed, while Next and Last are
        /// enabled in the link colour.
        /// </summary>
        public void FirstAndPrevious()
        {
            lb_Next.Enabled = true;
            lb_Next.Style.Add("color", "#ee7c4a"); lb_Next.Style.Add("cursor", "pointer");
            lb_Last.Enabled = true;
            lb_Last.Style.Add("color", "#ee7c4a"); lb_Last.Style.Add("cursor", "pointer");
            lb_Previous.Enabled = false;
            lb_Previous.Style.Add("color", "black"); lb_Previous.Style.Add("cursor", "default");
            lb_First.Enabled = false;
            lb_First.Style.Add("color", "black"); lb_First.Style.Add("cursor", "default");
        }

        /// <summary>
        /// The reverse of FirstAndPrevious, for the last page.
        /// </summary>
        public void LastAndNext()
        {
            lb_Next.Enabled = false;
            lb_Next.Style.Add("color", "black"); lb_Next.Style.Add("cursor", "default");
            lb_Last.Enabled = false;
            lb_Last.Style.Add("color", "black"); lb_Last.Style.Add("cursor", "default");
            lb_Previous.Enabled = true;
            lb_Previous.Style.Add("color", "#ee7c4a"); lb_Previous.Style.Add("cursor", "pointer");
            lb_First.Enabled = true;
            lb_First.Style.Add("color", "#ee7c4a"); lb_First.Style.Add("cursor", "pointer");
        }

        /// <summary>
        /// On a middle page every navigation link is enabled.
        /// </summary>
        public void common()
        {
            lb_Next.Enabled = true;
            lb_Next.Style.Add("color", "#ee7c4a"); lb_Next.Style.Add("cursor", "pointer");
            lb_Last.Enabled = true;
            lb_Last.Style.Add("color", "#ee7c4a"); lb_Last.Style.Add("cursor", "pointer");
            lb_Previous.Enabled = true;
            lb_Previous.Style.Add("color", "#ee7c4a"); lb_Previous.Style.Add("cursor", "pointer");
            lb_First.Enabled = true;
            lb_First.Style.Add("color", "#ee7c4a"); lb_First.Style.Add("cursor", "pointer");
        }
        #endregion Protected Event
    }
}
