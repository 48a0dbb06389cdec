/*
 * Admin page for pending teacher feedback. It lists one page of entries at a time in a repeater,
 * with a numbered pager and First/Previous/Next/Last links, and shows a count of active
 * testimonials. A row can open a detail page or set the entry's approval status to 1 or 2 through
 * SetApprovalStatus, after which the current page reloads, stepping back one page in certain
 * last-page cases. Paging state lives in three hidden fields (current page, last page, record
 * count): PopulatePager writes them and the handlers read them on later postbacks. Each row's
 * checkbox updates that entry's active flag and refreshes the count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BLWelbefen.classes;
using ZennoRio.classes;
using System.Data;
using System.Text.RegularExpressions;
using System.Text;
using System.Net.Mail;

namespace TaldaNex.admin
{
    public partial class teacherfeedbackapproval : System.Web.UI.Page
    {
        /// <summary>
        /// A single business-layer instance per page object, shared by every load, status change
        /// and count in the request.
        /// </summary>
        BLAdmin objblcourses = new BLAdmin();
        private int PageSize = 10;
        /// <summary>
        /// Set from a Course command's argument just before the redirect.
        /// </summary>
        private int id = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                // The active count, title and first page are set only on the first GET. Postbacks
                // are served by the event handlers.
                if (!Page.IsPostBack)
                {
                    GetActiveCount();
                    Page.Title = "User Feedbacks - Admin";
                    GetFeedbackForApproval(1);
                }
            }
        }

        private void GetFeedbackForApproval(int pageIndex)
        {
            int recordCount = 0;
            // Returns one page of pending entries, and RecordCount in the first row is the total
            // across all pages. A null DataSet is handled the same way as an empty one.
            DataSet dscourses = objblcourses.TeachersFeedbackForApproval(pageIndex, PageSize);

            if (dscourses != null && dscourses.Tables[0].Rows.Count > 0)
            {
                int.TryParse(dscourses.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");
                rptfeedback.DataSource = dscourses.Tables[0].DefaultView;
                rptfeedback.DataBind();
                // PopulatePager stores both the last page and the record count, and the
                // approve/reject step-back check relies on both.
                PopulatePager(recordCount, pageIndex);
            }
            else
            {
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }

        protected void rpt_rptfeedback_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Only commands from data rows are handled here. Header and footer items are ignored.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                string name = hf_type.Value;
                string coursename = string.Empty;

                int currentPage = 0;
                // These values were left by the last PopulatePager call, and each falls back to 0
                // when its field is empty.
                int.TryParse(hf_currentPage.Value, out currentPage);
                int lastPage = 0;
                int.TryParse(hf_LastPage.Value, out lastPage);
                int recordCount = 0;
                int.TryParse(hf_recordCount.Value, out recordCount);

                double pageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
                int maxPage = lastPage;

                int TotalpagesAvailable;

                // Course stores two session markers and then redirects to the detail page for the
                // id in CommandArgument. The redirect ends this request.
                if (e.CommandName == "Course")
                {
                    string paramsID = e.CommandArgument.ToString();
                    int.TryParse(paramsID, out id);
                    Session["Highlightpage"] = "teacherfeedbackpage";
                    Session["Feedbackpage"] = "ListOfPendingTeacherFeedbacks";
                    Response.Redirect("/admin/feedbackaprrovaldetails/" + id);
                }
                else if (e.CommandName.Equals("Yes"))
                {
                    // CommandArgument is split on '|', and only its first part is used, as the
                    // feedback id. Convert.ToInt32 expects that part to be numeric.
                    string Record = e.CommandArgument.ToString();
                    string[] RecordArray = Record.Split('|');
                    int FeedbackID = System.Convert.ToInt32(RecordArray[0].ToString());
                    int status = 1;  //set 1 for yes
                    int result_status = objblcourses.SetApprovalStatus(FeedbackID, status);
                    // The list reloads only when SetApprovalStatus returns a positive result.
                    if (result_status > 0)
                    {
                        // A zero current page means the field was never set, which is page 1.
                        if (currentPage == 0)
                            currentPage = 1;
                        if (currentPage == lastPage)
                        {
                            // Subtracts the stored total from the row capacity of all pages before
                            // the last. For 21 records at 10 per page (3 pages, one row on the
                            // last), 10 * 2 - 21 = -1, so the view moves back to page 2. A result
                            // of 1 also steps back one page, and any other value keeps the current
                            // page.
                            TotalpagesAvailable = (PageSize * (maxPage - 1)) - recordCount;

                            if (TotalpagesAvailable == 1 || TotalpagesAvailable == -1)
                            {
                                currentPage = maxPage - 1;


                                // Both hidden fields are set to the new page before the reload.
                                // PopulatePager then rewrites hf_LastPage from the fresh count.
                                hf_currentPage.Value = currentPage.ToString();
                                hf_LastPage.Value = currentPage.ToString();


                            }

                        }
                        GetFeedbackForApproval(currentPage);
                    }

                }
                else if (e.CommandName.Equals("No"))
                {
                    // Same flow as Yes, including the last-page step-back check, but status 2 is
                    // written.
                    string Record = e.CommandArgument.ToString();
                    string[] RecordArray = Record.Split('|');
                    int FeedbackID = System.Convert.ToInt32(RecordArray[0].ToString());
                    int status = 2;  //set 2 for no
                    int result_status = objblcourses.SetApprovalStatus(FeedbackID, status);
                    if (result_status > 0)
                    {
                        if (currentPage == 0)
                            currentPage = 1;
                        if (currentPage == lastPage)
                        {
                            TotalpagesAvailable = (PageSize * (maxPage - 1)) - recordCount;

                            if (TotalpagesAvailable == 1 || TotalpagesAvailable == -1)
                            {
                                currentPage = maxPage - 1;


                                hf_currentPage.Value = currentPage.ToString();
                                hf_LastPage.Value = currentPage.ToString();


                            }

                        }
                        GetFeedbackForApproval(currentPage);
                    }

                }
            }
        }

        #region commonMethods



        /// <summary>
        /// Lets the page run only for a session admin with an id above zero. Otherwise the redirect
        /// to /adminlogin ends the response.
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
        /// Returns the session's admin account, or a new empty one when none is stored, so the
        /// result is never null.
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
        /// Lowercases title and joins its word-character runs with hyphens, stopping before the
        /// word that would exceed maxLength. With maxLength 11, "Hello World Foo" gives
        /// "hello-world". A too-long first word is cut to maxLength. The title needs at least one
        /// word character, because the final character of the result is indexed.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder retVal = new StringBuilder("");
            bool bContinue = false;


            while (m.Success && !bContinue)
            {
                if (retVal.Length + m.Value.Length > maxLength)
                {
                    bContinue = true;

                    if (retVal.Length == 0)
                        retVal.Append(m.Value.Substring(0, maxLength));
                }
                else
                    retVal.Append(m.Value + "-");

                m = m.NextMatch();
            }

            // remove extra hyphen at end
            if (retVal[retVal.Length - 1] == '-') retVal.Remove(retVal.Length - 1, 1);

            return retVal.ToString();

        }

        /// <summary>
        /// Besides the last page, this copy also saves the record count to hf_recordCount, which
        /// the approve/reject handler reads.
        /// </summary>
        private void PopulatePager(int recordCount, int currentPage)
        {
            double pageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            // Ceiling of records divided by page size, computed in decimal, so 21 records at 10
            // per page gives 2.1, rounded up to 3.
            int pageCount_new = (int)Math.Ceiling(pageCount);
            hf_LastPage.Value = pageCount_new.ToString();
            hf_recordCount.Value = recordCount.ToString();


            List<ListItem> ini_pages = new List<ListItem>();
            int initial = 1;
            int show = 1;

            // When there are no records the page count is 0, the window is skipped and an empty
            // pager is bound.
            if (pageCount_new >= 1 || pageCount_new == 1)
            {
                // Current pages 1 to 4 show 1..5, capped at the page count. Later pages show two
                // numbers either side, shifted left near the end. Page 6 of 6 gives initial 2 and
                // show 6, and page 10 of 20 gives 8..12.
                switch (currentPage)
                {
                    case 1:
                        initial = 1;
                        if (pageCount_new > 5)
                        {
                            show = 5;
                        }
                        else
                            show = pageCount_new;

                        break;
                    case 2:
                        initial = 1;
                        if (pageCount_new > 5)
                        {
                            show = 5;
                        }
                        else
                            show = pageCount_new;

                        break;
                    case 3:
                        initial = 1;
                        if (pageCount_new > 5)
                        {
                            show = 5;
                        }
                        else
                            show = pageCount_new;

                        break;
                    case 4:
                        initial = 1;
                        if (pageCount_new > 5)
                        {
                            show = 5;
                        }
                        else
                            show = pageCount_new;

                        break;
                    default:
                        if (currentPage == pageCount_new - 1)
                            initial = currentPage - 3;
                        else if (currentPage == pageCount_new)
                            initial = currentPage - 4;
                        else
                            initial = currentPage - 2;

                        show = currentPage + 2;

                        if (pageCount_new > show)
                            show = currentPage + 2;
                        else
                            show = pageCount_new;

                        break;
                }

                for (int i = initial; i <= show; i++)
                {
                    // Only the current page's item is created disabled.
                    ini_pages.Add(new ListItem(i.ToString(), i.ToString(), i != currentPage));
                }

                // A one-page window means there is nowhere to go forward, so Next and Last are
                // disabled.
                if (initial == show)
                {
                    lb_Next.Enabled = false;
                    lb_Next.Style.Add("color", "black");

                    lb_Last.Enabled = false;
                    lb_Last.Style.Add("color", "black");
                }


            }
            rptPager.DataSource = ini_pages;
            rptPager.DataBind();

        }

        /// <summary>
        /// The clicked link's CommandArgument is the page number. Loading first refreshes
        /// hf_LastPage, and that value, held in the local named recordCount, decides which link
        /// state applies.
        /// </summary>
        protected void Page_Changed(object sender, EventArgs e)
        {
            int recordCount;
            int pages = int.Parse((sender as LinkButton).CommandArgument);
            GetFeedbackForApproval(pages);
            hf_currentPage.Value = pages.ToString();
            int.TryParse(hf_LastPage.Value, out recordCount);

            if (pages == 1)
            {
                FirstAndPrevious();
            }
            else if (pages == recordCount)
            {
                LastAndNext();
            }
            else
            {
                common();
            }
        }

        /// <summary>
        /// Loads page 1, stores it as the current page and applies the first-page link state.
        /// </summary>
        protected void lb_First_Click(object sender, EventArgs e)
        {
            GetFeedbackForApproval(1);
            hf_currentPage.Value = "1";

            FirstAndPrevious();
        }



        /// <summary>
        /// Steps back one page, treating an empty field as page 1 and never going below 1. The link
        /// state is set before the reload, so PopulatePager can still override Next and Last on a
        /// single page.
        /// </summary>
        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            int pages;
            int.TryParse(hf_currentPage.Value, out pages);

            if (pages == 0)
                pages = 1;

            if (pages > 1)
                pages--;

            if (pages == 1)
                FirstAndPrevious();
            else
                common();

            GetFeedbackForApproval(pages);
            hf_currentPage.Value = pages.ToString();
        }

        /// <summary>
        /// Steps forward only while below the stored last page. An empty current page counts as
        /// page 1.
        /// </summary>
        protected void lb_Next_Click(object sender, EventArgs e)
        {
            int pages;
            int lastpages;
            int.TryParse(hf_currentPage.Value, out pages);
            int.TryParse(hf_LastPage.Value, out lastpages);

            if (pages == 0)
                pages = pages + 1;

            if (pages < lastpages)
                pages++;

            if (pages == lastpages)
                LastAndNext();
            else
                common();

            GetFeedbackForApproval(pages);
            hf_currentPage.Value = pages.ToString();
        }

        /// <summary>
        /// Loads whatever page number hf_LastPage holds, with Next and Last disabled.
        /// </summary>
        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int lastpagevalue;

            int.TryParse(hf_LastPage.Value, out lastpagevalue);

            LastAndNext();

            GetFeedbackForApproval(lastpagevalue);
            hf_currentPage.Value = lastpagevalue.ToString();
        }

        /// <summary>
        /// First and Previous are disabled in black, and Next and Last are enabled in the accent
        /// colour.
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
        /// Next and Last are disabled in black, and First and Previous are enabled in the accent
        /// colour.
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
        /// All four navigation links are enabled with the accent colour and a pointer cursor.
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
            // Checked is written as 1 and unchecked as 0, and Convert.ToInt32 expects a numeric
            // Value. The count is read again afterwards so the label reflects this change.
            objblcourses.updateactivestatus(Convert.ToInt32(chkactive.Value), chkactive.Checked ? 1 : 0);
            GetActiveCount();
        }

        /// <summary>
        /// The number of active testimonials (GetTeacherFeedbackactivecount).
        /// </summary>
        private void GetActiveCount()
        {
            // The label keeps its previous text when no table or row comes back.
            DataSet ds = objblcourses.TeacherActivecount();
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                lbl_activecount.Text = ds.Tables[0].Rows[0]["activecount"].ToString();
        }

        protected void rptfeedback_DataBinding(object sender, EventArgs e)
        {

        }

    
        /// <summary>
        /// Ticks the row's checkbox when the IsActive column of the row at this item's index in the
        /// bound view is true. Otherwise the checkbox keeps its default state. Each item reaching
        /// here is expected to have a data row and a chkactive control, since neither lookup is
        /// checked.
        /// </summary>
        protected void rptfeedback_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            HtmlInputCheckBox chk = (HtmlInputCheckBox)e.Item.FindControl("chkactive");
            if ((bool)(((System.Data.DataRowView)e.Item.DataItem).DataView[e.Item.ItemIndex].Row["IsActive"]))
            {
                chk.Checked = true;
            }
        }

       
    }
}
