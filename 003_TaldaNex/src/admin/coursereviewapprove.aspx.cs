/*
 * Lists course reviews that await approval, ten per page, and lets an admin approve or reject each
 * one, optionally narrowed to one course picked from a dropdown. On the first request the dropdown
 * is filled with the distinct courses that have pending reviews and page 1 is loaded. Later
 * postbacks come through the repeater's row commands, the pager buttons and the dropdown. Every
 * load goes through one of two query methods, chosen by whether the dropdown still shows its
 * placeholder, and both feed PopulatePager, which rebuilds the page-number buttons. The current
 * page, the last page and the record count travel between postbacks in hidden fields, and one
 * shared parameter object carries paging and filter values into each query.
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
    public class coursereviewapprove : System.Web.UI.Page
    {
        protected DropDownList ddlCourses;
        protected HtmlGenericControl viewCoursesnone;
        protected HtmlGenericControl viewCourses;
        protected Repeater rpt_coursesReview;
        protected LinkButton lb_First;
        protected LinkButton lb_Previous;
        protected Repeater rptPager;
        protected LinkButton lb_Next;
        protected LinkButton lb_Last;
        protected HiddenField hf_type;
        protected HiddenField hf_currentPage;
        protected HiddenField hf_LastPage;
        protected HiddenField hf_recordCount;

        /// <summary>
        /// PageSize is both the number of rows requested per query and the divisor for the page
        /// count. Course_Id is the field set by the Course row command before its redirect.
        /// </summary>
        int Course_Id = 0, PageSize = 10;
        BLAdmin objblcourses = new BLAdmin();
        String Email = string.Empty;
        BLCourseReview objcoursereview = new BLCourseReview();
        /// <summary>
        /// Shared parameter object for every query and status update in this request. Each method
        /// sets only some of its properties, so values left by an earlier call carry into the next
        /// one.
        /// </summary>
        PLCourseReview objplcoursereview = new PLCourseReview();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests without an admin session are redirected to the admin login before anything
            // is bound.
            if (IsPageValidRequest())
            {
                // Binding happens only on the first request; on postbacks the controls come back
                // from view state and each handler reloads what it needs.
                if (!this.Page.IsPostBack)
                {
                    this.Page.Title = "Course Reviews - Admin";
                    // The dropdown is bound before the first load, so handlers that later read its
                    // selected item find the placeholder selected.
                    binddropdownlist();
                    GetCourseReviewForApproval(1);
                }

            }
        }

        /// <summary>
        /// Sends the admin to a course page whose first path segment is the button's CommandName.
        /// CommandArgument is split on commas: the first part is the id and the second is the
        /// title, which is turned into a slug. A title that contains a comma therefore keeps only
        /// the text before that comma. Example: "7,Intro to C#" with CommandName "course" redirects
        /// to /admin/course/intro-to-c/7?via=browse.
        /// </summary>
        protected void LinkButton1_click(object sender, EventArgs e)
        {
            LinkButton hdn1 = (LinkButton)sender;
            string strID = hdn1.CommandArgument;
            string[] ids = strID.Split(',');
            String strTitle = ids[1];
            string title = RebuildUrl(strTitle, 300);
            String from = hdn1.CommandName;
            

            // This local Course_Id hides the field of the same name; Convert.ToInt32 throws if the
            // id part is not a number.
            int Course_Id = Convert.ToInt32(ids[0]);
            string Browse = "?via=browse";

            Response.Redirect("/admin/" + from + "/" + title + "/" + Course_Id + Browse);
        }

        /// <summary>
        /// Loads one page of pending reviews without setting a course filter, so Course_Id is
        /// whatever the shared parameter object already holds. The total count comes from the
        /// RecordCount column of the first row, and the pager needs it to find the last page. A
        /// null result or an empty table hides the list and shows the no-courses message; in that
        /// case the pager and its hidden fields keep their previous values.
        /// </summary>
        private void GetCourseReviewForApproval(int pageIndex)
        {
            int recordCount = 0;
            objplcoursereview.PageIndex = pageIndex;
            objplcoursereview.PageSize = PageSize;
            objplcoursereview.ApprovalStatus = 0; // Pending For Approval
            DataSet ds = objcoursereview.GetCourseReviews(objplcoursereview);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // If RecordCount does not parse, recordCount stays 0 and PopulatePager builds no
                // page buttons.
                Int32.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");
                rpt_coursesReview.DataSource = ds.Tables[0].DefaultView;
                rpt_coursesReview.DataBind();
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
        /// Handles three row commands from the repeater. Course opens the review detail page, Yes
        /// approves a review with status 1, and No rejects it with status 2. The paging state is
        /// read from the hidden fields first; a missing or non-numeric value reads as 0.
        /// </summary>
        protected void rpt_coursesReview_ItemCommand(object source, RepeaterCommandEventArgs e)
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
                    string courseId = e.CommandArgument.ToString();
                    // On a parse failure Course_Id becomes 0 and the redirect still happens.
                    Int32.TryParse(courseId, out Course_Id);
                    // The session values are written before Response.Redirect, because the default
                    // redirect ends the request.
                    Session["Highlight"] = "coursereviewpage";
                    Session["PageReview"] = "coursesreview";
                    Response.Redirect("/coursereviewaprrovaldetails/" + Course_Id);
                }
                else if (e.CommandName.Equals("Yes"))
                {


                    string val = e.CommandArgument.ToString();
                    // CommandArgument is a '|'-separated list in which the first part is the
                    // course id and the fourth is the review id; the parts between are not read.
                    // Fewer than four parts throws.
                    string[] words = val.Split('|');
                    objplcoursereview.Course_Id = Convert.ToInt32(words[0].ToString());
                    objplcoursereview.CourseReview_Id = Convert.ToInt32(words[3].ToString());
                    objplcoursereview.ApprovalStatus = 1;
                    objplcoursereview.ApprovedDate = DateTime.Now;
                    // The list reloads only when the update returns a positive result; otherwise
                    // the rows stay as rendered.
                    int result = objcoursereview.SetApprovalStatus(objplcoursereview);
                    if (result > 0)
                    {
                        // A 0 from the hidden field is treated as page 1.
                        if (currentPage == 0)
                            currentPage = 1;
                        if (currentPage == lastPage)
                        {
                            // On the last page, lastRecSoFar compares the rows on the earlier
                            // pages with the total. Example: with 21 records and 3 pages, 10 * 2 -
                            // 21 = -1, so the last page held one row. After this review leaves the
                            // pending list, the view steps back to page 2. A value of +1 is
                            // accepted as well.
                            lastRecSoFar = (PageSize * (pagingTotal - 1)) - recordCount;
                            if (lastRecSoFar == 1 || lastRecSoFar == -1)
                            {
                                currentPage = lastPage - 1;
                                hf_currentPage.Value = currentPage.ToString();
                                // PopulatePager overwrites hf_LastPage again from the fresh count
                                // during the reload below.
                                hf_LastPage.Value = currentPage.ToString();
                            }
                        }
                        // The acted-on ids are cleared from the shared parameter object so the
                        // reload below does not carry them into the query; a selected course sets
                        // Course_Id again.
                        objplcoursereview.CourseReview_Id = -1;
                        objplcoursereview.Course_Id = 0;
                        // While the placeholder is shown, the unfiltered list reloads; otherwise
                        // only the selected course's reviews reload.
                        if (ddlCourses.SelectedItem.Text != "Select")
                        {
                            GetCourseReviewBasedOnSelection(currentPage);
                        }
                        else
                        {
                            GetCourseReviewForApproval(currentPage);
                        }
                    }
                }
                else if (e.CommandName.Equals("No"))
                {
                    // Same flow as the Yes branch, but it writes status 2.
                    string val = e.CommandArgument.ToString();
                    string[] words = val.Split('|');
                    objplcoursereview.Course_Id = Convert.ToInt32(words[0].ToString());
                    objplcoursereview.CourseReview_Id = Convert.ToInt32(words[3].ToString());
                    objplcoursereview.ApprovalStatus = 2;
                    objplcoursereview.ApprovedDate = DateTime.Now;
                    int result = objcoursereview.SetApprovalStatus(objplcoursereview);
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
                        objplcoursereview.CourseReview_Id = -1;
                        objplcoursereview.Course_Id = 0;
                        if (ddlCourses.SelectedItem.Text != "Select")
                        {
                            GetCourseReviewBasedOnSelection(currentPage);
                        }
                        else
                        {
                            GetCourseReviewForApproval(currentPage);
                        }
                    }
                }
            }


        }

        /// <summary>
        /// For each bound row whose ReviewDescription is empty, moves LinkButton1 right with a left
        /// padding of 330px. The row is taken from the DataView at the item's index, which is the
        /// row that item was bound to.
        /// </summary>
        protected void rpt_coursesReview_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            LinkButton LinkButton1 = (LinkButton)e.Item.FindControl("LinkButton1");
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ReviewDescription"].ToString() == "")
            {
                LinkButton1.Attributes.Add("style", "padding-left:330px");
            }
        }
        

        #region CheckValidPage
        /// <summary>
        /// Allows the request only when the session holds an admin account with a positive id.
        /// Otherwise it redirects to /adminlogin with endResponse true, which stops the request, so
        /// the false return is normally not reached.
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
        /// Reads the admin account stored in session. When none is stored it returns a new instance
        /// instead of null, so callers can read AdminUser_Id without a null check.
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
        /// Turns a title into a lower-case slug by joining its runs of word characters with
        /// hyphens, stopping before the first run that would push the length past maxLength. The
        /// hyphen is not counted in that check, but the trailing hyphen is removed, so for a
        /// non-negative maxLength the result is at most maxLength long. Example with maxLength 10:
        /// "Hello World Foo" gives "hello-" after the first run, then 6 + 5 &gt; 10 stops, and the
        /// result is "hello". A title with no word characters returns an empty string.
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
                    // A first run longer than maxLength is cut to maxLength characters, so the
                    // slug is not empty.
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
        /// Builds the numbered page buttons around currentPage and stores the page count in
        /// hf_LastPage and the total in hf_recordCount for later postbacks. The count is the
        /// ceiling of recordCount / PageSize: 23 records give 2.3, so 3 pages. Pages 1 to 4 show
        /// buttons 1 to min(5, pageCount). Later pages show currentPage - 2 to currentPage + 2,
        /// shifted left on the last two pages and capped at pageCount. With 9 pages, page 6 shows
        /// 4–8 and both page 8 and page 9 show 5–9.
        /// </summary>
        private void PopulatePager(int recordCount, int currentPage)
        {
            
            double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            hf_LastPage.Value = pageCount.ToString();
            hf_recordCount.Value = recordCount.ToString();
            List<ListItem> pages = new List<ListItem>();
            int startIndex = 1;
            int endIndex = 1;
            // Zero pages skips this block and binds an empty list.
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
                    // The third ListItem argument is Enabled, so only the current page's button is
                    // disabled.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != currentPage));

                }
                // With one page the window is a single button, so Next and Last are switched off
                // here. Handlers that style the buttons after loading set them again.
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
        /// Handles a click on a numbered pager button whose CommandArgument is the page number;
        /// int.Parse throws on anything else. The list reloads first because that refreshes
        /// hf_LastPage, and only then are the navigation buttons styled. Page 1 disables First and
        /// Previous, the last page disables Next and Last, and any other page enables all four.
        /// </summary>
        protected void Page_Changed(object sender, EventArgs e)
        {
            int lastRecordIndex;

            int pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            if (ddlCourses.SelectedItem.Text != "Select")
            {
                GetCourseReviewBasedOnSelection(pageIndex);
            }
            else
            {
                GetCourseReviewForApproval(pageIndex);
            }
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



        /// <summary>
        /// Reloads page 1 under the current filter and disables First and Previous.
        /// </summary>
        protected void lb_First_Click(object sender, EventArgs e)
        {
            if (ddlCourses.SelectedItem.Text != "Select")
            {
                GetCourseReviewBasedOnSelection(1); 
            }
            else
            {
                GetCourseReviewForApproval(1); 
            }
            hf_currentPage.Value = "1";

            FirstAndPrevious();

        }

        /// <summary>
        /// Moves one page back from hf_currentPage, never below 1; a missing value counts as page
        /// 1. Example: page 3 becomes 2 and all four buttons are enabled, while page 2 becomes 1
        /// and First and Previous are disabled. Here the buttons are styled before the reload, so
        /// PopulatePager's single-page switch-off is applied last.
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
            if (ddlCourses.SelectedItem.Text != "Select")
            {
                GetCourseReviewBasedOnSelection(currentPage); 
            }
            else
            {
                GetCourseReviewForApproval(currentPage); 
            }
            hf_currentPage.Value = currentPage.ToString();

        }

        /// <summary>
        /// Moves one page forward, never past hf_LastPage; a 0 in hf_currentPage is first raised to
        /// 1. Example with 5 pages: page 4 becomes 5 and disables Next and Last, while page 5 stays
        /// at 5.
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
            if (ddlCourses.SelectedItem.Text != "Select")
            {
                GetCourseReviewBasedOnSelection(currentPage); 
            }
            else
            {
                GetCourseReviewForApproval(currentPage);
            }
            hf_currentPage.Value = currentPage.ToString();
        }

        /// <summary>
        /// Jumps to the page stored in hf_LastPage by the last pager build; an empty field yields
        /// 0, which is passed on as the page index.
        /// </summary>
        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int lastRecordIndex;
            Int32.TryParse(hf_LastPage.Value, out lastRecordIndex);
            LastAndNext();
            if (ddlCourses.SelectedItem.Text != "Select")
            {
                GetCourseReviewBasedOnSelection(lastRecordIndex); 
            }
            else
            {
                GetCourseReviewForApproval(lastRecordIndex); 
            }
            hf_currentPage.Value = lastRecordIndex.ToString();
        }

        /// <summary>
        /// Styles the navigation for page 1. Next and Last are enabled in the accent colour with a
        /// pointer cursor, and First and Previous are disabled in black with the default cursor.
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
        /// Mirror of FirstAndPrevious for the last page: Next and Last are disabled, and First and
        /// Previous are enabled.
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
        /// Enables all four navigation buttons for a page between the first and the last.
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

        #region dropdownlist

        /// <summary>
        /// Restarts at page 1 whenever the course filter changes; the placeholder value "0" loads
        /// the unfiltered list. The button state then follows hf_LastPage as just set by
        /// PopulatePager. More than one page disables only First and Previous, and exactly one page
        /// disables all four. When the query returns no rows, PopulatePager is not called, so
        /// hf_LastPage still holds the count from the previous load.
        /// </summary>
        protected void ddlCourses_SelectedIndexChanged(object sender, EventArgs e)
        {

            hf_currentPage.Value = "1";
            if (ddlCourses.SelectedItem.Value == "0")
            {
                GetCourseReviewForApproval(1); // get all records
            }
            else
            {
                GetCourseReviewBasedOnSelection(1); // get selected item records
            }

            int lastRecordIndex = 0;
            Int32.TryParse(hf_LastPage.Value, out lastRecordIndex);
            if (lastRecordIndex > 1)
            {
                FirstAndPrevious();
            }
            else if (lastRecordIndex == 1)
            {
                lb_Previous.Enabled = false;
                lb_Previous.Style.Add("color", "black");
                lb_Previous.Style.Add("cursor", "default");
                lb_First.Enabled = false;
                lb_First.Style.Add("color", "black");
                lb_First.Style.Add("cursor", "default");
                lb_Next.Enabled = false;
                lb_Next.Style.Add("color", "black");
                lb_Next.Style.Add("cursor", "default");
                lb_Last.Enabled = false;
                lb_Last.Style.Add("color", "black");
                lb_Last.Style.Add("cursor", "default");
            }
        }

        /// <summary>
        /// Loads one page of pending reviews for the course selected in the dropdown by putting its
        /// value into the shared parameter object's Course_Id. Convert.ToInt32 throws if the
        /// selected value is not a number. With no selected item, or with no rows returned, the
        /// list is hidden and the no-courses message is shown.
        /// </summary>
        private void GetCourseReviewBasedOnSelection(int pageIndex)
        {
            int recordCount = 0;
            objplcoursereview.PageIndex = pageIndex;
            objplcoursereview.PageSize = PageSize;
            if (ddlCourses.SelectedItem != null)
            {
                objplcoursereview.ApprovalStatus = 0; // Pending For Approval
                objplcoursereview.Course_Id = Convert.ToInt32(ddlCourses.SelectedItem.Value);
                DataSet ds = objcoursereview.GetCourseReviews(objplcoursereview);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    Int32.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);
                    viewCourses.Style.Add("display", "block");
                    viewCoursesnone.Style.Add("display", "none");
                    rpt_coursesReview.DataSource = ds.Tables[0].DefaultView;
                    rpt_coursesReview.DataBind();
                    PopulatePager(recordCount, pageIndex);
                }
                else
                {
                    viewCourses.Style.Add("display", "none");
                    viewCoursesnone.Style.Add("display", "block");
                    viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
                }
            }
            else
            {
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }

        /// <summary>
        /// Fills the course filter from the pending reviews themselves. It runs the same query
        /// method as the list, before any page index or size is set on the parameter object, and
        /// reduces the result to distinct Course_Id and Title pairs with DataView.ToTable(true,
        /// ...).
        /// </summary>
        private void binddropdownlist()
        {
            objplcoursereview.ApprovalStatus = 0; // Pending For Approval
            DataSet ds = objcoursereview.GetCourseReviews(objplcoursereview);
            DataTable dt = ds.Tables[0];
            DataView dv = new DataView(dt);
            DataTable dtq = dv.ToTable(true, "Course_Id", "Title");
            ddlCourses.DataSource = dtq;
            ddlCourses.DataTextField = "Title";
            ddlCourses.DataValueField = "Course_Id";
            ddlCourses.DataBind();
            // The placeholder goes in after binding at index 0, so it is selected by default; the
            // handlers treat its text "Select" and value "0" as no filter.
            ddlCourses.Items.Insert(0, new ListItem("Select", "0"));
        }

        #endregion
    }
}
