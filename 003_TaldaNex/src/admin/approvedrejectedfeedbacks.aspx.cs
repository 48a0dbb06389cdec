/*
 * Admin page listing feedback that has already been approved or rejected, ten rows per page, with
 * a radio filter (rdaction) that switches between the combined list, the Accepted list and the
 * Rejected list. Every bind goes through GetFeedbackForApproval or feedbackacceptorreject, which
 * fill rptfeedback and then call PopulatePager. PopulatePager writes the page count and record
 * count into hidden fields, and hf_currentPage holds the current page, so paging state survives
 * postbacks only through those three fields. Row commands change a feedback's approval status and
 * rebind the current page. The First, Previous, Next, Last and numbered-link handlers rebind and
 * then restyle the navigation links.
 */
using System;
using System.Data;
using System.Collections.Generic;
using ZennoRio.classes;
using BLWelbefen.classes;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TaldaNex.admin
{
    public partial class approvedrejectedfeedbacks : System.Web.UI.Page
    {
        /// <summary>
        /// Data-access object for every list fetch, status change and active count on this page;
        /// each request gets its own instance along with the page.
        /// </summary>
        BLAdmin objblcourses = new BLAdmin();

        /// <summary>
        /// Rows per page, passed to every list query and used in the page-count math, e.g. 23
        /// records give ceil(2.3) = 3 pages.
        /// </summary>
        int PageSize = 10;
        /// <summary>
        /// Holds the feedback id parsed from a Course command just before the redirect to its
        /// details page.
        /// </summary>
        int id = 0;

        protected void Page_Load(object sender, EventArgs e)
        {

            Page.Title = "Feedback History - Admin";

            //check current logged in user Account
            if (IsPageValidRequest())
            {
                // Lists are bound only on the first request; on postbacks each handler rebinds
                // whatever it changes.
                if (!Page.IsPostBack)
                {
                    GetActiveCount();
                    // Starts on page 1 of the combined approved-and-rejected list.
                    GetFeedbackForApproval(1);

                }

            }

        }

        /// <summary>
        /// Fetches one page of the combined list; RecordCount is read from the first row and
        /// treated as the total across all pages when PopulatePager builds the links.
        /// </summary>
        private void GetFeedbackForApproval(int pageIndex)
        {
            int total = 0;
            DataSet ds = objblcourses.UsersFeedbackForApprovalRejected(pageIndex, PageSize);

            // On a null DataSet or an empty table the empty message is shown instead, and because
            // PopulatePager isn't called the hidden paging fields keep their earlier values.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out total);
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");
                rptfeedback.DataSource = ds.Tables[0].DefaultView;
                rptfeedback.DataBind();

                PopulatePager(total, pageIndex);
            }
            else
            {
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }

        /// <summary>
        /// Handles the three row commands: Course opens the details page, Yes approves and No
        /// rejects. The hidden fields describe the list as it was last bound, so recordCount still
        /// includes the row being moved.
        /// </summary>
        protected void rpt_rptfeedback_ItemCommand(object source, RepeaterCommandEventArgs e)
        {

            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                string type = hf_type.Value;
                string message = string.Empty;

                int currentpage = 0;
                // A missing or non-numeric hidden value parses to 0.
                int.TryParse(hf_currentPage.Value, out currentpage);

                int totalpage = 0;
                int.TryParse(hf_LastPage.Value, out totalpage);

                int recordCount = 0;
                int.TryParse(hf_recordCount.Value, out recordCount);

                // Decimal division keeps the fraction and the cast then truncates: 23 records / 10
                // gives 2.3, so fullPages is 2.
                double num = (double)(recordCount / Convert.ToDecimal(PageSize));
                int fullPages = (int)num;

                if (e.CommandName == "Course")
                {
                    string strid = e.CommandArgument.ToString();
                    int.TryParse(strid, out id);
                    // The admin master page reads Highlightpage = listofuserfeedbackpage on the
                    // next request, selects aFeedbackLink and then clears the key.
                    Session["Highlightpage"] = "listofuserfeedbackpage";
                    Session["Feedbackpage"] = "ListOfApprovedRejectedFeedbacks";
                    // Redirect without a second argument ends the response, so nothing after it
                    // runs for this command.
                    Response.Redirect("/admin/feedbackaprrovaldetails/" + id);
                }
                else if (e.CommandName.Equals("Yes"))
                {
                    string[] arg = e.CommandArgument.ToString().Split('|');

                    // Only the text before the first '|' is used as the feedback id;
                    // Convert.ToInt32 throws if it isn't numeric.
                    int FeedbackId = Convert.ToInt32(arg[0].ToString());
                    int IsActive = 1;
                    // Approval passes status 1, and only a positive result refreshes the list.
                    int result = objblcourses.SetApprovalStatus(FeedbackId, IsActive);

                    if (result > 0)
                    {
                        // A missing page number falls back to page 1.
                        if (currentpage == 0) currentpage = 1;

                        // Stepping back a page is considered only on the last page of the Rejected
                        // list, which the approved entry leaves. Both hidden fields are updated so
                        // later Next and Last clicks use the new bound.
                        if (currentpage == totalpage && rdaction.SelectedValue == "Rejected")
                        {
                            // p is the row count on the last page. With 21 records, fullPages is 2
                            // and p = 21 - 20 = 1, so moving that single row empties page 3 and
                            // the view steps back to page 2.
                            int p = recordCount - (PageSize * fullPages);

                            if (p == 1 || p == -1)
                            {
                                currentpage = totalpage - 1;
                                hf_currentPage.Value = currentpage.ToString();
                                hf_LastPage.Value = currentpage.ToString();
                            }
                        }
                        // The rebind follows the selected filter, and both filter texts make the
                        // same call. With nothing selected, the combined list is reloaded.
                        if (rdaction.SelectedItem != null)
                        {
                            if (rdaction.SelectedItem.Text == "Accepted")
                            {
                                feedbackacceptorreject(currentpage);
                            }
                            if (rdaction.SelectedItem.Text == "Rejected")
                            {
                                feedbackacceptorreject(currentpage);
                            }
                        }
                        else
                        {
                            GetFeedbackForApproval(currentpage);
                        }
                    }
                }


                else if (e.CommandName.Equals("No"))
                {
                    string[] arg = e.CommandArgument.ToString().Split('|');

                    int FeedbackId = Convert.ToInt32(arg[0].ToString());
                    int IsActive = 2;
                    int Isisapprove = 0;
                    // Rejection passes status 2 and an approval flag of 0.
                    int result = objblcourses.SetApprovalStatusforrejected(FeedbackId, IsActive, Isisapprove);
                    if (result > 0)
                    {
                        if (currentpage == 0) currentpage = 1;

                        // Mirror of the Yes branch: a rejected row leaves the Accepted list, so
                        // only the Accepted list's last page may need to step back.
                        if (currentpage == totalpage && rdaction.SelectedValue == "Accepted")
                        {
                            int p = recordCount - (PageSize * fullPages);

                            if (p == 1 || p == -1)
                            {
                                currentpage = totalpage - 1;
                                hf_currentPage.Value = currentpage.ToString();
                                hf_LastPage.Value = currentpage.ToString();
                            }
                        }
                        if (rdaction.SelectedItem != null)
                        {
                            if (rdaction.SelectedItem.Text == "Accepted")
                            {

                                feedbackacceptorreject(currentpage);
                            }
                            if (rdaction.SelectedItem.Text == "Rejected")
                            {
                                feedbackacceptorreject(currentpage);
                            }
                        }
                        else
                        {
                            GetFeedbackForApproval(currentpage);

                        }
                    }
                }
            }


        }

        /// <summary>
        /// Redirect with true ends the response, so a request without a signed-in admin never
        /// reaches the list code.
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
        /// Returns the admin stored in session, or a new LoggedAdminUserAccount when none is
        /// stored, so callers test AdminUser_Id instead of null.
        /// </summary>
        private LoggedAdminUserAccount LoggedAdminAccount
        {

            get
            {
                if (Session["LoggedAdminUserAccount"] != null)
                {
                    return (LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                }
                return new LoggedAdminUserAccount();
            }
            set { Session["LoggedAdminUserAccount"] = value; }
        }

        /// <summary>
        /// Builds a lowercase hyphenated slug from the word runs of title without exceeding
        /// maxLength. With maxLength 10, 'Hello World Foo' first appends 'hello-' (length 6); 6 + 5
        /// for 'world' exceeds 10, so the result is 'hello'. A first word longer than maxLength is
        /// cut to maxLength characters.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            System.Text.StringBuilder newTitle = new System.Text.StringBuilder("");

            bool maxLengthExceeded = false;
            while (m.Success && !maxLengthExceeded)
            {
                // The check counts hyphens already appended but not the one about to follow, and
                // the last hyphen is trimmed below, so the result never exceeds maxLength.
                if (newTitle.Length + m.Value.Length <= maxLength)
                {
                    newTitle.Append(m.Value + "-");
                }
                else
                {
                    maxLengthExceeded = true;
                    if (newTitle.Length == 0) newTitle.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }

            if (newTitle.Length > 0 && newTitle[newTitle.Length - 1] == '-') newTitle.Remove(newTitle.Length - 1, 1);

            return newTitle.ToString();
        }

        /// <summary>
        /// Writes the page count and record count to the hidden fields that the navigation and
        /// row-command handlers read, then builds a window of up to five page links around
        /// currentPage.
        /// </summary>
        private void PopulatePager(int recordCount, int currentPage)
        {
            double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            // Ceiling gives a partial last page its own number: 23 records make 3 pages, 20 make
            // 2.
            int pageCount = (int)Math.Ceiling(dblPageCount);
            hf_LastPage.Value = pageCount.ToString();
            hf_recordCount.Value = recordCount.ToString();

            List<ListItem> pages = new List<ListItem>();

            int intCouplet = 1,
                intLast = 1;

            // A page count of 0 skips the window and binds an empty pager.
            if (pageCount > intCouplet || pageCount == intCouplet)
            {
                // Pages 1 to 4 show links 1 to min(5, pageCount). Later pages centre on
                // currentPage and shift left near the end so five links stay visible. With 12
                // pages, page 7 shows 5-9, while pages 11 and 12 both show 8-12.
                switch (currentPage)
                {
                    case 1:
                        intCouplet = 1;
                        if (pageCount > 5) intLast = 5;
                        else intLast = pageCount;
                        break;
                    case 2:
                        intCouplet = 1;
                        if (pageCount > 5) intLast = 5;
                        else intLast = pageCount;
                        break;
                    case 3:
                        intCouplet = 1;
                        if (pageCount > 5) intLast = 5;
                        else intLast = pageCount;
                        break;
                    case 4:
                        intCouplet = 1;
                        if (pageCount > 5) intLast = 5;
                        else intLast = pageCount;
                        break;
                    default:
                        if (currentPage == pageCount - 1) intCouplet = currentPage - 3;
                        else if (currentPage == pageCount) intCouplet = currentPage - 4;
                        else intCouplet = currentPage - 2;

                        intLast = currentPage + 2;

                        if (pageCount > intLast) intLast = currentPage + 2;
                        else intLast = pageCount;
                        break;
                }

                for (int i = intCouplet; i <= intLast; i++)
                {
                    // The third argument sets ListItem.Enabled, which is false only for the
                    // current page.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != currentPage));
                }
                // Start equal to end means there is only one page, so Next and Last are disabled.
                if (intCouplet == intLast)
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
        /// Handles a numbered pager link whose CommandArgument is the page number. The list is
        /// rebound before hf_LastPage is read, so the link states use this bind's page count.
        /// </summary>
        protected void Page_Changed(object sender, EventArgs e)
        {
            int tp;
            int pageIndex = int.Parse((sender as LinkButton).CommandArgument);

            if (rdaction.SelectedItem != null)
            {
                if (rdaction.SelectedItem.Text == "Accepted")
                {
                    feedbackacceptorreject(pageIndex);
                }
                if (rdaction.SelectedItem.Text == "Rejected")
                {
                    feedbackacceptorreject(pageIndex);
                }
            }
            else
            {
                GetFeedbackForApproval(pageIndex);
            }

            // Stored after the bind so that Previous and Next start from this page.
            hf_currentPage.Value = pageIndex.ToString();

            int.TryParse(hf_LastPage.Value, out tp);
            if (pageIndex == 1)
            {
                FirstAndPrevious();
            }
            else if (pageIndex == tp)
            {
                LastAndNext();
            }
            else
            {
                common();
            }
        }

        /// <summary>
        /// Rebinds page 1 of the active list, records it, and disables First and Previous.
        /// </summary>
        protected void lb_First_Click(object sender, EventArgs e)
        {
            if (rdaction.SelectedItem != null)
            {
                if (rdaction.SelectedItem.Text == "Accepted")
                {
                    feedbackacceptorreject(1);
                }
                if (rdaction.SelectedItem.Text == "Rejected")
                {
                    feedbackacceptorreject(1);
                }
            }
            else
            {
                GetFeedbackForApproval(1);
            }

            hf_currentPage.Value = "1";
            FirstAndPrevious();
        }

        /// <summary>
        /// Moves back one page, never below 1. The links are restyled before the rebind, so
        /// PopulatePager can still disable Next and Last when only one page remains.
        /// </summary>
        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            int cp;
            int.TryParse(hf_currentPage.Value, out cp);
            if (cp == 0) cp = 1;
            if (cp > 1) cp--;
            if (cp == 1) FirstAndPrevious();

            else common();

            if (rdaction.SelectedItem != null)
            {
                if (rdaction.SelectedItem.Text == "Accepted")
                {

                    feedbackacceptorreject(cp);

                }
                if (rdaction.SelectedItem.Text == "Rejected")
                {
                    feedbackacceptorreject(cp);
                }
            }
            else
            {
                GetFeedbackForApproval(cp);

            }


            hf_currentPage.Value = cp.ToString();
        }

        /// <summary>
        /// Moves forward one page using the page count from the previous bind; on the last page cp
        /// stays put, so cp 3 with tp 3 simply rebinds page 3.
        /// </summary>
        protected void lb_Next_Click(object sender, EventArgs e)
        {
            int cp, tp;
            int.TryParse(hf_currentPage.Value, out cp);
            int.TryParse(hf_LastPage.Value, out tp);
            if (cp == 0) cp++;
            if (cp < tp) cp++;
            if (cp == tp) LastAndNext();
            else common();


            if (rdaction.SelectedItem != null)
            {
                if (rdaction.SelectedItem.Text == "Accepted")
                {
                    feedbackacceptorreject(cp);
                }
                if (rdaction.SelectedItem.Text == "Rejected")
                {
                    feedbackacceptorreject(cp);
                }
            }
            else
            {
                GetFeedbackForApproval(cp);
            }

            hf_currentPage.Value = cp.ToString();
        }

        /// <summary>
        /// Jumps to the page count stored by the last PopulatePager call; a missing value parses to
        /// 0.
        /// </summary>
        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int tp;
            int.TryParse(hf_LastPage.Value, out tp);

            LastAndNext();
            if (rdaction.SelectedItem != null)
            {
                if (rdaction.SelectedItem.Text == "Accepted")
                {
                    feedbackacceptorreject(tp);
                }
                if (rdaction.SelectedItem.Text == "Rejected")
                {
                    feedbackacceptorreject(tp);
                }
            }
            else
            {
                GetFeedbackForApproval(tp);
            }

            hf_currentPage.Value = tp.ToString();
        }

        /// <summary>
        /// Link state for page 1: Next and Last enabled in the link colour, First and Previous
        /// disabled in black. A later Style.Add on the same key replaces the earlier value.
        /// </summary>
        public void FirstAndPrevious()
        {
            //Page Color Change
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
        /// Link state for the last page, the inverse of FirstAndPrevious.
        /// </summary>
        public void LastAndNext()
        {
            //Page Color Change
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
        /// Link state for a middle page, with all four links enabled.
        /// </summary>
        public void common()
        {
            //Page Color Change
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
        /// Puts the testimonial on the home page or takes it off (UpdateActiveStatus); the checkbox
        /// carries the feedback id and posts the form when clicked.
        /// </summary>
        protected void chkactive_ServerChange(object sender, EventArgs e)
        {
            HtmlInputCheckBox chkactive = (HtmlInputCheckBox)sender;
            // Checked maps to 1 and unchecked to 0; the count is re-read afterwards so the label
            // matches the stored state.
            objblcourses.updateactivestatus(Convert.ToInt32(chkactive.Value), chkactive.Checked ? 1 : 0);
            GetActiveCount();
        }

        /// <summary>
        /// The number of active testimonials (GetFeedbackactivecount).
        /// </summary>
        private void GetActiveCount()
        {
            DataSet ds = objblcourses.Activecount();
            // Without a returned row, the label keeps its previous text.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                lbl_activecount.Text = ds.Tables[0].Rows[0]["activecount"].ToString();
        }

        protected void rptfeedback_DataBinding(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets each row's controls from its data: the active checkbox from IsActive, the status
        /// label from ApprovalStatus (1 Approved, 2 Rejected) and the type label from FeedbackType
        /// (0 Negative, 1 Positive). Each lookup indexes the bound DataView at ItemIndex, which is
        /// the row behind this item.
        /// </summary>
        protected void rptfeedback_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {

            HtmlInputCheckBox x = (HtmlInputCheckBox)e.Item.FindControl("chkactive");
            // IsActive must hold a boolean; the cast throws on DBNull.
            if ((bool)((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["IsActive"])
            {
                x.Checked = true;

            }
            Label ly = (Label)e.Item.FindControl("currentstatus");
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ApprovalStatus"].ToString() == "1")
            {
                ly.Text = "Approved";
            }
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ApprovalStatus"].ToString() == "2")
            {
                ly.Text = "Rejected";
            }

            HtmlInputCheckBox xx = (HtmlInputCheckBox)e.Item.FindControl("chkactive");
            // Rejected feedback hides the active checkbox, so it can't be switched active from
            // this list.
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ApprovalStatus"].ToString() == "2")
            {
                x.Visible = false;
            }
            HtmlGenericControl divs = (HtmlGenericControl)e.Item.FindControl("activediv");
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["ApprovalStatus"].ToString() == "2")
            {
            }

            Label Labeltype = (Label)e.Item.FindControl("feedbacktype");
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["FeedbackType"].ToString() == "0")
            {

                Labeltype.Text = "Negative";

            }
            else if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["FeedbackType"].ToString() == "1")
            {

                Labeltype.Text = "Positive";

            }

            Label Labeltypes = (Label)e.Item.FindControl("feedbacktype");
            // An empty description adds left padding to the type label.
            if (((DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["FeedbackDescription"].ToString() == "")
            {

                Labeltypes.Attributes.Add("style", "padding-left:175px");

            }
        }


        /// <summary>
        /// Fetches one page of the Accepted or Rejected list; any selected text other than Accepted
        /// loads the Rejected list. SelectedItem must not be null, so every caller checks it except
        /// the filter-change handler, which runs only after a selection. The remaining steps match
        /// GetFeedbackForApproval.
        /// </summary>
        private void feedbackacceptorreject(int pageIndex)
        {

            int total = 0;
            DataSet ds = null;
            if (rdaction.SelectedItem.Text == "Accepted")
            {

                ds = objblcourses.UsersFeedbackForApprovallist(pageIndex, PageSize);
            }
            else
            {
                ds = objblcourses.UsersFeedbackForRejected(pageIndex, PageSize);
            }
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out total);
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");
                rptfeedback.DataSource = ds.Tables[0].DefaultView;
                rptfeedback.DataBind();

                PopulatePager(total, pageIndex);
            }
            else
            {
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }



        /// <summary>
        /// Changing the filter resets to page 1 of the new list, and hf_LastPage is read after that
        /// bind. With several pages, First and Previous are disabled; with exactly one page, all
        /// four links are disabled.
        /// </summary>
        protected void rdaction_SelectedIndexChanged(object sender, EventArgs e)
        {
            feedbackacceptorreject(1);
            hf_currentPage.Value = "1";

            int tp;
            int.TryParse(hf_LastPage.Value, out tp);
            if (tp > 1)
            {
                FirstAndPrevious();
            }
            else if (tp == 1)
            {
                //Page Color Change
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
