/*
 * Lists user feedback that awaits approval, ten entries per page, and lets the admin open, approve
 * or reject each one. Each entry also has a checkbox that marks it active, and a label shows how
 * many entries are active. The first request loads the active count and page 1; later postbacks
 * arrive through the repeater commands, the checkbox and the pager buttons. Every load goes
 * through GetFeedbackForApproval, which stores the total count and calls PopulatePager to rebuild
 * the page numbers. The current page, the last page and the total travel between postbacks in
 * hidden fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZennoRio.classes;
using BLWelbefen.classes;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace TaldaNex.admin
{
    public class userfeedbackapproval : System.Web.UI.Page
    {
        protected HtmlGenericControl viewCoursesnone;
        protected HtmlGenericControl viewCourses;
        protected Repeater rptfeedback;
        protected LinkButton lb_First;
        protected LinkButton lb_Previous;
        protected Repeater rptPager;
        protected LinkButton lb_Next;
        protected LinkButton lb_Last;
        protected HiddenField hf_type;
        protected HiddenField hf_currentPage;
        protected HiddenField hf_LastPage;
        protected HiddenField hf_recordCount;
        protected Label lbl_activecount;

        BLAdmin objblcourses = new BLAdmin();
        /// <summary>
        /// Number of rows requested per query, and the divisor for the page count.
        /// </summary>
        private int PageSize = 10;
        /// <summary>
        /// Feedback id set by the Course command before its redirect; the Yes and No branches
        /// declare their own local id.
        /// </summary>
        int id = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests without an admin session are redirected before any data is read.
            if (IsPageValidRequest())
            {
                if (!this.Page.IsPostBack)
                {
                    // The active count is loaded here only on the first request; after that, the
                    // checkbox handler refreshes it.
                    GetActiveCount();
                    this.Page.Title = "User Feedbacks - Admin";
                    GetFeedbackForApproval(1);
                }
            }
        }


        /// <summary>
        /// Loads one page of pending feedback. The total comes from the RecordCount column of the
        /// first row and is written to hf_recordCount here, because this page's PopulatePager
        /// stores only the last page. A null result or no rows hides the list and shows the
        /// message, leaving the pager and the hidden fields unchanged.
        /// </summary>
        private void GetFeedbackForApproval(int pageIndex)
        {
            int recordCount = 0;
            DataSet ds = objblcourses.UsersFeedbackForApproval(pageIndex, PageSize);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                Int32.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);
                hf_recordCount.Value = recordCount.ToString();
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");
                rptfeedback.DataSource = ds.Tables[0].DefaultView;
                rptfeedback.DataBind();
                PopulatePager(recordCount, pageIndex);
            }
            else
            {
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }

        /// <summary>
        /// Handles row commands: Course opens the feedback detail page, Yes sets approval status 1,
        /// and No sets status 2. Hidden-field values that are missing or non-numeric read as 0.
        /// </summary>
        protected void rpt_rptfeedback_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                string type = hf_type.Value;
                string xmlRes = string.Empty;
                int currentPage;
                Int32.TryParse(hf_currentPage.Value, out currentPage);
                int lastPage;
                Int32.TryParse(hf_LastPage.Value, out lastPage);
                int recordCount;
                Int32.TryParse(hf_recordCount.Value, out recordCount);
                double pageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
                int pagingTotal = lastPage;
                int lastRecSoFar;
                if (e.CommandName == "Course")
                {
                    string details = e.CommandArgument.ToString();
                    // On a parse failure id is 0 and the redirect still goes ahead.
                    Int32.TryParse(details, out id);
                    Session["Highlightpage"] = "userfeedbackpage";
                    Session["Feedbackpage"] = "ListOfPendingFeedbacks";
                    Response.Redirect("/admin/feedbackaprrovaldetails/" + id);
                }
                else if (e.CommandName.Equals("Yes"))
                {
                    string val = e.CommandArgument.ToString();
                    // Only the first '|'-separated part, the feedback id, is read; a non-numeric
                    // value throws.
                    string[] words = val.Split('|');
                    int id = Convert.ToInt32(words[0].ToString());
                    int approvalstatus = 1;
                    int result = objblcourses.SetApprovalStatus(id, approvalstatus);
                    // The list reloads only when the update returns a positive result.
                    if (result > 0)
                    {
                        if (currentPage == 0)
                            currentPage = 1;
                        if (currentPage == lastPage)
                        {
                            // On the last page this checks whether that page held a single entry.
                            // Example: with 31 records and 4 pages, 10 * 3 - 31 = -1, so after the
                            // entry leaves the pending list the view returns to page 3.
                            // PopulatePager then rewrites hf_LastPage from the new count.
                            lastRecSoFar = (PageSize * (pagingTotal - 1)) - recordCount;
                            if (lastRecSoFar == 1 || lastRecSoFar == -1)
                            {
                                currentPage = lastPage - 1;
                                hf_currentPage.Value = currentPage.ToString();
                                hf_LastPage.Value = currentPage.ToString();
                            }
                        }
                        GetFeedbackForApproval(currentPage);
                    }
                }
                else if (e.CommandName.Equals("No"))
                {
                    string val = e.CommandArgument.ToString();
                    string[] words = val.Split('|');
                    // Rejection follows the Yes flow, but with status 2.
                    int id = Convert.ToInt32(words[0].ToString());
                    int approvalstatus = 2;
                    int result = objblcourses.SetApprovalStatus(id, approvalstatus);
                    if (result > 0)
                    {
                        if (currentPage == 0)
                            currentPage = 1;
                        if (currentPage == lastPage)
                        {
                            lastRecSoFar = (PageSize * (pagingTotal - 1)) - recordCount;
                            if (lastRecSoFar == 1 || lastRecSoFar == -1)
                            {
                                currentPage = lastPage - 1;
                                hf_currentPage.Value = currentPage.ToString();
                                hf_LastPage.Value = currentPage.ToString();
                            }
                        }
                        GetFeedbackForApproval(currentPage);
                    }
                }
            }
        }

        #region CheckValidPage
        /// <summary>
        /// Lets the request through only when the session's admin account has a positive id;
        /// otherwise Redirect with true ends the response.
        /// </summary>
        private bool IsPageValidRequest()
        {
            if (LoggedAdminAccount.AdminUser_Id > 0)
            {
                return true;
            }
            else
            {
                Response.Redirect("/adminlogin", true);
                return false;
            }
        }

        /// <summary>
        /// Admin account kept in session. A new instance is returned when the session holds none,
        /// so AdminUser_Id can be read without a null check.
        /// </summary>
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
            set
            {
                Session["LoggedAdminUserAccount"] = value;
            }
        }
        #endregion
        #region RebuildUrl
        /// <summary>
        /// Builds a hyphen-joined, lower-case slug from the word-character runs of title, stopping
        /// at the first run that would exceed maxLength. Example with maxLength 12 and "Great
        /// Course, Thanks!": "great" gives "great-", then 6 + 6 = 12 still fits for
        /// "great-course-", then 13 + 6 &gt; 12 stops. The trailing hyphen is removed, giving
        /// "great-course".
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder url = new StringBuilder("");
            bool maxReached = false;

            while (m.Success && !maxReached)
            {
                if (url.Length + m.Value.Length <= maxLength)
                {
                    url.Append(m.Value + "-");
                }
                else
                {
                    maxReached = true;
                    // A first run longer than the limit is cut to maxLength characters rather than
                    // dropped.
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

        #region Paging
        /// <summary>
        /// Rebuilds the page-number buttons and writes the page count, the ceiling of recordCount /
        /// PageSize, to hf_LastPage; 41 records give 5 pages. Pages 1 to 4 show buttons 1 to min(5,
        /// pageCount). Later pages show a five-wide window that ends at most at pageCount, so page
        /// 7 of 7 shows 3–7.
        /// </summary>
        private void PopulatePager(int recordCount, int currentPage)
        {

            double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            hf_LastPage.Value = pageCount.ToString();
            List<ListItem> pages = new List<ListItem>();
            int startIndex = 1;
            int endIndex = 1;
            if ((pageCount > startIndex) || (pageCount == startIndex))
            {
                switch (currentPage)
                {
                    case 1:
                        startIndex = 1;
                        if (pageCount > 5)
                            endIndex = 5;
                        else
                            endIndex = pageCount;
                        break;
                    case 2:
                        startIndex = 1;
                        if (pageCount > 5)
                            endIndex = 5;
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
                        if (currentPage == pageCount - 1)
                            startIndex = currentPage - 3;
                        else if (currentPage == pageCount)
                            startIndex = currentPage - 4;
                        else
                            startIndex = currentPage - 2;

                        endIndex = currentPage + 2;
                        if (pageCount > endIndex)
                            endIndex = currentPage + 2;
                        else
                            endIndex = pageCount;
                        break;
                }


                for (int i = startIndex; i <= endIndex; i++)
                {
                    // Enabled is false only for the current page's button.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != currentPage));

                }
                // A single page leaves one button, so Next and Last are disabled.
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

        /// <summary>
        /// Pager click: the chosen page reloads before the navigation is styled, so the check
        /// against the last page uses the freshly written hf_LastPage.
        /// </summary>
        protected void Page_Changed(object sender, EventArgs e)
        {
            int lastRecordIndex;

            int pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            GetFeedbackForApproval(pageIndex);
            hf_currentPage.Value = pageIndex.ToString();
            Int32.TryParse(hf_LastPage.Value, out lastRecordIndex);

            if (pageIndex == 1)
            {
                FirstAndPrevious();
            }
            else if (pageIndex == lastRecordIndex)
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
            GetFeedbackForApproval(1);
            hf_currentPage.Value = "1";

            FirstAndPrevious();

        }

        /// <summary>
        /// Steps back one page from hf_currentPage, stopping at 1. Here the styling is applied
        /// before the reload.
        /// </summary>
        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            int currentPage;
            Int32.TryParse(hf_currentPage.Value, out currentPage);
            if (currentPage == 0)
                currentPage = 1;
            if (currentPage > 1)
                currentPage--;
            if (currentPage == 1)
                FirstAndPrevious();
            else
                common();

            GetFeedbackForApproval(currentPage);
            hf_currentPage.Value = currentPage.ToString();

        }

        /// <summary>
        /// Steps forward one page, stopping at hf_LastPage; for example, page 3 of 4 becomes 4,
        /// which disables Next and Last.
        /// </summary>
        protected void lb_Next_Click(object sender, EventArgs e)
        {
            int currentPage;
            Int32.TryParse(hf_currentPage.Value, out currentPage);
            int lastRecordIndex;
            Int32.TryParse(hf_LastPage.Value, out lastRecordIndex);
            if (currentPage == 0)
                currentPage++;
            if (currentPage < lastRecordIndex)
                currentPage++;
            if (currentPage == lastRecordIndex)
                LastAndNext();
            else
                common();
            GetFeedbackForApproval(currentPage);

            hf_currentPage.Value = currentPage.ToString();
        }

        /// <summary>
        /// Loads the page number held in hf_LastPage; an empty field gives 0, which is passed on
        /// unchanged.
        /// </summary>
        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int lastRecordIndex;
            Int32.TryParse(hf_LastPage.Value, out lastRecordIndex);
            LastAndNext();
            GetFeedbackForApproval(lastRecordIndex);
            hf_currentPage.Value = lastRecordIndex.ToString();
        }

        /// <summary>
        /// First-page styling: Next and Last are active, while First and Previous are disabled and
        /// black.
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
        /// Last-page styling, the reverse of FirstAndPrevious.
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
        /// Middle-page styling with all four buttons active.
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
        #endregion

        /// <summary>
        /// Puts the testimonial on the home page or takes it off (UpdateActiveStatus); the checkbox
        /// carries the feedback id and posts the form when clicked.
        /// </summary>
        protected void chkactive_ServerChange(object sender, EventArgs e)
        {
            HtmlInputCheckBox chkactive = (HtmlInputCheckBox)sender;
            objblcourses.updateactivestatus(Convert.ToInt32(chkactive.Value), chkactive.Checked ? 1 : 0);
            // Refreshes the label after each toggle so the shown count includes this change.
            GetActiveCount();
        }

        /// <summary>
        /// The number of active testimonials (GetFeedbackactivecount).
        /// </summary>
        private void GetActiveCount()
        {
            DataSet ds = objblcourses.Activecount();
            // If the query returns no table or no row, the label keeps its previous text.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                lbl_activecount.Text = ds.Tables[0].Rows[0]["activecount"].ToString();
        }

        protected void rptfeedback_DataBinding(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// For each row this ticks the checkbox when IsActive is true and labels FeedbackType "0"
        /// as Negative and "1" as Positive; other values leave the label's markup text. When
        /// FeedbackDescription is empty, it also gives the feedbacktype label a left padding of
        /// 375px.
        /// </summary>
        protected void rptfeedback_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            HtmlInputCheckBox chkActive = (HtmlInputCheckBox)e.Item.FindControl("chkactive");
            // IsActive is cast straight to Boolean, so the column must hold a bool for every row.
            if ((Boolean)((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["IsActive"])
            {
                chkActive.Checked = true;
            }

            Label lbfeedbacktype = (Label)e.Item.FindControl("feedbacktype");
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["FeedbackType"].ToString() == "0")
            {
                lbfeedbacktype.Text = "Negative";
            }
            else if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["FeedbackType"].ToString() == "1")
            {
                lbfeedbacktype.Text = "Positive";
            }

            Label lbdesc = (Label)e.Item.FindControl("feedbacktype");
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["FeedbackDescription"].ToString() == "")
            {
                lbdesc.Attributes.Add("style", "padding-left:375px");
            }
        }
    }
}
