/*
 * Shows an admin a registered user's account details and a paged list of that user's courses.
 * Page_Load redirects to the admin login when no admin is in session. Otherwise getdetails reads
 * the id query value, fills the labels and keeps the id in ViewState, and getcoursedetails loads
 * page 1 and builds the numbered pager. Hidden fields carry the current page and the page count
 * across postbacks. The First, Previous, Next, Last and numbered-link handlers read those fields,
 * pick the target page, set the button states through FirstAndPrevious, LastAndNext or common, and
 * reload the courses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZennoRio.classes;
using BLWelbefen.classes;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace TaldaNex.admin
{
    public partial class userdetails : System.Web.UI.Page
    {
        BLAdmin objbladmin = new BLAdmin();
        PLCourseReview objplcoursereview = new PLCourseReview();
        /// <summary>
        /// Rows per page, used both for the fetch and for the page-count arithmetic in
        /// PopulatePager.
        /// </summary>
        private int PageSize = 10;

        /// <summary>
        /// getdetails must run before getcoursedetails, because it stores the user id in ViewState
        /// that getcoursedetails reads.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // An invalid request has already been redirected, so nothing else runs.
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    this.Page.Title = "User Course Details - Admin";
                    getdetails();
                    getcoursedetails(1);
                }
            }
        }
        public void getdetails()
        {
            int id = 0;
            // Convert.ToInt32 returns 0 for a missing id and throws for non-numeric text. The id
            // is stored even when 0. Paging reads the copy kept in this page's ViewState.
            id = Convert.ToInt32(Request.QueryString["id"]);
            Session["userid"] = id;
            ViewState["userid"] = id;
            if (id > 0)
            {
                // Details come from the first row only. An empty result leaves the labels as they
                // are in markup.
                DataSet ds = objbladmin.Getaregistereduser(id);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    string username = Convert.ToString(ds.Tables[0].Rows[0]["Username"]);
                    usernameName.InnerText = username;
                    EmailId.InnerText = ds.Tables[0].Rows[0]["Email"].ToString();
                    totallearning.InnerText = ds.Tables[0].Rows[0]["enrolledcount"].ToString();
                    createddate.InnerText = ds.Tables[0].Rows[0]["AccountCreatedDate"].ToString();

                }
            }
        }
        public void getcoursedetails(int pageIndex)
        {
            int id = 0;
            int RecordCount = 0;
            objplcoursereview.PageIndex = pageIndex;
            objplcoursereview.PageSize = PageSize;

            objplcoursereview.ApprovalStatus = 0;
            // Reads the id saved by getdetails, which comes back from ViewState on later
            // postbacks. A missing value converts to 0.
            id = Convert.ToInt32(ViewState["userid"]);
            DataSet ds = objbladmin.Getaregisteredusercourse(pageIndex, PageSize, id);

            // Only the first table is checked. With no rows the empty message is shown and
            // PopulatePager is not called.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // RecordCount is the total across all pages, read from the first row. A missing or
                // non-numeric value gives 0, which leaves the pager empty.
                int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out RecordCount);
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");
                rpt_usercourses.DataSource = ds.Tables[0].DefaultView;
                rpt_usercourses.DataBind();
                this.PopulatePager(RecordCount, pageIndex);
            }
            else
            {
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }

        /// <summary>
        /// VALIDATION TO CHECK WHETHER AN ADMIN USER IS LOGGED IN
        /// OTHERWISE THE REQUEST IS REDIRECTED TO THE ADMIN LOGIN PAGE
        /// </summary>
        private bool IsPageValidRequest()
        {
            // LoggedAdminAccount never returns null, so an empty session reaches this check with a
            // newly created account object.
            if (LoggedAdminAccount.AdminUser_Id > 0)
            {
                return true;
            }
            else
            {
                // Passing true ends the response, so in the normal flow the return below is not
                // reached.
                Response.Redirect("/adminlogin", true);
                return false;
            }
        }

        private LoggedAdminUserAccount LoggedAdminAccount
        {
            get
            {
                if (Session["LoggedAdminUserAccount"] != null)
                {
                    return (LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                }
                else
                    return new LoggedAdminUserAccount();
            }
            set { Session["LoggedAdminUserAccount"] = value; }
        }

       
        protected void rpt_usercourses_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
            }
        }
        #region TO Rebuild The URL Friendly Name Based on Parameter passed
        /// <summary>
        /// Same slug rule as on the course list page, e.g. "Hola, Mundo!" gives "hola-mundo".
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), "[\\w]+");

            StringBuilder url = new StringBuilder("");
            bool reachedLimit = false;
            while (m.Success && !reachedLimit)
            {
                if (url.Length + m.Value.Length <= maxLength)
                {
                    url.Append(m.Value + "-");
                }
                else
                {
                    reachedLimit = true;
                    if (url.Length == 0)
                        url.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            if (url.Length > 0 && url[url.Length - 1] == '-')
                url.Remove(url.Length - 1, 1);
            return url.ToString();
        }
        #endregion
        

        private void PopulatePager(int recordCount, int currentPage)
        {
            // Decimal division followed by Math.Ceiling gives the page count, e.g. 47 records at
            // 10 per page give 4.7, which rounds up to 5.
            double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            // Stored so the Next, Last and numbered-link handlers know the last page on later
            // postbacks.
            hf_LastPage.Value = pageCount.ToString();
            List<ListItem> pages = new List<ListItem>();
            // we want to create pagercount for five page. that five is according to you
            int firstIndex = 1;
            int lastIndex = 1;

            // Equivalent to pageCount >= 1, so with no records the pager stays empty.
            if (pageCount > firstIndex || pageCount == firstIndex)
            {
                // Pages 1 to 4 show the window from 1 to min(5, pageCount). Later pages use a
                // five-link window around the current page where possible.
                switch (currentPage)
                {
                    case 1:
                        firstIndex = 1;
                        if (pageCount > 5)
                            lastIndex = 5;
                        else
                            lastIndex = pageCount;
                        break;
                    case 2:
                        firstIndex = 1;
                        if (pageCount > 5)
                            lastIndex = 5;
                        else
                            lastIndex = pageCount;
                        break;
                    case 3:
                        firstIndex = 1;
                        if (pageCount > 5)
                            lastIndex = 5;
                        else
                            lastIndex = pageCount;
                        break;
                    case 4:
                        firstIndex = 1;
                        if (pageCount > 5)
                            lastIndex = 5;
                        else
                            lastIndex = pageCount;
                        break;
                    default:
                        // Example with 12 pages: page 7 gives links 5 to 9, page 11 gives 8 to 12,
                        // and page 12 also gives 8 to 12.
                        if (currentPage == (pageCount - 1))
                            firstIndex = (currentPage - 3);
                        else if (currentPage == (pageCount))
                            firstIndex = (currentPage - 4);
                        else
                            firstIndex = (currentPage - 2);
                        // lastIndex is capped at pageCount, so page 10 of 12 gives links 8 to 12.
                        lastIndex = currentPage + 2;
                        if (pageCount > lastIndex)
                            lastIndex = currentPage + 2;
                        else
                            lastIndex = pageCount;
                        break;
                }
                for (int i = firstIndex; i <= lastIndex; i++)
                {
                    // The third argument disables the current page's link so it cannot be clicked
                    // again.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != currentPage));
                }
                // A window of a single page leaves nowhere to move forward, so Next and Last are
                // turned off.
                if (firstIndex == lastIndex)
                {
                    lb_Next.Enabled = false; lb_Next.Style.Add("color", "black");
                    lb_Last.Enabled = false; lb_Last.Style.Add("color", "black");
                }
            }

            rptPager.DataSource = pages;
            rptPager.DataBind();


        }
        protected void Page_Changed(object sender, EventArgs e)
        {
            int lastpage;
            // The numbered link's CommandArgument holds its page number.
            int pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            getcoursedetails(pageIndex);
            hf_currentPage.Value = pageIndex.ToString();

            int.TryParse(hf_LastPage.Value, out lastpage);

            // The page just loaded decides which arrow buttons are enabled.
            if (pageIndex == 1)
            {
                FirstAndPrevious();
            }
            else if (pageIndex == lastpage)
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
            getcoursedetails(1);
            hf_currentPage.Value = "1";
            FirstAndPrevious();
        }
        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            // An empty hidden field parses to 0, which is treated as page 1. The page never drops
            // below 1.
            int currentPage, pagecount;
            int.TryParse(hf_currentPage.Value, out currentPage);
            if (currentPage == 0) currentPage = 1;
            if (currentPage > 1) currentPage--;
            if (currentPage == 1)
            {
                FirstAndPrevious();
            }
            else
            {
                common();
            }

            this.getcoursedetails(currentPage);
            hf_currentPage.Value = currentPage.ToString();

        }
        protected void lb_Next_Click(object sender, EventArgs e)
        {
            int currentPage, lastpage;
            int.TryParse(hf_currentPage.Value, out currentPage);
            int.TryParse(hf_LastPage.Value, out lastpage);
            if (currentPage == 0) currentPage++;
            // The page steps up by one but never past hf_LastPage, e.g. page 4 of 5 becomes 5 and
            // gets the last-page button state.
            if (currentPage < lastpage) currentPage++;
            if (currentPage == lastpage)
            {
                LastAndNext();
            }
            else
            {
                common();
            }
            // Button states are set before the reload, so PopulatePager can still disable Next and
            // Last afterwards when there is only one page.
            getcoursedetails(currentPage);
            hf_currentPage.Value = currentPage.ToString();

        }
        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int lastIndex;
            // Jumps to the page count saved by the most recent PopulatePager call.
            int.TryParse(hf_LastPage.Value, out lastIndex);
            LastAndNext();
            getcoursedetails(lastIndex);
            hf_currentPage.Value = lastIndex.ToString();
        }


        /// <summary>
        /// Preset for the first page: Next and Last are active in the accent colour, while First
        /// and Previous are disabled and black.
        /// </summary>
        public void FirstAndPrevious()
        {
            lb_Next.Enabled = true; lb_Next.Style.Add("color", "#ee7c4a"); lb_Next.Style.Add("cursor", "pointer");
            lb_Last.Enabled = true; lb_Last.Style.Add("color", "#ee7c4a"); lb_Last.Style.Add("cursor", "pointer");
            lb_Previous.Enabled = false; lb_Previous.Style.Add("color", "black"); lb_Previous.Style.Add("cursor", "default");
            lb_First.Enabled = false; lb_First.Style.Add("color", "black"); lb_First.Style.Add("cursor", "default");
        }

        /// <summary>
        /// Preset for the last page, the mirror image of FirstAndPrevious.
        /// </summary>
        public void LastAndNext()
        {
            lb_Next.Enabled = false; lb_Next.Style.Add("color", "black"); lb_Next.Style.Add("cursor", "default");
            lb_Last.Enabled = false; lb_Last.Style.Add("color", "black"); lb_Last.Style.Add("cursor", "default");
            lb_Previous.Enabled = true; lb_Previous.Style.Add("color", "#ee7c4a"); lb_Previous.Style.Add("cursor", "pointer");
            lb_First.Enabled = true; lb_First.Style.Add("color", "#ee7c4a"); lb_First.Style.Add("cursor", "pointer");

        }
        /// <summary>
        /// Preset for a middle page, with all four buttons active.
        /// </summary>
        public void common()
        {
            lb_Next.Enabled = true; lb_Next.Style.Add("color", "#ee7c4a"); lb_Next.Style.Add("cursor", "pointer");
            lb_Last.Enabled = true; lb_Last.Style.Add("color", "#ee7c4a"); lb_Last.Style.Add("cursor", "pointer");
            lb_Previous.Enabled = true; lb_Previous.Style.Add("color", "#ee7c4a"); lb_Previous.Style.Add("cursor", "pointer");
            lb_First.Enabled = true; lb_First.Style.Add("color", "#ee7c4a"); lb_First.Style.Add("cursor", "pointer");
        }

    }
}
