/*
 * Shows an admin list of course reviews that are already approved or rejected, ten per page, and
 * lets the admin switch a review between the two statuses. Page_Load checks the admin session,
 * fills the course drop-down and binds page 1. After that, the drop-down, the radio list and the
 * pager buttons each send the request to one of three loaders: unfiltered, by course, or by
 * status. Each loader binds the repeater and calls PopulatePager when rows come back. The current
 * and last page numbers travel between postbacks in hidden fields, and a single shared parameter
 * object carries the paging, course and status values into every query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text.RegularExpressions;
using System.Text;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex.admin
{
    public partial class reviewsapprovedrejected : System.Web.UI.Page
    {
        /// <summary>
        /// Set from the "Course" command argument just before the redirect to the details page.
        /// </summary>
        private int Course_Id = 0;
        private string Email = string.Empty;
        /// <summary>
        /// Rows per page, sent with every query and used to turn a record count into a page count;
        /// for example, 23 records give 3 pages.
        /// </summary>
        private int PageSize = 10;
        /// <summary>
        /// Runs the unfiltered and per-course queries and supplies the rows for the course
        /// drop-down.
        /// </summary>
        BLAdmin objblcourses = new BLAdmin();
        /// <summary>
        /// Writes approval status changes and runs the query filtered by status.
        /// </summary>
        BLCourseReview objcoursereview = new BLCourseReview();
        /// <summary>
        /// Shared by every query and command in a request, so values set by one call, such as
        /// Course_Id or ApprovalStatus, stay in place for the next call unless they are
        /// overwritten.
        /// </summary>
        PLCourseReview objplcoursereview = new PLCourseReview();
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Course Reviews Approved Rejected - Admin";
            // Callers without an admin session are redirected here, so nothing is bound for them.
            if (IsPageValidRequest())
            {
                // Only the first GET binds here; on postbacks the event handlers pick the page and
                // the filter to bind.
                if (!this.Page.IsPostBack)
                {
                    // Filled before the first load so the "Select" entry sits at index 0, which
                    // the pager handlers compare against.
                    binddropdownlist();
                    GetCourseReviewForApproval(1);
                }
            }
        }
        /// <summary>
        /// CommandArgument holds "id,title" and CommandName the admin sub-path. For example,
        /// "42,Intro to C#" with CommandName "course" redirects to
        /// /admin/course/intro-to-c/42?via=browse. A comma inside the title ends the title at that
        /// comma.
        /// </summary>
        protected void LinkButton1_click(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            String[] words = lb.CommandArgument.Split(',');
            String title = words[1];
            String url = RebuildUrl(title, 300);
            String page = lb.CommandName;
            int courseid = Convert.ToInt32(words[0]);
            string backview = "?via=browse";
            Response.Redirect("/admin/" + page + "/" + url + "/" + courseid + backview);
        }
        /// <summary>
        /// To get all the courses
        /// </summary>
        /// <param name="pageindex"></param>
        private void GetCourseReviewForApproval(int pageIndex)
        {
            // A status chosen in the radio list keeps filtering the pages.
            if (rdaction.SelectedItem != null)
            {
                reviewsapprovedorrejected(pageIndex, rdaction.SelectedItem.Text);
                return;
            }
            // A parse failure leaves the count at 0, and the pager then gets no page links.
            int RecordCount = 0;
            objplcoursereview.PageIndex = pageIndex;
            objplcoursereview.PageSize = PageSize;
            // The course filter comes from whatever Course_Id the shared parameter object holds at
            // this point.
            DataSet ds = objblcourses.GetCourseReviewsapprovedrejected(objplcoursereview);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // The total across all pages is read from the first row's RecordCount column, not
                // from the number of rows returned.
                int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out RecordCount);
                // The list and the "none" panel are swapped through inline display styles, so
                // exactly one of them is shown.
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");
                rpt_coursesReview.DataSource = ds.Tables[0].DefaultView;
                rpt_coursesReview.DataBind();
                // Runs after the bind because it rewrites hf_LastPage, which the pager handlers
                // read next.
                PopulatePager(RecordCount, pageIndex);
            }
            else
            {
                // With no rows the pager is not rebuilt, so hf_LastPage keeps the value from the
                // previous bind.
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }
        /// <summary>
        /// Used to update the Approval Status
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rpt_coursesReview_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Only data rows carry the buttons handled here, so header and footer commands are
            // ignored.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                //check type...
                string type = hf_type.Value;
                string myValue = string.Empty;

                // Page state comes from the hidden fields written by earlier binds; empty or
                // non-numeric values parse as 0.
                int currentPage, LastPage, RecordCount;
                int.TryParse(hf_currentPage.Value, out currentPage);
                int.TryParse(hf_LastPage.Value, out LastPage);
                int.TryParse(hf_recordCount.Value, out RecordCount);

                 double i = (double)((decimal)RecordCount / Convert.ToDecimal(PageSize));
                 int count = LastPage;

                // Session keys tell the details page which menu to highlight and which list to
                // return to; Response.Redirect then ends the response.
                if (e.CommandName == "Course")
                {
                    string Course = e.CommandArgument.ToString();
                    int.TryParse(Course, out Course_Id);
                    Session["Highlight"] = "courseapproverejectedpage";
                    Session["PageReview"] = "approvedrejectedreviews";
                    Response.Redirect("/coursereviewaprrovaldetails/" + Course_Id);
                }
                else if (e.CommandName.Equals("Yes"))
                {
                    // The argument is pipe-separated: field 0 is the course id and field 3 the
                    // review id, and the middle fields are not read. Convert.ToInt32 throws on a
                    // non-numeric field.
                    string[] args = e.CommandArgument.ToString().Split('|');
                    objplcoursereview.Course_Id = Convert.ToInt32(args[0].ToString());
                    objplcoursereview.CourseReview_Id = Convert.ToInt32(args[3].ToString());
                    // 1 means approved and 2 rejected, the same codes that ItemDataBound turns
                    // into labels.
                    objplcoursereview.ApprovalStatus = 1;
                    objplcoursereview.ApprovedDate = DateTime.Now;
                    int result = objcoursereview.SetApprovalStatus(objplcoursereview);
                    // The list is rebound only when SetApprovalStatus reports more than zero.
                    if (result > 0)
                    {
                        // An empty page field is treated as page 1.
                        if (currentPage == 0)
                            currentPage = 1;

                        // On the last page, c compares the rows before that page with the record
                        // count. For example, with PageSize 10, LastPage 3 and RecordCount 21, c =
                        // 20 - 21 = -1, so the view steps back to page 2 and both hidden fields
                        // are set to 2.
                        if (currentPage == LastPage )
                        {
                            int c = (PageSize * (count - 1)) - RecordCount;

                            if (c == 1 || c == -1)
                            {
                                currentPage = LastPage - 1;
                                hf_currentPage.Value = currentPage.ToString();
                                hf_LastPage.Value = currentPage.ToString();
                            }
                        }

                            // The ids of the review just updated are cleared, so the reload below
                            // is not sent with them.
                            objplcoursereview.CourseReview_Id = -1;
                            objplcoursereview.Course_Id = 0;


                            // A chosen status filter is rebound as it is. Otherwise the "Select"
                            // entry means no course filter, so the unfiltered query is used.
                            if (rdaction.SelectedItem != null)
                            {
                                reviewsapprovedorrejected(currentPage, rdaction.SelectedItem.Text);
                            }
                            else if (ddlCourses.SelectedItem.Text != "Select")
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
                    
                    // Mirrors the "Yes" branch but stores status 2.
                    string[] args = e.CommandArgument.ToString().Split('|');
                    objplcoursereview.Course_Id = Convert.ToInt32(args[0].ToString());
                    objplcoursereview.CourseReview_Id = Convert.ToInt32(args[3].ToString());
                    objplcoursereview.ApprovalStatus = 2;
                    objplcoursereview.ApprovedDate = DateTime.Now;
                    int result = objcoursereview.SetApprovalStatus(objplcoursereview);
                    if (result > 0)
                    {
                        if (currentPage == 0)
                            currentPage = 1;

                        if (currentPage == LastPage)
                        {
                            int c = (PageSize * (count - 1)) - RecordCount;

                            if (c == 1 || c == -1)
                            {
                                currentPage = LastPage - 1;
                                hf_currentPage.Value = currentPage.ToString();
                                hf_LastPage.Value = currentPage.ToString();
                            }
                        }

                        // Same reset and reload order as in the "Yes" branch.
                        objplcoursereview.CourseReview_Id = -1;
                        objplcoursereview.Course_Id = 0;


                        if (rdaction.SelectedItem != null)
                        {
                            reviewsapprovedorrejected(currentPage, rdaction.SelectedItem.Text);
                        }
                        else if (ddlCourses.SelectedItem.Text != "Select")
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
        /// The status label is set from the row's ApprovalStatus; values other than 1 or 2 leave
        /// the label text from the markup.
        /// </summary>
        protected void rpt_coursesReview_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            Label lblcurrentstatus = (Label)e.Item.FindControl("lblcurrentstatus");
            // DataView[ItemIndex] is the same row as DataItem because the repeater is bound to
            // DefaultView in its own order.
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ApprovalStatus"].ToString() == "1")
            {
                lblcurrentstatus.Text = "Approved";
            }
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ApprovalStatus"].ToString() == "2")
            {
                lblcurrentstatus.Text = "Rejected";
            }
            LinkButton lb1 = (LinkButton)e.Item.FindControl("LinkButton1");
            // A review with an empty description gets its LinkButton1 pushed right by 330px of
            // left padding.
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ReviewDescription"].ToString() == "")
            {
                lb1.Attributes.Add("style", "padding-left:330px");
            }
        }
        /// <summary>
        /// An AdminUser_Id above 0 counts as logged in; otherwise Redirect with endResponse true
        /// stops the page.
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
        /// A missing session entry gives a fresh account object instead of null, so callers can
        /// read AdminUser_Id directly.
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
        /// <summary>
        /// Builds a lowercase slug from runs of word characters joined by hyphens. It stops at the
        /// first word that would push the length past maxLength, so later shorter words are
        /// dropped. For example, "Intro to C#" gives "intro-to-c", and an empty title gives "".
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder stab = new StringBuilder("");
            bool isMax = false;

            while (m.Success && !isMax)
            {
                // The length test leaves out the hyphen to be appended, so the slug can reach
                // maxLength + 1 characters before the trailing hyphen is trimmed.
                if (stab.Length + m.Value.Length <= maxLength)
                {
                    stab.Append(m.Value + "-");
                }
                else
                {
                    isMax = true;
                    // A first word longer than maxLength is cut to maxLength characters, so the
                    // slug is never empty when the title has a word.
                    if (stab.Length == 0) //If no words are added.
                        stab.Append(m.Value.Substring(0, maxLength));
                }

                m = m.NextMatch();
            }

            if (stab.Length > 0 && stab[stab.Length - 1] == '-') //Remove the last '-'
                stab.Remove(stab.Length - 1, 1);

            return stab.ToString();
        }

        private void PopulatePager(int recordCount, int currentPage)
        {

            // Decimal division before Ceiling keeps the fractional part; 23 records give 2.3,
            // which rounds up to 3 pages.
            double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            // Stored so that Next, Last, Page_Changed and the dropdown handlers can tell where the
            // last page is.
            hf_LastPage.Value = pageCount.ToString();
            List<ListItem> pages = new List<ListItem>();

            int startIndex = 1, endIndex = 1;
            // Zero records give zero pages, so the pager is bound with no items.
            if (pageCount > startIndex || pageCount == startIndex)
            {
                switch (currentPage)
                {
                    // Pages 1 to 4 show links 1 up to 5, or up to pageCount when there are fewer.
                    case 1: startIndex = 1; if (pageCount > 5) { endIndex = 5; } else endIndex = pageCount; break;
                    case 2: startIndex = 1; if (pageCount > 5) { endIndex = 5; } else endIndex = pageCount; break;
                    case 3: startIndex = 1; if (pageCount > 5) { endIndex = 5; } else endIndex = pageCount; break;
                    case 4: startIndex = 1; if (pageCount > 5) { endIndex = 5; } else endIndex = pageCount; break;
                    // Later pages centre a five-link window on the current page and shift it left
                    // near the end. Page 8 of 12 shows 6 to 10, page 11 shows 8 to 12, and page 12
                    // shows 8 to 12.
                    default: if (currentPage == pageCount - 1)
                            startIndex = currentPage - 3;
                        else if (currentPage == pageCount) startIndex = currentPage - 4;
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
                    // The third argument disables the link for the page already shown.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != currentPage));
                }
                // A window of one link disables Next and Last.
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
            // The pager item's CommandArgument holds its page number.
            int pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            // Only the course choice is tested here; a chosen status still takes effect because
            // GetCourseReviewForApproval sends the request on to the status loader.
            if (ddlCourses.SelectedItem.Text != "Select")
            {
                GetCourseReviewBasedOnSelection(pageIndex);
            }
            else{
                GetCourseReviewForApproval(pageIndex); 
            }
            hf_currentPage.Value = pageIndex.ToString();

            //first and last...
            int LastPage; 
            // Read after the load, so a bind that returned rows has already refreshed it.
            int.TryParse(hf_LastPage.Value, out LastPage);

            if (pageIndex == 1)
            {
                FirstAndPrevious();
            }
            else if (pageIndex == LastPage)
            {
                LastAndNext();
            }
            else
            {
                common();
            }
        }
        /// <summary>
        /// Binds page 1 and puts the arrows into the first-page state.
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

        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            // An empty page field is treated as page 1, and the page never drops below 1.
            int currentPage;
            int.TryParse(hf_currentPage.Value, out currentPage);
            if (currentPage == 0)
                currentPage = 1;

            if (currentPage > 1)
                currentPage--;

            // The arrow state is set before the bind here, from the target page alone.
            if (currentPage == 1)
                FirstAndPrevious();
            else common();

            if (ddlCourses.SelectedItem.Text != "Select")
            {
                GetCourseReviewBasedOnSelection(currentPage);
            }
            else{
                GetCourseReviewForApproval(currentPage);
            }
            hf_currentPage.Value = currentPage.ToString();
        }

        protected void lb_Next_Click(object sender, EventArgs e)
        {
            // LastPage comes from the previous bind, so Next never moves past the last page that
            // was known then.
            int currentPage, LastPage;
            int.TryParse(hf_currentPage.Value, out currentPage);
            int.TryParse(hf_LastPage.Value, out LastPage);

            if (currentPage == 0)
                currentPage += 1;

            if (currentPage < LastPage)
                currentPage += 1;


            // Reaching the last page disables Next and Last.
            if (currentPage == LastPage)
                LastAndNext();
            else common();

            if (ddlCourses.SelectedItem.Text != "Select")
            {
                GetCourseReviewBasedOnSelection(currentPage);
            }
            else
                GetCourseReviewForApproval(currentPage); 

            hf_currentPage.Value = currentPage.ToString();

        }
        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int LastPage;
            // An empty or non-numeric hidden field gives 0, and that value is passed straight to
            // the loader.
            int.TryParse(hf_LastPage.Value, out LastPage);
            LastAndNext();
            if (ddlCourses.SelectedItem.Text != "Select")
            {
                GetCourseReviewBasedOnSelection(LastPage);
            }
            else
            {
                GetCourseReviewForApproval(LastPage); 
            }
            hf_currentPage.Value = LastPage.ToString();
        }


        /// <summary>
        /// Arrow state for page 1: First and Previous are disabled and black, while Next and Last
        /// are active in the accent colour.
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
        /// Arrow state for the last page, the reverse of FirstAndPrevious.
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
        /// Arrow state for a middle page: all four arrows are active.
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

        protected void ddlCourses_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status filter is cleared first, because GetCourseReviewForApproval would
            // otherwise send the request to the status loader.
            rdaction.ClearSelection();
            hf_currentPage.Value = "1";
            // "0" is the value of the "Select" entry added in binddropdownlist, so choosing it
            // returns to the unfiltered list.
            if (ddlCourses.SelectedItem.Value == "0")
            {
                GetCourseReviewForApproval(1);
            }
            else
            {
                GetCourseReviewBasedOnSelection(1);
            }
            int LastPage = 0;
            int.TryParse(hf_LastPage.Value, out LastPage);
            // More than one page gives the first-page arrow state; exactly one page disables all
            // four arrows.
            if (LastPage > 1)
            {
                FirstAndPrevious();
            }
            else if(LastPage == 1)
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
        /// To get all the courses
        /// </summary>
        /// <param name="pageindex"></param>
        private void GetCourseReviewBasedOnSelection(int pageIndex)
        {
            int RecordCount = 0;
            objplcoursereview.PageIndex = pageIndex;
            objplcoursereview.PageSize = PageSize;
            // The drop-down value becomes the Course_Id filter for the shared query.
            if (ddlCourses.SelectedItem != null)
            {
                objplcoursereview.Course_Id = Convert.ToInt32(ddlCourses.SelectedItem.Value);
                DataSet ds = objblcourses.GetCourseReviewsapprovedrejected(objplcoursereview);
                // When the query returns no rows, neither the view nor the pager is changed here.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out RecordCount);
                    viewCourses.Style.Add("display", "block");
                    viewCoursesnone.Style.Add("display", "none");
                    rpt_coursesReview.DataSource = ds.Tables[0].DefaultView;
                    rpt_coursesReview.DataBind();
                    PopulatePager(RecordCount, pageIndex);
                }
            }
            else
            {
                ddlCourses.Items.Insert(0, new ListItem("Select",string.Empty));
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }

        private void binddropdownlist()
        {
            // Uses the same query as the list, so the drop-down offers only courses that appear in
            // its first result table.
            DataSet ds = objblcourses.GetCourseReviewsapprovedrejected(objplcoursereview);
            DataTable dtCustomers = ds.Tables[0];
            DataView dvCustomers = new DataView(dtCustomers);
            // ToTable with distinct set to true keeps one row per Course_Id and Title pair.
            DataTable dtDistinctCustomers = dvCustomers.ToTable(true, "Course_Id", "Title");
            ddlCourses.DataSource = dtDistinctCustomers;
            ddlCourses.DataTextField = "Title";
            ddlCourses.DataValueField = "Course_Id";
            ddlCourses.DataBind();
            // Inserted after DataBind so it stays at index 0 with the value "0".
            ddlCourses.Items.Insert(0, new ListItem("Select", "0"));
        }

        private void reviewsapprovedorrejected(int pageIndex,string selectedtext)
        {
            int RecordCount = 0;
            objplcoursereview.PageIndex = pageIndex;
            objplcoursereview.PageSize = PageSize;
            // "Accepted" maps to status 1, and any other text maps to 2.
            if (selectedtext == "Accepted")
            {
                objplcoursereview.ApprovalStatus = 1;
            }
            else
            {
                objplcoursereview.ApprovalStatus = 2;
            }
            // Goes through the review component rather than the admin one; Course_Id is not reset
            // here, so it keeps its last value.
            DataSet ds = objcoursereview.GetCourseReviews(objplcoursereview);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out RecordCount);
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");
                rpt_coursesReview.DataSource = ds.Tables[0].DefaultView;
                rpt_coursesReview.DataBind();
                PopulatePager(RecordCount, pageIndex);
            }
            else
            {
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }

        protected void rdaction_SelectedIndexChanged(object sender, EventArgs e)
        {
            string myselectedText = rdaction.SelectedItem.Text;
            // The drop-down is reset to "Select" so the pager handlers fall through to
            // GetCourseReviewForApproval, which keeps the status filter applied.
            ddlCourses.SelectedIndex = 0;
            hf_currentPage.Value = "1";
            reviewsapprovedorrejected(1, myselectedText);
            int LastPage = 0;
            int.TryParse(hf_LastPage.Value, out LastPage);
            // Same arrow setup as the course drop-down handler, read from the hidden field after
            // the load.
            if (LastPage > 1)
            {
                FirstAndPrevious();
            }
            else if (LastPage == 1)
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
         
       
    }
}
