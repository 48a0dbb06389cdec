/*
 * Lets a signed-in admin page through teacher feedback, switch each item between approved and
 * rejected, and choose which items are active. The list comes from one of three BLAdmin queries.
 * Until the rdaction radio list has a selection it is the default history; after that,
 * feedbackacceptorreject loads the accepted or the rejected list. Both binders call PopulatePager,
 * which writes the page count and record count into hidden fields. The navigation handlers and the
 * approve/reject handler read those fields back on the next postback, and hf_currentPage holds the
 * page on screen. FirstAndPrevious, LastAndNext and common set the enabled state and colours of
 * the four navigation links.
 */
#region References...
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Net.Mail;
using ZennoRio;
using BLWelbefen;
using System.Data.OleDb;
using System.Web.Configuration;
using ZennoRio.classes;
using BLWelbefen.classes;
using System.Text.RegularExpressions;
#endregion
namespace TaldaNex.admin
{
    /// <summary>
    /// This class contains methods to bind teachers to approve, and also let the admin
    /// approve or reject the particular teacher.
    /// </summary>
    public partial class teacherapprovedrejectedfeedbacks : System.Web.UI.Page
    {
        #region Global Declarations
        /// <summary>
        /// Create instance to BL Admin Class
        /// </summary>
        BLAdmin objblcourses = new BLAdmin();
        /// <summary>
        /// Rows requested per page. It is passed to every list query and is the divisor in the
        /// page-count arithmetic of PopulatePager and of the approve/reject handler, so changing it
        /// changes all three together.
        /// </summary>
        int PageSize = 10;
        /// <summary>
        /// Holds the feedback id parsed from a Course command and is used to build the detail-page
        /// address.
        /// </summary>
        int id = 0;
        #endregion
        /// <summary>
        /// Page_Load event  calls when page loads first time.
        /// we bind all teachers for approve
        /// here we check user Page validation
        /// we set page title.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // IsPageValidRequest redirects to the admin login and ends the response when no admin
            // is in session, so nothing below runs for anonymous requests.
            if (IsPageValidRequest())
            {
                // Binding happens only on the first request. On postbacks the event handlers
                // rebind whichever page they need.
                if (!this.Page.IsPostBack)
                {
                    // Fills lbl_activecount with the number of feedback items currently marked
                    // active.
                    GetActiveCount();
                    this.Page.Title = "Feedback History - Admin";
                    // Starts on page 1 of the default history, because no rdaction item is
                    // selected yet.
                    GetFeedbackForApproval(1);
                }
            }
        }
        #region UserDefined Methods
        /// <summary>
        /// GetTeachersForApproval method calls when we bind teachers to approve.
        /// </summary>
        /// <param name="pageIndex"></param>
        private void GetFeedbackForApproval(int pageIndex)
        {
            // Stays 0 if RecordCount cannot be parsed. PopulatePager then computes 0 pages and
            // binds an empty pager.
            int totalRecordCount = 0;
            //Set values to pl for paging
           DataSet dsfeedba = objblcourses.TeachersFeedbackForApprovalRejected(pageIndex, PageSize);
            // The row count of the first table decides between the list and the empty message. A
            // null DataSet also takes the empty branch.
            if (dsfeedba != null && dsfeedba.Tables[0].Rows.Count > 0)
            {

                // The total across all pages is read from the first row's RecordCount column, not
                // from the rows returned, which number at most PageSize.
                int.TryParse(dsfeedba.Tables[0].Rows[0]["RecordCount"].ToString(), out totalRecordCount);
            //If dataset not empty
                viewCourses.Style.Add("display", "block");
                // Only one of viewCourses and viewCoursesnone is shown. Both display values are
                // set each time, so whichever was shown before is switched off.
                viewCoursesnone.Style.Add("display", "none");
                // Bound to the table's DefaultView, so each item in rptfeedback_ItemDataBound
                // carries a DataRowView.
                rptfeedback.DataSource = dsfeedba.Tables[0].DefaultView;
                rptfeedback.DataBind();
                // PopulatePager also refreshes hf_LastPage and hf_recordCount, which the paging
                // and approve/reject handlers read back on the next postback.
                PopulatePager(totalRecordCount, pageIndex);            
            }
            else
            {
                //if dataset is empty
                viewCourses.Style.Add("display", "none");
                // hf_LastPage and hf_recordCount are not touched here, so they keep the values
                // from the last non-empty bind.
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }

        /// <summary>
        /// Approve or reject totally disturbs the sequence of pages,so identify that also
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void rpt_rptfeedback_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Header, footer and separator commands are ignored; only data rows carry a feedback
            // id.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                string type = hf_type.Value;
                string strmessage = string.Empty;
                int currentpageindex = 0;
                // Hidden fields hold the paging state across postbacks. An empty or non-numeric
                // value parses to 0, which the branches below treat as page 1.
                int.TryParse(hf_currentPage.Value, out currentpageindex);
                int lastpageindex = 0;
                int.TryParse(hf_LastPage.Value, out lastpageindex);
                int recordcount = 0;
                int.TryParse(hf_recordCount.Value, out recordcount);
                // fullpages is the number of completely filled pages, found by truncating the
                // division. For example, 21 records at 10 per page give 2.1, so fullpages is 2.
                double ab = (double)(Convert.ToDecimal(recordcount) / Convert.ToDecimal(PageSize));
                int fullpages = (int)ab;
                //showing COurse
                //collecting course id
                if (e.CommandName == "Course")
                {
                    // For Course the argument is the bare feedback id. A non-numeric value leaves
                    // id at 0, and the redirect still happens.
                    string commandarg = e.CommandArgument.ToString();
                    int.TryParse(commandarg, out   id);
                    // Both session values are set before leaving, so they are already in place
                    // when the detail page is requested.
                    Session["Highlightpage"] = "listofteacherfeedbackpage";
                    Session["Feedbackpage"] = "ListOfApprovedRejectedTeacherFeedbacks";
                    // Response.Redirect without a second argument ends the current response here.
                    Response.Redirect("/admin/feedbackaprrovaldetails/" + id);
                }
                else
                {
                
                // Yes approves. The argument is a pipe-separated string whose first part is the
                // feedback id; Convert.ToInt32 throws if that part is not numeric.
                if (e.CommandName.Equals("Yes"))
                {
                    string[] commandArgument = e.CommandArgument.ToString().Split('|');
                    //Approving
                    int Id = Convert.ToInt32(commandArgument[0].ToString());
                    // Status 1 is what rptfeedback_ItemDataBound shows as Approved.
                    int approvalStatus = 1;
                    int result = objblcourses.SetApprovalStatus(Id, approvalStatus);
                    // A result of 0 or less leaves the list as it was, with no rebind and no
                    // message.
                    if (result > 0)
                    {
                        // 0 means hf_currentPage was never set, so the admin is still on the first
                        // page that Page_Load bound.
                        if (currentpageindex == 0)
                            currentpageindex = 1;
                        // Approving an item while viewing the rejected list removes it from that
                        // list. If this is the last page and it held one row, that page would be
                        // empty, so the view steps back a page. For example, 21 records at 10 per
                        // page give fullpages 2 and flag 1: page 3 held one row, so the view moves
                        // to page 2.
                        if (currentpageindex == lastpageindex && rdaction.SelectedValue == "Rejected")
                        {
                            int flag = recordcount - (PageSize * fullpages);
                            if (flag == 1 || flag == -1)
                            {
                                currentpageindex = lastpageindex - 1;
                                // Both hidden fields are lowered to the new page. The rebind below
                                // runs PopulatePager, which writes hf_LastPage again from the new
                                // record count, 20 records giving 2.
                                hf_currentPage.Value = currentpageindex.ToString();
                                hf_LastPage.Value = currentpageindex.ToString();
                            }
                        }
                 
                       
                        // With a radio item selected, the chosen list is rebound at the same page.
                        // Otherwise the default history is rebound, so the changed status appears
                        // in place.
                        if (rdaction.SelectedItem != null)
                        {
                            // Both branches call the same binder, which itself picks the accepted
                            // or rejected query from the selection.
                            if (rdaction.SelectedItem.Text == "Accepted")
                            {
                                //Calling to bind accepted teachers
                                feedbackacceptorreject(currentpageindex);
                               
                            }
                            if (rdaction.SelectedItem.Text == "Rejected")
                            {
                                //calling to bind rejected teachers
                                feedbackacceptorreject(currentpageindex);
                              
                            }
                        }
                        else
                        {
                            //default binding;
                            GetFeedbackForApproval(currentpageindex);
                        }
                    }
                }
                else if (e.CommandName.Equals("No"))
                {
                    // No rejects. The argument has the same format as for Yes, with the id as the
                    // first pipe-separated part.
                    string[] commandArgument = e.CommandArgument.ToString().Split('|');
                    //rejecting
                    int Id = Convert.ToInt32(commandArgument[0].ToString());
                    // Status 2 is what rptfeedback_ItemDataBound shows as Rejected, and it hides
                    // the active checkbox for such rows. IsActive 0 is passed to the BL call along
                    // with it.
                    int approvalStatus = 2;
                    int IsActive = 0;
                    int result = objblcourses.SetApprovalStatusforrejected(Id, approvalStatus, IsActive);
                    if (result > 0)
                    {
                        if (currentpageindex == 0)
                            currentpageindex = 1;
                        // Mirrors the approve case. Rejecting an item while viewing the accepted
                        // list may empty its last page, so the same one-row check steps back a
                        // page.
                        if (currentpageindex == lastpageindex && rdaction.SelectedValue == "Accepted")
                        {
                            int flag = recordcount - (PageSize * fullpages);
                            if (flag == 1 || flag == -1)
                            {
                                currentpageindex = lastpageindex - 1;
                                hf_currentPage.Value = currentpageindex.ToString();
                                hf_LastPage.Value = currentpageindex.ToString();
                            }
                        }
                        //Calling to bind accepted teachers
                        if (rdaction.SelectedItem != null)
                        {
                            if (rdaction.SelectedItem.Text == "Accepted")
                            {
                                //Calling to bind accepted teachers
                                feedbackacceptorreject(currentpageindex);
                               
                            }
                            if (rdaction.SelectedItem.Text == "Rejected")
                            {
                                //calling to bind rejected teachers
                                feedbackacceptorreject(currentpageindex);
                               
                            }
                        }
                        else
                        {
                            //default binding;
                            GetFeedbackForApproval(currentpageindex);
                        }
                    }
                }
              }
            }
        }
        /// <summary>
        /// Method to check user ,for valid request
        /// </summary>
        /// <returns></returns>
        private bool IsPageValidRequest()
        {
            //Check if the current user is logged in or not            
            if (LoggedAdminAccount.AdminUser_Id > 0)
            {
                //logged in...allow the user to access...no redirect required.
                return true;
            }
            else
            {
                // Redirecting with endResponse true stops the page's processing here, so no data
                // is bound for a visitor without an admin session.
                Response.Redirect("/adminlogin", true);
                return false;
            }
        }
        /// <summary>
        /// object to manage loggegd user house.
        /// 
        /// </summary>
        private LoggedAdminUserAccount LoggedAdminAccount
        {
            // Never returns null. A missing session entry yields a new LoggedAdminUserAccount, so
            // callers can read AdminUser_Id without a null check.
            get
            {
                //Getting Value
                if (Session["LoggedAdminUserAccount"] != null)
                {
                    return (LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                }
                else
                    return new LoggedAdminUserAccount();
            }
            // Stores the account under the same session key that the getter reads.
            set
            {
                //Setting Value
                Session["LoggedAdminUserAccount"] = value;
            }
        }
        /// <summary>
        /// Error rewrite methods.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public string RebuildUrl(string title, int maxLength)
        {
            //lowercase the whole string and, using regex, run a match
            //that will allow us to check for words
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            // Builds a hyphen-separated slug from the lowercase word runs of title and stops
            // before the first word that would push it past maxLength. With maxLength 10, "Intro
            // to C# 101!" yields the words intro, to, c and 101. intro- (length 6), intro-to- (9)
            // and intro-to-c- (11) are appended, 101 is refused, and trimming the hyphen gives
            // intro-to-c.
            StringBuilder sb = new StringBuilder("");
            bool isClipped = false;
            //loop through our matches, adding each to our string builder, ensuring we
            //only add up to maxLength chars
            while (m.Success && (!isClipped))
            {
                // The check counts the hyphens already written but not the one that follows this
                // word, so the slug is within maxLength once the trailing hyphen is trimmed.
                if ((sb.Length + (m.Value.Length)) <= maxLength)
                {
                    sb.Append(m.Value + "-");
                }
                else
                {
                    // Once a word is refused, no later word is tried, even a shorter one. A first
                    // word longer than maxLength is cut to its first maxLength characters, so a
                    // title with at least one word never gives an empty slug.
                    isClipped = true;
                    //if we fail at the first word (i.e. not able to append anything to sb)
                    //in the string, just add the maximum number of chars from the first word
                    if (sb.Length == 0) sb.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            //quick compatibility check, do we end in a "-"? in that case, remove it
            if (sb.Length > 0 && sb[sb.Length - 1] == '-') sb.Remove(sb.Length - 1, 1);
            //return our converted url
            return sb.ToString();
        }
        /// <summary>
        /// Populating page when data bind
        /// </summary>
        /// <param name="recordCount"></param>
        /// <param name="currentPage"></param>
        private void PopulatePager(int recordCount, int currentPage)
        {
            // The page count is the record count divided by PageSize, rounded up. For example, 23
            // records at 10 per page give 2.3, so 3 pages.
            double dblPageCount = (double)(recordCount / Convert.ToDecimal(PageSize));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            // The navigation handlers and the approve/reject handler read these hidden fields on
            // the next postback.
            hf_LastPage.Value = pageCount.ToString();
            hf_recordCount.Value = recordCount.ToString();
            List<ListItem> pages = new List<ListItem>();
            int startPageIndex = 1;
            int endPageIndex = 1;
            // The condition is pageCount >= 1. With 0 records the pager is bound to an empty list,
            // and the Next and Last links are left as they were.
            if (pageCount > startPageIndex || pageCount == startPageIndex)
            {
                // At most five page numbers are shown. Pages 1 to 4 show 1 through 5, or fewer
                // when there are fewer pages. Later pages place the current page in the window and
                // shift it left near the end so five numbers still show. With 10 pages, page 7
                // gives 5 to 9, page 9 gives 6 to 10, and page 10 gives 6 to 10.
                switch (currentPage)
                {
                    case 1:
                        startPageIndex = 1;
                        if (pageCount > 5) endPageIndex = 5; else endPageIndex = pageCount;

                        break;
                    case 2:
                        startPageIndex = 1;
                        if (pageCount > 5) endPageIndex = 5; else endPageIndex = pageCount;
                        break;
                    case 3:
                        startPageIndex = 1;
                        if (pageCount > 5) endPageIndex = 5; else endPageIndex = pageCount;
                        break;
                    case 4:
                        startPageIndex = 1;
                        if (pageCount > 5) endPageIndex = 5; else endPageIndex = pageCount;
                        break;
                    default:
                        if (currentPage == pageCount - 1) startPageIndex = currentPage - 3; else if (currentPage == pageCount) startPageIndex = currentPage - 4; else startPageIndex = currentPage - 2;
                        endPageIndex = currentPage + 2;
                        // endPageIndex is capped at pageCount, so the window never lists a page
                        // beyond the last one.
                        if (pageCount > endPageIndex) endPageIndex = currentPage + 2; else endPageIndex = pageCount;
                        break;
                }
            
                        //End Index --- // Start Index
                for (int i = startPageIndex; i <= endPageIndex; i++)
                {
                    // The third ListItem argument is Enabled. It is false only for the current
                    // page, so that entry is the one disabled number.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), (i != currentPage)));
                }
                //Checking hyperlink to disable
                if (startPageIndex == endPageIndex)
                {
                    // A window of one number means a single page of results, so Next and Last are
                    // switched off. First and Previous are left to the calling handler.
                    lb_Next.Enabled = false;
                    lb_Next.Style.Add("color", "black");
                    lb_Last.Enabled = false;
                    lb_Last.Style.Add("color", "black");
                }
            }
            //Setting DataSource to pager and binding to pager
            rptPager.DataSource = pages;
            rptPager.DataBind();
        }
        /// <summary>
        /// paging concept
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Changed(object sender, EventArgs e)
        {
            int lastpageindex = 0;
            //collecting current page index
            int pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            // Binding runs before the styling below, so hf_LastPage, which PopulatePager refreshes
            // during the bind, is current when it is compared with pageIndex.
            if (rdaction.SelectedItem != null)
            {
                if (rdaction.SelectedItem.Text == "Accepted")
                {
                    //Calling to bind accepted teachers
                    feedbackacceptorreject(pageIndex);
                }
                if (rdaction.SelectedItem.Text == "Rejected")
                {
                    //calling to bind rejected teachers
                    feedbackacceptorreject(pageIndex);
                }
            }
            else
            {
                //default binding;
                GetFeedbackForApproval(pageIndex);
            }
            // Saves the page on screen for the Previous, Next and approve/reject handlers.
            hf_currentPage.Value = pageIndex.ToString();
            int.TryParse(hf_LastPage.Value, out lastpageindex);
            // Page 1 gets the first-page styling and the last page gets the last-page styling; any
            // other page enables all four links.
            if (pageIndex == 1)
            {
                FirstAndPrevious();
            }
            else if (pageIndex == lastpageindex)
            {
                LastAndNext();
            }
            else
            {
                common();
            }
        }

        /// <summary>
        /// First link click fires when user click first page link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lb_First_Click(object sender, EventArgs e)
        {

            //Set paging defaults
            if (rdaction.SelectedItem != null)
            {
                // Uses the same binder choice as Page_Changed, always at page 1.
                if (rdaction.SelectedItem.Text == "Accepted")
                {
                    //Calling to bind accepted teachers
                    feedbackacceptorreject(1);

                }
                if (rdaction.SelectedItem.Text == "Rejected")
                {
                    //calling to bind rejected teachers
                    feedbackacceptorreject(1);

                }
            }
            else
            {
                //default binding;
                GetFeedbackForApproval(1);
            }
            // Set after binding; FirstAndPrevious then disables First and Previous.
            hf_currentPage.Value = "1";
            FirstAndPrevious();

        }

        /// <summary>
        /// previous link click fires when user click previous page link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            //set defaults or previous
            int previousPageIndex;
            // An empty hidden field means the first page, and the index never goes below 1. From
            // page 3 it goes to 2; from page 1 it stays at 1.
            int.TryParse(hf_currentPage.Value, out previousPageIndex);
            if (previousPageIndex == 0)
                previousPageIndex = 1;
            if (previousPageIndex > 1)
                previousPageIndex--;
            // Styling is set before the bind, so when only one page remains, PopulatePager still
            // switches Next and Last off afterwards.
            if (previousPageIndex == 1)
                FirstAndPrevious();
            else
                common();
            if (rdaction.SelectedItem != null)
            {
                if (rdaction.SelectedItem.Text == "Accepted")
                {
                    //Calling to bind accepted teachers
                    feedbackacceptorreject(previousPageIndex);

                }
                if (rdaction.SelectedItem.Text == "Rejected")
                {
                    //calling to bind rejected teachers
                    feedbackacceptorreject(previousPageIndex);

                }
            }
            else
            {
                //default binding;
                GetFeedbackForApproval(previousPageIndex);
            }
            // Saved after binding, so the next click starts from the page now shown.
            hf_currentPage.Value = previousPageIndex.ToString();
        }

        /// <summary>
        /// Next link click fires when user click Next page link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lb_Next_Click(object sender, EventArgs e)
        {
            //set defaults or next
            int nextPageIndex;
            // Moves forward only while below the last page. Page 2 of 3 becomes 3 and gets the
            // last-page styling; at page 3 of 3 it stays at 3.
            int.TryParse(hf_currentPage.Value, out nextPageIndex);
            int lastpageindex;
            int.TryParse(hf_LastPage.Value, out lastpageindex);
            if (nextPageIndex == 0)
                nextPageIndex++;
            if (nextPageIndex < lastpageindex)
                nextPageIndex++;
            if (nextPageIndex == lastpageindex)
                LastAndNext();
            else
                common();

            if (rdaction.SelectedItem != null)
            {
                if (rdaction.SelectedItem.Text == "Accepted")
                {
                    //Calling to bind accepted teachers
                    feedbackacceptorreject(nextPageIndex);

                }
                if (rdaction.SelectedItem.Text == "Rejected")
                {
                    //calling to bind rejected teachers
                    feedbackacceptorreject(nextPageIndex);

                }
            }
            else
            {
                //default binding;
                GetFeedbackForApproval(nextPageIndex);
            }
            hf_currentPage.Value = nextPageIndex.ToString();
        }

        /// <summary>
        /// Last link click fires when user click Last page link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lb_Last_Click(object sender, EventArgs e)
        {
            //Setting values to last page index
            int lastpageindex;
            // hf_LastPage comes from the most recent PopulatePager call. An empty value parses to
            // 0, and that value is passed to the binder as the page index.
            int.TryParse(hf_LastPage.Value, out lastpageindex);
            LastAndNext();
            if (rdaction.SelectedItem != null)
            {
                if (rdaction.SelectedItem.Text == "Accepted")
                {
                    //Calling to bind accepted teachers
                    feedbackacceptorreject(lastpageindex);

                }
                if (rdaction.SelectedItem.Text == "Rejected")
                {
                    //calling to bind rejected teachers
                    feedbackacceptorreject(lastpageindex);

                }
            }
            else
            {
                //default binding;
                GetFeedbackForApproval(lastpageindex);
            }
            hf_currentPage.Value = lastpageindex.ToString();
        }
        /// <summary>
        /// to set format when user settles in first or first page
        /// </summary>
        public void FirstAndPrevious()
        {
            // Disabled links are shown black with a default cursor and enabled ones in the accent
            // colour with a pointer. The three styling methods differ only in which pair of links
            // is disabled.
            lb_Next.Enabled = true;
            lb_Next.Style.Add("color", "#ee7c4a");
            lb_Next.Style.Add("cursor", "pointer");
            lb_Last.Enabled = true;
            lb_Last.Style.Add("color", "#ee7c4a");
            lb_Last.Style.Add("cursor", "pointer");
            lb_Previous.Enabled = false;
            lb_Previous.Style.Add("color", "black");
            lb_Previous.Style.Add("cursor","default");
            lb_First.Enabled = false;
            lb_First.Style.Add("color", "black");
            lb_First.Style.Add("cursor", "default");
        }

        /// <summary>
        /// To set format when user settles on Last or Next pages.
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
        /// To set format when user Settles in middle pages
        /// </summary>
        public void common()
        {
            // All four links are enabled, for any page between the first and the last.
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
            // The checkbox's value attribute holds the feedback id, and Convert.ToInt32 throws if
            // it is not numeric. The new checked state is sent as 1 or 0.
            HtmlInputCheckBox chkactive = (HtmlInputCheckBox)sender;
            objblcourses.updateactivestatus(Convert.ToInt32(chkactive.Value), chkactive.Checked ? 1 : 0);
            // Only the count label is refreshed; the list is not rebound, since the checkbox
            // already shows the new state.
            GetActiveCount();
        }

        /// <summary>
        /// The number of active testimonials (GetTeacherFeedbackactivecount).
        /// </summary>
        private void GetActiveCount()
        {
            DataSet ds = objblcourses.TeacherActivecount();
            // The label is left unchanged when no table or no row comes back.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                lbl_activecount.Text = ds.Tables[0].Rows[0]["activecount"].ToString();
        }

        protected void rptfeedback_DataBinding(object sender, EventArgs e)
        {
        }
        #region Itemdatabinding event
        /// <summary>
        /// Event is fired when item is bound to data-bound control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rptfeedback_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            //itemdatabinding to Repeater 
            //to bind active togglebutton

            HtmlInputCheckBox chkActive = (HtmlInputCheckBox)e.Item.FindControl("chkactive");
            // IsActive must be a non-null boolean column, because the cast throws on DBNull. The
            // row is taken from the item's DataView at ItemIndex.
            if ((bool)(((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["IsActive"]))
            {
                chkActive.Checked = true;
            }
            Label lblstatus = (Label)e.Item.FindControl("currentstatus");
            // ApprovalStatus 1 shows Approved and 2 shows Rejected. Any other value leaves the
            // label text from the markup.
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ApprovalStatus"].ToString() == "1")
            {
                lblstatus.Text = "Approved";
            }
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ApprovalStatus"].ToString() == "2")
            {
                lblstatus.Text = "Rejected";
            }
            HtmlInputCheckBox chkactive = (HtmlInputCheckBox)e.Item.FindControl("chkactive");
            // Rejected items have their active checkbox hidden, so only items with another status
            // can be toggled from the list.
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ApprovalStatus"].ToString() == "2")
            {
                chkActive.Visible = false;
            
            }
            HtmlGenericControl activediv = (HtmlGenericControl)e.Item.FindControl("activediv");
        }
        #endregion
        #region userdefined method to reject or accept

        /// <summary>
        /// method to bind accepted or rejected teachers
        /// </summary>
        private void feedbackacceptorreject(int pageIndex)
        {
            int totalRecordCount = 0;
            DataSet ds = null;
            // Reads SelectedItem.Text, which throws when nothing is selected. Callers check
            // SelectedItem first or run from its change event. Any text other than Accepted takes
            // the rejected query.
            if (rdaction.SelectedItem.Text == "Accepted")
            {
                //Accepted
                ds = objblcourses.TeacherFeedbackForApprovallist(pageIndex, PageSize);
            }
            else
            {
                //rejected
                ds = objblcourses.TeacherFeedbackForRejected(pageIndex, PageSize);
            }
            // Uses the same display and pager logic as GetFeedbackForApproval; only the query
            // differs.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {

                int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out totalRecordCount);
                //If dataset not empty
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");
                rptfeedback.DataSource = ds.Tables[0].DefaultView;
                rptfeedback.DataBind();
                PopulatePager(totalRecordCount, pageIndex);
            }
            else
            {
                //if dataset is empty
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }

        }
        #endregion
        /// <summary>
        /// selected index changed event of radiobuttonlist.
        /// to see teachers with respect to approved or rejected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rdaction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the list always starts at page 1. Binding first lets PopulatePager refresh
            // hf_LastPage before it is read below.
            feedbackacceptorreject(1);
            hf_currentPage.Value = "1";
            //drawing of next and previous page
            int lastpageindex;
            // More than one page turns First and Previous off and Next and Last on; exactly one
            // page turns all four off. A value of 0 leaves the links as they were.
            int.TryParse(hf_LastPage.Value, out lastpageindex); if (lastpageindex > 1)
            {
                FirstAndPrevious();
            }
            else if (lastpageindex == 1)
            {
                // for previous
                lb_Previous.Enabled = false;
                lb_Previous.Style.Add("color", "black");
                lb_Previous.Style.Add("cursor", "default");
                //For First
                lb_First.Enabled = false;
                lb_First.Style.Add("color", "black");
                lb_First.Style.Add("cursor", "default");
                //for next
                lb_Next.Enabled = false;
                lb_Next.Style.Add("color", "black");
                lb_Next.Style.Add("cursor", "default");
                //for last
                lb_Last.Enabled = false;
                lb_Last.Style.Add("color", "black");
                lb_Last.Style.Add("cursor", "default");
            }
        }

    }
}
