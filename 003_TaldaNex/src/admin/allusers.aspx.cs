/*
 * Admin page that lists registered users ten at a time in a repeater, with a numbered pager and
 * two Excel exports. Every request first checks the session for a logged-in admin and otherwise
 * redirects to the admin login. Getallregisteredusers is the single path that fetches a page of
 * users, binds it and rebuilds the pager through PopulatePager. The pager handlers share state
 * through the hidden fields hf_currentPage and hf_LastPage, which survive postbacks, and then call
 * FirstAndPrevious, LastAndNext or common to set which of the First, Previous, Next and Last links
 * are enabled. The export buttons stream an .xlsx workbook built with ClosedXML and end the
 * response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using ZennoRio.classes;
using System.Web.UI.WebControls;
using System.Data;
using BLWelbefen.classes;
using System.Data.OleDb;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using ClosedXML.Excel;
namespace TaldaNex.admin
{
    public partial class allusers : System.Web.UI.Page
    {
        #region "private variables"
        /// <summary>
        /// Holds the user id parsed from a repeater command just before redirecting to that user's
        /// details; it is 0 when the argument does not parse.
        /// </summary>
        int UserId = 0;
        /// <summary>
        /// Rows per page, shared by the listing query, the page-count math in PopulatePager and the
        /// full-list export, so changing it changes all three together.
        /// </summary>
        int PageSize = 10;
        #endregion

        #region BL OBJECT
        /// <summary>
        /// Business object whose Getallregisteredusers call supplies each page of users together
        /// with the total count.
        /// </summary>
        BLAdmin objblcourses = new BLAdmin();
        PLCourseReview objplcoursereview = new PLCourseReview();
        #endregion
        #region    "protected private fields"
        /// <summary>
        /// Runs the admin check on every request but binds page 1 only on the first GET; on
        /// postbacks the pager and command handlers decide what to bind.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "All Users" + " - " + "Admin";
            if (IsPageValidRequest())
            {
                if (!this.Page.IsPostBack)
                {
                    Getallregisteredusers(1);
                   
                }
            }
        }
        
        #endregion
        #region "private methods"
         /// <summary>
         /// Fetches one page of users and refreshes everything that depends on it. The total count
         /// is read from the RecordCount column of the first returned row, so it is read only when
         /// at least one row exists, and it feeds PopulatePager. With no rows the list is hidden, a
         /// centred message shows instead and both export buttons are hidden, while the pager is
         /// left as it was last bound.
         /// </summary>
         private void Getallregisteredusers(int pageIndex)
        {
            int recordCount = 0;
            objplcoursereview.PageIndex = pageIndex;
            objplcoursereview.PageSize = PageSize;
            objplcoursereview.ApprovalStatus = 0;
            DataSet ds = objblcourses.Getallregisteredusers(pageIndex, PageSize);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // If RecordCount fails to parse, recordCount stays 0, which gives a page count of
                // 0 and an empty pager.
                int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display","none");
                rpt_users.DataSource = ds.Tables[0].DefaultView;
                rpt_users.DataBind();
                PopulatePager(recordCount, pageIndex);
                btn_exportusercourselist.Style.Add("display", "block");
                btn_exportuserlist.Style.Add("display", "block");
            }
            else { viewCourses.Style.Add("display", "none"); viewCoursesnone.Style.Add("display", "block"); viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>"; btn_exportusercourselist.Style.Add("display", "none"); btn_exportuserlist.Style.Add("display", "none"); }
           
        }

         /// <summary>
         /// Only data rows (Item and AlternatingItem) act. The command argument is taken as the
         /// user id and the browser is sent to /admin/alluserdetails/{id}, so a non-numeric
         /// argument leads to /admin/alluserdetails/0.
         /// </summary>
         protected void rpt_users_ItemCommand(object source, RepeaterCommandEventArgs e)
         {
             if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
             {
                 string commandArgument = e.CommandArgument.ToString();
                 int.TryParse(commandArgument, out UserId);
                 Response.Redirect("/admin/alluserdetails/" + UserId);
             }
         }
        #endregion

        #region "private properties"
         /// <summary>
         /// Gate used at the start of Page_Load: an admin id above 0 in the session passes.
         /// Otherwise Response.Redirect with endResponse true ends the request, so the caller does
         /// not normally see the false return.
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
         /// Reads the admin account stored in session under 'LoggedAdminUserAccount'. When none is
         /// stored it returns a new empty instance instead of null, so callers can read
         /// AdminUser_Id without a null check.
         /// </summary>
         private LoggedAdminUserAccount LoggedAdminAccount
         {
             get
             {
                 if (Session["LoggedAdminUserAccount"] != null)
                 {
                     LoggedAdminUserAccount loggedUserAccount = (LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                     return loggedUserAccount;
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
        //change to rechercer paginition
        public string RebuildUrl(string title, int maxLength)
        {

            // Builds a URL slug from the lower-cased title. Each run of word characters (letters,
            // digits, underscore) is appended with a trailing dash while the slug stays within
            // maxLength, and the first word that would overflow stops the loop. Example: 'Hello,
            // World!' with maxLength 8 gives 'hello-'; then 6 + 5 > 8 stops the loop, and trimming
            // the dash leaves 'hello'.
            Match m = System.Text.RegularExpressions.Regex.Match(title.ToLower(), "[\\w]+");

            System.Text.StringBuilder newTitle = new System.Text.StringBuilder("");

            bool exit = false;

            while (m.Success && !exit)
            {
                // The check counts the dashes already written but not the dash about to be
                // appended. That last dash is the one trimmed at the end, so the final slug still
                // fits within maxLength: 'hello-' plus 'ab' is 8, giving 'hello-ab-' and then
                // 'hello-ab'.
                if (newTitle.Length + m.Value.Length <= maxLength)
                {

                    newTitle.Append(m.Value + "-");

                }

                else
                {

                    exit = true;

                    // The oversized word is truncated only when nothing has been appended yet, so
                    // 'abcdefghij' with maxLength 4 gives 'abcd' rather than an empty slug.
                    if (newTitle.Length == 0)

                        newTitle.Append(m.Value.Substring(0, maxLength));

                }
                //Continue looping to the next found value
                m = m.NextMatch();

            }

            //We might have a trailing dash deal with it here

            if (newTitle.Length > 0 && newTitle[newTitle.Length - 1] == '-')

                newTitle.Remove(newTitle.Length - 1, 1);

            return newTitle.ToString();

        }// Rebuild Url
        #region Pagination
        /// <summary>
        /// Builds the numbered page links for rptPager, a window of at most five page numbers
        /// around currentPage. It also saves the page count in hf_LastPage.
        /// </summary>
        private void PopulatePager(int recordCount, int currentPage)
        {
            // Decimal division keeps the fraction that integer division would drop. For example,
            // 47 records at 10 per page gives 4.7, which Math.Ceiling turns into 5 pages, while
            // exactly 50 records gives 5.
            double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            // Saved for the Next, Last and Page_Changed handlers, which read it on later postbacks
            // to know which page is last.
            hf_LastPage.Value = pageCount.ToString();
            List<ListItem> pages = new List<ListItem>();
            int startIndex = 1, endIndex = 1;

            // True for any count of at least one page; with zero pages no links are built and an
            // empty list is bound.
            if (pageCount > startIndex || pageCount == startIndex)
            {
                // Pages 1 to 4 show the first five links, or fewer when there are fewer pages.
                // Later pages centre the window on the current page with two on each side and
                // shift it left near the end. Example with 10 pages: page 7 shows 5 to 9, page 9
                // shows 6 to 10, and page 10 shows 6 to 10.
                switch (currentPage)

                {

                    case 1:
                        startIndex = 1;
                        if (pageCount > 5) endIndex = 5; else endIndex = pageCount;
                        break;
                    case 2:
                        startIndex = 1;
                        if (pageCount > 5) endIndex = 5; else endIndex = pageCount;
                        break;
                    case 3:
                        startIndex = 1;
                        if (pageCount > 5) endIndex = 5; else endIndex = pageCount;
                        break;
                    case 4:
                        startIndex = 1;
                        if (pageCount > 5) endIndex = 5; else endIndex = pageCount;
                        break;


                    default:
                        // Near the end the window starts further back so it still holds five
                        // numbers. With 5 pages and current page 5 it starts at 1, and the clip
                        // below ends it at 5.
                        if (currentPage == pageCount - 1) startIndex = currentPage - 3;
                        else if (currentPage == pageCount) startIndex = currentPage - 4;
                        else startIndex = currentPage - 2;
                        endIndex = currentPage + 2;
                        // Clips the window at the last page; when pageCount equals currentPage + 2
                        // both branches give the same end.
                        if (pageCount > endIndex) endIndex = currentPage + 2; else endIndex = pageCount;
                        break;


                }
                for (int i = startIndex; i <= endIndex; i++)
                {
                    // The third ListItem argument is Enabled, so the current page's link is the
                    // only disabled one in the window.
                    pages.Add(new ListItem(i.ToString(), i.ToString(), i != currentPage));
                }
                // A window of one number, as with a single page of users, switches Next and Last
                // off and greys them.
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
        /// Handles a click on a numbered link, whose CommandArgument carries its page number. The
        /// page is fetched first so that hf_LastPage is refreshed before it is read here. The
        /// handler then remembers the page in hf_currentPage and sets the links for the first, last
        /// or a middle position.
        /// </summary>
        protected void Page_Changed(object sender, EventArgs e)
        {
            int lastpage;
            int currentPage = int.Parse((sender as LinkButton).CommandArgument);
            Getallregisteredusers(currentPage);
            hf_currentPage.Value = currentPage.ToString();
            int.TryParse(hf_LastPage.Value, out lastpage);

            //If Page Is First Leave Previous and First Links=>
            if (currentPage == 1)
            {
                FirstAndPrevious();
            }
            //If Page Is Last Leave Next and Last Links=>
            else if (currentPage == lastpage)
            {
                LastAndNext();
            }
            else
            {
                common();
            }

        }

        //On clicking first link the page,set the currentpage to 1 and re-enable the next and last Link=>

        protected void lb_First_Click(object sender, EventArgs e)
        {
            // The fetch runs before FirstAndPrevious, so the link states set here are the last
            // ones applied on this request, after any change PopulatePager made.
            Getallregisteredusers(1);
            hf_currentPage.Value = "1";
            FirstAndPrevious();

        }
        //On clicking previous link the page,set the currentpage and re-enable the next and last Link=>

        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            int currentPage;
            // hf_currentPage is empty before any pager click, so TryParse yields 0, which is
            // treated as page 1, and Previous never goes below 1. Example: from page 3 it moves to
            // 2 and calls common; from page 2 it moves to 1 and calls FirstAndPrevious.
            int.TryParse(hf_currentPage.Value, out currentPage);
            if (currentPage == 0) currentPage = 1;
            if (currentPage > 1) currentPage--;
            // Link states are set before the fetch here, so PopulatePager can still disable Next
            // and Last afterwards when its window holds one number.
            if (currentPage == 1) FirstAndPrevious();
            else common();
            Getallregisteredusers(currentPage);
            hf_currentPage.Value = currentPage.ToString();
        }
        //On clicking next link the page,set the currentpage,and re-enable the first link and previous=>

        protected void lb_Next_Click(object sender, EventArgs e)
        {
            int currentPage;
            // Missing values parse to 0: an unset current page counts as 1, and Next advances only
            // while the page is below the stored last page. Example with 5 pages: from page 4 it
            // moves to 5 and calls LastAndNext; from page 2 it moves to 3 and calls common.
            int.TryParse(hf_currentPage.Value, out currentPage);
            int totalPage;
            int.TryParse(hf_LastPage.Value, out totalPage);
            if (currentPage == 0) currentPage++;
            if (currentPage < totalPage) currentPage++;
            if (currentPage == totalPage) LastAndNext();
            else common();
            Getallregisteredusers(currentPage);
            hf_currentPage.Value = currentPage.ToString();
        }
        //On clicking the last link the page,set the currentpage,and re-enable the first and previous link=>

        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int lastpage;
            // Jumps to the page number saved by the last PopulatePager call; an empty hf_LastPage
            // parses to 0, so page 0 is requested.
            int.TryParse(hf_LastPage.Value, out lastpage);
            LastAndNext();
            Getallregisteredusers(lastpage);
            hf_currentPage.Value = lastpage.ToString();

        }
        #endregion
         /// <summary>
         /// Exports every user-course enrolment to UsersEnrollCourseList.xlsx. Columns are renamed
         /// first so the GridView header cells carry readable titles. The grid is bound only to
         /// produce header and cell text, which is then copied into a new DataTable that ClosedXML
         /// writes as a worksheet.
         /// </summary>
         protected void btnexportusercourselist_Click(object sender, EventArgs e)
        {
             GridView GridView2 = new GridView();
             BLAdmin objblcourses = new BLAdmin();
             DataSet ds = objblcourses.UsersEnrollCourseList();
             // Each rename is skipped when its column is absent, so a missing column does not
             // throw here.
             if (ds.Tables[0].Columns.Contains("RowNumber")) ds.Tables[0].Columns["RowNumber"].ColumnName = "S.No";
             if (ds.Tables[0].Columns.Contains("Title")) ds.Tables[0].Columns["Title"].ColumnName = "Course name";
             if (ds.Tables[0].Columns.Contains("Teachername")) ds.Tables[0].Columns["Teachername"].ColumnName = "Teacher name";
             
             // Keeps a header row even when there are no rows, so HeaderRow is not null in the
             // column-copy loop below.
             GridView2.ShowHeaderWhenEmpty = true;
             GridView2.DataSource = ds.Tables[0].DefaultView;
             GridView2.DataBind();

             DataTable dt = new DataTable("UsersEnrollCourseList");
             // Column names come from the header text, so the sheet headers are the renamed
             // titles.
             foreach (TableCell cell in GridView2.HeaderRow.Cells)
             {
                 dt.Columns.Add(cell.Text);
             }

             foreach (GridViewRow row in GridView2.Rows)
             {
                 dt.Rows.Add();
                 for (int j = 0; j < row.Cells.Count; j++)
                 {
                     // Grid cell text is HTML-encoded and empty cells hold &nbsp;, so the text is
                     // decoded before it goes into the sheet.
                     dt.Rows[dt.Rows.Count - 1][j] = HttpUtility.HtmlDecode(row.Cells[j].Text);
                 }
             }

             using (XLWorkbook wb = new XLWorkbook())
             {
                 var worksheet = wb.Worksheets.Add(dt);
                 // Gives a fixed width of 15 to columns A through AH, a range of 34 columns.
                 worksheet.Columns("A:AH").Width = 15;
                 //Prepare the response
                 HttpResponse httpResponse = Context.Response;
                 // Clears anything already buffered for the page so that the response body is only
                 // the workbook. The content type and attachment header make the browser save it
                 // as UsersEnrollCourseList.xlsx.
                 httpResponse.Clear();
                 httpResponse.Buffer = true;
                 httpResponse.Charset = "";
                 httpResponse.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                 httpResponse.AddHeader("content-disposition", "attachment;filename=" + "UsersEnrollCourseList" + ".xlsx");

                 //Flush the workbook to the Response.OutputStream
                 using (MemoryStream memoryStream = new MemoryStream())
                 {
                     // The workbook is saved to memory first and then copied to the output stream.
                     // End then stops the page lifecycle, so no page HTML follows the file.
                     wb.SaveAs(memoryStream);
                     memoryStream.WriteTo(httpResponse.OutputStream);
                     httpResponse.Flush();
                     httpResponse.End();
                 }
             }
            
         }
        /// <summary>
        /// Exports all registered users to AllUsers.xlsx. The listing query is paged, so it is
        /// called twice: first for page 1 to read the total RecordCount, then for page 1 with a
        /// page size of PageSize × pageCount, which fits every user on one page. Example: 47 users
        /// gives 5 pages and a second call with size 50.
        /// </summary>
        protected void btnexportuserlist_Click(object sender, EventArgs e)
         {
             GridView GridView2 = new GridView();
             BLAdmin objblcourses = new BLAdmin();
             int recordCount = 0;
             DataSet ds = objblcourses.Getallregisteredusers(1, PageSize);
             int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);
             double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
             int pageCount = (int)Math.Ceiling(dblPageCount);

             DataSet ds1 = objblcourses.Getallregisteredusers(1, PageSize * pageCount);

             // The internal id and the repeated total count are dropped so they do not appear as
             // sheet columns.
             string[] ColumnNames_to_remove = { "User_Id", "RecordCount" };

             foreach (string colName in ColumnNames_to_remove)
             {
                 if (ds1.Tables[0].Columns.Contains(colName))
                     ds1.Tables[0].Columns.Remove(colName);
             }
             // Renames run before binding, so the grid headers, and through them the sheet
             // headers, use these readable titles; absent columns are skipped.
             if (ds1.Tables[0].Columns.Contains("RowNumber")) ds1.Tables[0].Columns["RowNumber"].ColumnName = "S.No";
             if (ds1.Tables[0].Columns.Contains("AccountCreatedDate")) ds1.Tables[0].Columns["AccountCreatedDate"].ColumnName = "Joined date";
             if (ds1.Tables[0].Columns.Contains("Username")) ds1.Tables[0].Columns["Username"].ColumnName = "User Name";
             if (ds1.Tables[0].Columns.Contains("enrolledcount")) ds1.Tables[0].Columns["enrolledcount"].ColumnName = "Courses enrolled";
             if (ds1.Tables[0].Columns.Contains("CourseCompleted")) ds1.Tables[0].Columns["CourseCompleted"].ColumnName = "Courses Completed";
             if (ds1.Tables[0].Columns.Contains("course_created")) ds1.Tables[0].Columns["course_created"].ColumnName = "No. of courses created";
             if (ds1.Tables[0].Columns.Contains("course_pending")) ds1.Tables[0].Columns["course_pending"].ColumnName = "No. of courses pending";
             if (ds1.Tables[0].Columns.Contains("course_rejected")) ds1.Tables[0].Columns["course_rejected"].ColumnName = "No. of courses rejected";
             if (ds1.Tables[0].Columns.Contains("course_approved")) ds1.Tables[0].Columns["course_approved"].ColumnName = "No. of courses approved";
             
             GridView2.DataSource = ds1.Tables[0].DefaultView;
             GridView2.DataBind();

             DataTable dt = new DataTable("AllUsers");
             foreach (TableCell cell in GridView2.HeaderRow.Cells)
             {
                 dt.Columns.Add(cell.Text);
             }

             foreach (GridViewRow row in GridView2.Rows)
             {
                 dt.Rows.Add();
                 for (int j = 0; j < row.Cells.Count; j++)
                 {
                     dt.Rows[dt.Rows.Count - 1][j] = HttpUtility.HtmlDecode(row.Cells[j].Text);
                 }
             }

             using (XLWorkbook wb = new XLWorkbook())
             {
                 // Same sheet and response steps as the enrolment export, with AllUsers as the
                 // table and file name.
                 var worksheet = wb.Worksheets.Add(dt);
                 worksheet.Columns("A:AH").Width = 15;
                 //Prepare the response
                 HttpResponse httpResponse = Context.Response;
                 httpResponse.Clear();
                 httpResponse.Buffer = true;
                 httpResponse.Charset = "";
                 httpResponse.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                 httpResponse.AddHeader("content-disposition", "attachment;filename=" + "AllUsers" + ".xlsx");

                 //Flush the workbook to the Response.OutputStream
                 using (MemoryStream memoryStream = new MemoryStream())
                 {
                     wb.SaveAs(memoryStream);
                     memoryStream.WriteTo(httpResponse.OutputStream);
                     httpResponse.Flush();
                     httpResponse.End();
                 }
             }
            
         }
        
        /// <summary>
        /// First-page state: Next and Last are enabled in the orange link colour with a pointer
        /// cursor, while First and Previous are disabled in black with a default cursor.
        /// </summary>
        public void FirstAndPrevious() // Method Used When Page is first and Both First and Next Button logic=>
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
        /// Mirror of FirstAndPrevious for the last page: Next and Last are disabled and black,
        /// while First and Previous are enabled and orange.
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
        /// Middle-page state: all four navigation links are enabled and styled as active.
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

        #region "Grid View paging events"
        #endregion
    }
}
