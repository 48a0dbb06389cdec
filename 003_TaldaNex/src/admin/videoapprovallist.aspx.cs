/*
 * Lists videos awaiting admin approval, ten per page, with a numbered pager and First, Previous,
 * Next and Last buttons. Every navigation handler calls GetPendingVideos. That method queries one
 * page, shows either the list or a "No Pending videos" block, and calls PopulatePager to rebuild
 * the number buttons and store the page count in hf_LastPage. Across postbacks the current page
 * lives only in hf_currentPage, which each handler writes after loading. The enabled state and
 * colour of the four buttons are set by FirstAndPrevious, LastAndNext or common. Only a session
 * with an admin id may use the page; anyone else is sent to the admin login.
 */
using BLWelbefen.classes;
using ZennoRio.classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace TaldaNex.admin
{
    public partial class videoapprovallist : System.Web.UI.Page
    {
        /// <summary>
        /// Created anew on every GetPendingVideos call, so nothing is carried in it from one load
        /// to the next.
        /// </summary>
        private BLAdmin objBLAdmin = null;
        /// <summary>
        /// Used both as the page size passed to the query and as the divisor for the page count, so
        /// the list and the pager stay in step.
        /// </summary>
        private int PageSize = 10;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Videos approval - Admin";
            // Checked first so a visitor without an admin id is redirected before any data is
            // loaded.
            if (IsPageValidRequest())
            {
                // Only the first request loads page 1; on postbacks the list is reloaded by the
                // pager handlers.
                if (!IsPostBack)
                {
                    GetPendingVideos(1);
                }
            }
        }

        protected void rptPendingVideos_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Any command raised inside the list goes to the approval page for that item, using
            // the id carried in the item's CommandArgument.
            Response.Redirect("/videoapproval/" + e.CommandArgument);
        }

        private void GetPendingVideos(int pageIndex)
        {
            objBLAdmin = new BLAdmin();
            int recordCount = 0;
            DataSet ds_pending = objBLAdmin.GetPendingVideos(pageIndex, PageSize);
            if (ds_pending != null && ds_pending.Tables.Count > 0 && ds_pending.Tables[0].Rows.Count > 0)
            {
                // The pager needs the total number of pending videos, which is read from the
                // RecordCount column of the first row; if it fails to parse, recordCount stays 0
                // and the pager gets no buttons.
                Int32.TryParse(ds_pending.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);              
                // The two containers are toggled together so exactly one of the list and the empty
                // message is visible.
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");
                rptPendingVideos.DataSource = ds_pending.Tables[0].DefaultView;
                rptPendingVideos.DataBind();
                // PopulatePager is reached only when rows exist; with none, rptPager and
                // hf_LastPage keep their previous values.
                PopulatePager(recordCount, pageIndex);
            }
            else
            {
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Pending videos.</div>";
            }
        }

        private void PopulatePager(int recordCount, int currentPage)
        {
            // Decimal division keeps the fraction so the ceiling rounds up, e.g. 23 records with
            // PageSize 10 give 2.3 and then 3 pages.
            double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            // Stored so later Next, Last and number clicks know the last page without querying
            // again.
            hf_LastPage.Value = pageCount.ToString();
            List<ListItem> pages = new List<ListItem>();
            int start = 1;
            int end = 1;
            // Equivalent to pageCount >= 1; a count of 0 binds an empty button list.
            if (pageCount > 1 || pageCount == 1)
            {
                // Chooses a window of at most five page numbers: pages 1 to 4 show 1..5, or
                // 1..pageCount when there are fewer, and later pages centre on the current one.
                switch (currentPage)
                {
                    case 1:
                        start = 1;
                        if (pageCount > 5)
                            end = 5;
                        else
                            end = pageCount;
                        break;
                    case 2:
                        start = 1;
                        if (pageCount > 5)
                            end = 5;
                        else
                            end = pageCount;
                        break;
                    case 3:
                        start = 1;
                        if (pageCount > 5)
                            end = 5;
                        else
                            end = pageCount;
                        break;
                    case 4:
                        start = 1;
                        if (pageCount > 5)
                            end = 5;
                        else
                            end = pageCount;
                        break;
                    default:
                        // Near the end the window shifts left to keep five buttons: with 8 pages,
                        // current page 6, 7 or 8 all give 4..8, while page 9 of 20 gives 7..11.
                        if (currentPage == pageCount - 1)
                            start = currentPage - 3;
                        else if (currentPage == pageCount)
                            start = currentPage - 4;
                        else
                            start = currentPage - 2;
                        // The end is current + 2, capped at pageCount.
                        end = currentPage + 2;
                        if (pageCount > end)
                            end = currentPage + 2;
                        else
                            end = pageCount;
                        break;
                }
                for (int i = start; i <= end; i++)
                {
                    // The third argument disables the button for the current page, so it shows as
                    // selected and cannot be clicked.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != currentPage));
                }
                // A single button means a single page, so Next and Last are greyed out; in all
                // other cases their state is left to the calling handler.
                if (start == end)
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
            // The pager button carries its page number in CommandArgument; a non-numeric value
            // makes int.Parse throw.
            int pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            // Must run before hf_LastPage is read below, because PopulatePager refreshes it for
            // the current total.
            GetPendingVideos(pageIndex);
            hf_currentPage.Value = pageIndex.ToString();
            int lstPage;
            int.TryParse(hf_LastPage.Value, out lstPage);

            // Page 1 is tested first, so on a one-page list FirstAndPrevious applies rather than
            // LastAndNext.
            if (pageIndex == 1)
            {
                FirstAndPrevious();
            }
            else if (pageIndex == lstPage)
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
            // FirstAndPrevious runs after loading, so its styles take precedence over whatever
            // PopulatePager set.
            GetPendingVideos(1);
            hf_currentPage.Value = "1";
            FirstAndPrevious();
        }

        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            // Going back always leaves a page ahead, so Next is enabled before the new page is
            // worked out.
            lb_Next.Enabled = true;
            int currentPage;
            // An empty or unparseable field gives 0, which is treated as page 1. The page never
            // drops below 1: 3 becomes 2 with all buttons enabled, and 2 becomes 1 with First and
            // Previous disabled.
            int.TryParse(hf_currentPage.Value, out currentPage);
            if (currentPage == 0)
                currentPage = 1;
            if (currentPage > 1)
                currentPage -= 1;
            if (currentPage == 1)
                FirstAndPrevious();
            else
                common();
            // Here loading runs after the button styling, so PopulatePager's one-page disabling of
            // Next and Last can still apply.
            GetPendingVideos(currentPage);
            hf_currentPage.Value = currentPage.ToString();
        }

        protected void lb_Next_Click(object sender, EventArgs e)
        {
            // Moving forward always leaves a page behind, so Previous is enabled first.
            lb_Previous.Enabled = true;
            int currentPage;
            int.TryParse(hf_currentPage.Value, out currentPage);
            int lastpage;
            int.TryParse(hf_LastPage.Value, out lastpage);
            // A missing current page counts as 1, and the page advances only while it is below
            // hf_LastPage; e.g. page 3 of 4 becomes 4 and gets the LastAndNext styling.
            if (currentPage == 0)
                currentPage += 1;
            if (currentPage < lastpage)
                currentPage += 1;
            if (currentPage == lastpage)
                LastAndNext();
            else
                common();
            GetPendingVideos(currentPage);
            hf_currentPage.Value = currentPage.ToString();
        }

        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int lastpage;
            // hf_LastPage was written by the most recent PopulatePager, so Last goes to the final
            // page as counted on the previous load.
            int.TryParse(hf_LastPage.Value, out lastpage);
            LastAndNext();
            GetPendingVideos(lastpage);
            hf_currentPage.Value = lastpage.ToString();
        }

        /// <summary>
        /// Each of the three styling methods sets all four buttons, so whichever runs last alone
        /// decides their look. Here Previous and First are disabled and black with a default
        /// cursor, while Next and Last are enabled in the accent colour with a pointer.
        /// </summary>
        public void FirstAndPrevious()
        {
            lb_Next.Enabled = true;
            lb_Next.Style.Add("color", "#ee7c4a");
            lb_Next.Style.Add("cursor", "pointer");
            lb_Last.Enabled = true;
            lb_Last.Style.Add("color", "#ee7c4a");
            lb_Last.Style.Add("cursor", "pointer");
            lb_Previous.Enabled = false;
            lb_Previous.Style.Add("color", "black");
            lb_Previous.Style.Add("cursor", "default");
            lb_First.Enabled = false;
            lb_First.Style.Add("color", "black");
            lb_First.Style.Add("cursor", "default");
        }

        /// <summary>
        /// The reverse of FirstAndPrevious for the last page: Next and Last are disabled, while
        /// Previous and First are enabled.
        /// </summary>
        public void LastAndNext()
        {
            lb_Next.Enabled = false;
            lb_Next.Style.Add("color", "black");
            lb_Next.Style.Add("cursor", "default");
            lb_Last.Enabled = false;
            lb_Last.Style.Add("color", "black");
            lb_Last.Style.Add("cursor", "default");
            lb_Previous.Enabled = true;
            lb_Previous.Style.Add("color", "#ee7c4a");
            lb_Previous.Style.Add("cursor", "pointer");
            lb_First.Enabled = true;
            lb_First.Style.Add("color", "#ee7c4a");
            lb_First.Style.Add("cursor", "pointer");
        }

        /// <summary>
        /// Styling for a middle page: all four buttons are enabled.
        /// </summary>
        public void common()
        {
            lb_Next.Enabled = true;
            lb_Next.Style.Add("color", "#ee7c4a");
            lb_Next.Style.Add("cursor", "pointer");
            lb_Last.Enabled = true;
            lb_Last.Style.Add("color", "#ee7c4a");
            lb_Last.Style.Add("cursor", "pointer");
            lb_Previous.Enabled = true;
            lb_Previous.Style.Add("color", "#ee7c4a");
            lb_Previous.Style.Add("cursor", "pointer");
            lb_First.Enabled = true;
            lb_First.Style.Add("color", "#ee7c4a");
            lb_First.Style.Add("cursor", "pointer");
        }

        /// <summary>
        /// To check the page is valid request or not
        /// </summary>
        private bool IsPageValidRequest()
        {
            // LoggedAdminAccount never returns null, so a missing session simply fails this id
            // check.
            if (LoggedAdminAccount.AdminUser_Id > 0)
            {
                return true;
            }
            {
                // With endResponse true the redirect ends the request, so the return after it is
                // not normally reached and Page_Load does no further work.
                Response.Redirect("/adminlogin", true);
                return false;
            }
        }

        /// <summary>
        /// To get and set session values
        /// </summary>
        private LoggedAdminUserAccount LoggedAdminAccount
        {
            get
            {
                // A fresh object is returned instead of null so callers can read AdminUser_Id
                // without a null check; it is not put into the session.
                if (Session["LoggedAdminUserAccount"] != null)
                {
                    return (LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                }
                return new LoggedAdminUserAccount();
            }
            set
            {
                Session["LoggedAdminUserAccount"] = value;
            }
        }
    }
}
