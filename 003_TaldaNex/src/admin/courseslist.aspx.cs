/*
 * Lists approved courses for a signed-in admin in a paged repeater, manages which courses go into
 * the welcome mail, and exports the full course list as an Excel file. GetApprovedCourses loads
 * one page and calls PopulatePager, which builds a window of up to five page numbers and records
 * the page count in hf_LastPage. On postback, the numeric pager and the First/Previous/Next/Last
 * buttons read hf_currentPage and hf_LastPage, reload a page, and set the navigation buttons
 * through FirstAndPrevious, LastAndNext or common. Row commands and title links redirect to other
 * admin pages, and RebuildUrl turns a title into a URL slug.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Text;
using BLWelbefen.classes;
using ZennoRio.classes;
using BLWelbefen;
using ClosedXML;
using ClosedXML.Excel;
using Ionic.Zip;

namespace TaldaNex.admin
{
    public partial class courseslist : System.Web.UI.Page
    {
        #region "Variable Decleration"

        int Course_Id = 0;
        /// <summary>
        /// Rows per page; both the pager math and the export's page-count calculation divide by it.
        /// </summary>
        int PageSize = 10;
        BLAdmin objblcourses = new BLAdmin();

        #endregion "Variable Decleration"

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "All Courses - Admin";
            if (IsPageValidRequest())
            {
                if (!Page.IsPostBack)
                {
                    // Only the first request loads page 1 and the welcome summary; later requests
                    // rely on view state and the event handlers.
                    GetApprovedCourses(1);
                    GetWelcomeEmailCourses();
                }
            }
        }

        #region "Event Trigger"

        /// <summary>
        /// Builds "/admin/{CommandName}/{slug}/{id}?via=browse"; a link titled "Intro to C#" with
        /// CommandArgument 42 produces the slug "intro-to-c" and a path ending
        /// "/intro-to-c/42?via=browse".
        /// </summary>
        protected void LinkButton1_click(object sender, EventArgs e)
        {
            LinkButton btn = (LinkButton)sender;
            string title = btn.Text;
            string rebuild_Url = RebuildUrl(title, 300);
            string Action = btn.CommandName;
            int Course_Id = Convert.ToInt32(btn.CommandArgument);
            string Via = "?via=browse";
            Response.Redirect("/admin/" + Action + "/" + rebuild_Url + "/" + Course_Id + Via);
        }

        /// <summary>
        /// Puts the course in the welcome mail or takes it out (UpdateWelcomeEmailActiveStatus).
        /// </summary>
        protected void chkwelcomeemail_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            // NamingContainer is the repeater item that holds the checkbox, so the hidden field
            // found is the course id of that same row.
            HiddenField hdnCourseId = (HiddenField)chk.NamingContainer.FindControl("hdnCourseId");
            objblcourses.updateWelcomeEmailactivestatus(Convert.ToInt32(hdnCourseId.Value), chk.Checked ? 1 : 0);
            // Refreshes the count and the title list so they reflect the change just saved.
            GetWelcomeEmailCourses();
        }

        #endregion "Event Trigger"

        #region "Private Method"

        private void GetApprovedCourses(int pageIndex)
        {
            int recordCount = 0;
            DataSet ds = objblcourses.GetApprovedCourses(pageIndex, this.PageSize);
            if ((ds != null) && (ds.Tables[0].Rows.Count > 0))
            {
                // The total count is read from the first row of the page; if it cannot be parsed
                // it stays 0, and PopulatePager then builds no page numbers.
                int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);

                this.viewCourses.Style.Add("display", "block");
                this.viewCoursesnone.Style.Add("display", "none");
                this.rpt_aprovedcourses.DataSource = ds.Tables[0].DefaultView;
                this.rpt_aprovedcourses.DataBind();
                this.PopulatePager(recordCount, pageIndex);

                // Export is offered only when at least one course came back.
                btn_exportcourseslist.Style.Add("display", "block");
            }
            else
            {
                this.viewCourses.Style.Add("display", "none");
                this.viewCoursesnone.Style.Add("display", "block");
                // A null or empty result shows the fallback message and hides the export button.
                this.viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
                btn_exportcourseslist.Style.Add("display", "none");
            }
        }

        /// <summary>
        /// The courses of the welcome mail (WelcomeEmailCourses) and their count.
        /// </summary>
        private void GetWelcomeEmailCourses()
        {
            DataSet dscount = objblcourses.WelcomeEmailActivecount();
            // The count label changes only when the first table has a row; otherwise it keeps its
            // earlier text.
            if (dscount != null && dscount.Tables.Count > 0 && dscount.Tables[0].Rows.Count > 0)
                lbl_welcomecount.Text = dscount.Tables[0].Rows[0][0].ToString();
            DataSet ds = new BLtopcourseslist().topWelcomeEmailStatusCourse();
            if (ds != null && ds.Tables.Count > 0)
                lbl_welcomecourses.Text = HttpUtility.HtmlEncode(string.Join(", ", ds.Tables[0].AsEnumerable().Select(r => r["Title"].ToString())));
        }
        #endregion "Private Method"

        #region Authentication - AdminSession

        private bool IsPageValidRequest()
        {
            if (LoggedAdminAccount.AdminUser_Id > 0) return true;
            Response.Redirect("/adminlogin", true); return false;
        }

        private LoggedAdminUserAccount LoggedAdminAccount
        {
            get
            {
                if (Session["LoggedAdminUserAccount"] != null)
                    return (LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                return new LoggedAdminUserAccount();
            }
            set
            {
                Session["LoggedAdminUserAccount"] = value;
            }
        }

        #endregion

        #region "Excel Export"

        /// <summary>
        /// Lowercases the title and joins its runs of word characters with hyphens, dropping spaces
        /// and punctuation; "Intro to C# (2nd ed.)" gives "intro-to-c-2nd-ed". A title with no word
        /// characters gives an empty string.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder sb = new StringBuilder("");
            for (bool stop = false; m.Success && !stop; m = m.NextMatch())
            {
                // The check adds the text built so far, hyphens included, to the length of the
                // next word, and stops at the first word that does not fit; if even the first word
                // is longer than maxLength, it is cut to maxLength characters.
                if (sb.Length + m.Value.Length > maxLength)
                {
                    stop = true;
                    if (sb.Length == 0) sb.Append(m.Value.Substring(0, maxLength));
                }
                else
                {
                    sb.Append(m.Value + "-");
                }
            }
            // Drops the hyphen left after the last word.
            if (sb.Length > 0 && sb[sb.Length - 1] == '-') sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        #endregion

        protected void Page_Changed(object sender, EventArgs e)
        {
            // CommandArgument carries the page number bound from the pager's ListItem value.
            int pageIndex = int.Parse((sender as LinkButton).CommandArgument);
            // Loading first lets PopulatePager refresh hf_LastPage, so the comparison below uses
            // the current page count.
            this.GetApprovedCourses(pageIndex);
            hf_currentPage.Value = pageIndex.ToString();
            int lastPage = 0;
            int.TryParse(hf_LastPage.Value, out lastPage);
            // Page 1 is checked first, so a one-page list takes the FirstAndPrevious state.
            if (pageIndex == 1)
            {
                FirstAndPrevious();
            }
            else if (pageIndex == lastPage)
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
            this.GetApprovedCourses(1);
            hf_currentPage.Value = "1";
            FirstAndPrevious();
        }

        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            int CurrPage = 0;
            // An empty or invalid hidden value parses to 0 and is treated as page 1.
            int.TryParse(hf_currentPage.Value, out CurrPage);
            if (CurrPage == 0)
            {
                CurrPage = 1;
            }
            // Never goes below 1; from page 3 the list moves to page 2 and the buttons take the
            // common state.
            if (CurrPage > 1)
            {
                CurrPage--;
            }
            if (CurrPage == 1)
            {
                FirstAndPrevious();
            }
            else
            {
                common();
            }
            this.GetApprovedCourses(CurrPage);
            hf_currentPage.Value = CurrPage.ToString();
        }

        protected void lb_Next_Click(object sender, EventArgs e)
        {
            int CurrPage = 0;
            int.TryParse(hf_currentPage.Value, out CurrPage);
            int lastPage = 0;
            // hf_LastPage holds the page count from the last PopulatePager run.
            int.TryParse(hf_LastPage.Value, out lastPage);
            if (CurrPage == 0)
            {
                CurrPage++;
            }
            // Never goes past the last page; from page 4 of 5 the list moves to page 5 and
            // LastAndNext disables Next and Last.
            if (CurrPage < lastPage)
            {
                CurrPage++;
            }
            if (CurrPage == lastPage)
            {
                LastAndNext();
            }
            else
            {
                common();
            }
            this.GetApprovedCourses(CurrPage);
            hf_currentPage.Value = CurrPage.ToString();
        }

        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int lastPage = 0;
            // An empty hidden field leaves lastPage at 0.
            int.TryParse(hf_LastPage.Value, out lastPage);
            LastAndNext();
            this.GetApprovedCourses(lastPage);
            hf_currentPage.Value = lastPage.ToString();
        }

        protected void btnexportcourseslist_Click(object sender, EventArgs e)
        {


            GridView gvinfo = new GridView();
            BLWelbefen.classes.BLAdmin objblcourses = new BLWelbefen.classes.BLAdmin();
            int recordCount = 0;

            // This first call only reads the total RecordCount from a single page of PageSize
            // rows.
            DataSet ds = objblcourses.GetApprovedCourses(1, PageSize);
            int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);

            // For example, 23 records with PageSize 10 gives 2.3, which rounds up to 3 pages.
            double pageCountv = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int noOfPage = (int)Math.Ceiling(pageCountv);


            // Requesting page 1 with a size of PageSize times the page count, 30 in the example,
            // returns every record in one table.
            ds = objblcourses.GetApprovedCourses(1, PageSize * noOfPage);
            // These internal columns are dropped from the sheet; names not present in the table
            // are skipped by the Contains check.
            string[] columnsToRemove = { "User_Id", "ViewCount", "Email", "Course_Id", "PromoImageRandom_Id", "PromoImageType", "WelcomeEmailStatus", "Profile_Id", "ProfilePhoto", "Headline", "RecordCount", "FirstName", "LastName" };
            foreach (string columnName in columnsToRemove)
            {
                if (ds.Tables[0].Columns.Contains(columnName))
                    ds.Tables[0].Columns.Remove(columnName);
            }
            // Renames the remaining columns to readable headers; the GridView header row, and so
            // the sheet's column names, take these names.
            if (ds.Tables[0].Columns.Contains("RowNumber"))
            { ds.Tables[0].Columns["RowNumber"].ColumnName = "S.No"; }
            if (ds.Tables[0].Columns.Contains("Title"))
            { ds.Tables[0].Columns["Title"].ColumnName = "Course name"; }
            if (ds.Tables[0].Columns.Contains("studentsenrolled"))
            { ds.Tables[0].Columns["studentsenrolled"].ColumnName = "No. of students enrolled"; }
            if (ds.Tables[0].Columns.Contains("approvevideoscount"))
            { ds.Tables[0].Columns["approvevideoscount"].ColumnName = "No. of approved videos"; }
            if (ds.Tables[0].Columns.Contains("pendingvideoscount"))
            { ds.Tables[0].Columns["pendingvideoscount"].ColumnName = "No. of pending videos"; }
            if (ds.Tables[0].Columns.Contains("totalvideoscount"))
            { ds.Tables[0].Columns["totalvideoscount"].ColumnName = "No. of total videos"; }
            if (ds.Tables[0].Columns.Contains("approveattachmentcount"))
            { ds.Tables[0].Columns["approveattachmentcount"].ColumnName = "No. of approved attachments"; }
            if (ds.Tables[0].Columns.Contains("pendingattachmentcount"))
            { ds.Tables[0].Columns["pendingattachmentcount"].ColumnName = "No. of pending attachments"; }
            if (ds.Tables[0].Columns.Contains("totalattachmentcount"))
            { ds.Tables[0].Columns["totalattachmentcount"].ColumnName = "No. of total attachments"; }
            if (ds.Tables[0].Columns.Contains("rating"))
            { ds.Tables[0].Columns["rating"].ColumnName = "Average rating"; }
            if (ds.Tables[0].Columns.Contains("Username"))
            { ds.Tables[0].Columns["Username"].ColumnName = "Teacher name"; }
            if (ds.Tables[0].Columns.Contains("CategoryName"))
            { ds.Tables[0].Columns["CategoryName"].ColumnName = "Category"; }
            if (ds.Tables[0].Columns.Contains("TicketPrice"))
            { ds.Tables[0].Columns["TicketPrice"].ColumnName = "Price"; }


            // The GridView is never added to the page; binding it only produces header and cell
            // text, and each value is then copied as a string into a new table.
            gvinfo.DataSource = ds.Tables[0].DefaultView;
            gvinfo.DataBind();

            DataTable dt = new DataTable("AllCourses");
            foreach (TableCell cell in gvinfo.HeaderRow.Cells)
            {
                dt.Columns.Add(cell.Text);
            }
            foreach (GridViewRow row in gvinfo.Rows)
            {
                dt.Rows.Add();
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    // Decoding reverses the GridView encoding, and "&nbsp;" becomes a non-breaking
                    // space character. Columns added by name are strings, so every value lands in
                    // the sheet as text.
                    dt.Rows[dt.Rows.Count - 1][i] = HttpUtility.HtmlDecode(row.Cells[i].Text);
                }
            }

            using (XLWorkbook wb = new XLWorkbook())
            {
                var ws = wb.Worksheets.Add(dt);
                // Sets a fixed width of 15 for columns A through AH.
                ws.Columns("A:AH").Width = 15;

                // Clearing drops any page output already buffered, so the response body holds only
                // the workbook.
                Context.Response.Clear();
                Context.Response.Buffer = true;
                Context.Response.Charset = "";
                Context.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                Context.Response.AddHeader("content-disposition", "attachment;filename=AllCourses.xlsx");
                using (MemoryStream MyMemoryStream = new MemoryStream())
                {
                    wb.SaveAs(MyMemoryStream);
                    MyMemoryStream.WriteTo(Context.Response.OutputStream);
                    Context.Response.Flush();
                    // Ending the response stops the page lifecycle, so no page markup is appended
                    // after the file.
                    Context.Response.End();
                }

            }




        }

        #region "PageIndexingMethods"

        /// <summary>
        /// State for page 1: Next and Last are active in the link colour, while First and Previous
        /// are disabled and shown in black.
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
        /// State for the last page, the mirror of FirstAndPrevious.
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
        /// State for a middle page, with all four buttons active.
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

        #endregion "PageIndexgMEthods"

        private void PopulatePager(int recordCount, int currentPage)
        {
            // The page count rounds up: 47 records give 4.7, so 5 pages, and this count goes to
            // hf_LastPage for the navigation handlers.
            double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            hf_LastPage.Value = pageCount.ToString();
            List<ListItem> pages = new List<ListItem>();
            int startIndex = 1, endIndex = 1;
            // Builds numbers only when there is at least one page; with a count of 0 the list
            // stays empty and the pager renders nothing.
            if (pageCount > 1 || pageCount == 1)
            {
                switch (currentPage)
                {
                    // Pages 1 to 4 all show the first five numbers, or every page when there are
                    // fewer than six.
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
                    // From page 5 on, the window centres on the current page and shifts left near
                    // the end so five numbers stay visible; with 12 pages, page 7 shows 5 to 9,
                    // page 11 shows 8 to 12, and page 12 also shows 8 to 12.
                    default:
                        if (currentPage == pageCount - 1)
                        {
                            startIndex = currentPage - 3;
                        }
                        else if (currentPage == pageCount)
                        {
                            startIndex = currentPage - 4;
                        }
                        else
                        {
                            startIndex = currentPage - 2;
                        }

                        // The end is capped at pageCount; with 6 pages and page 5 current, the
                        // window is 2 to 6.
                        endIndex = currentPage + 2;
                        if (pageCount > endIndex)
                        {
                            endIndex = currentPage + 2;
                        }
                        else
                        {
                            endIndex = pageCount;
                        }
                        break;
                }


                for (int i = startIndex; i <= endIndex; i++)
                {
                    // The third argument is the enabled flag, so the current page's number renders
                    // disabled.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != currentPage));
                }

                // A single number means a single page, so Next and Last are disabled.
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



        protected void rpt_aprovedcourses_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // Edit puts the row's command argument straight into the details path.
                Response.Redirect("/courselistdetails/" + e.CommandArgument.ToString());
            }
            else if (e.CommandName == "Refund")
            {
                // The full argument is kept in session while only the part before the first '~'
                // goes into the URL; an argument "15~abc" redirects to "/refunddetails/15".
                Session["RefundDetails"] = e.CommandArgument;
                Response.Redirect("/refunddetails/" + e.CommandArgument.ToString().Split('~')[0]);
            }
        }
    }

}
