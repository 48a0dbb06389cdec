/*
 * Admin page that pages through rows returned by Get_SearchPageWise, ten at a time, in a repeater
 * with a numbered pager and First/Previous/Next/Last links. Every request first checks the session
 * for a logged-in admin and redirects to the login page otherwise. Get_CoursesPageWise fetches one
 * page, cuts each IP Address value at its first colon, binds the rows and calls PopulatePager,
 * which writes the last page number to hf_LastPage. On later postbacks the click handlers read
 * hf_currentPage and hf_LastPage, choose a target page, set the enabled state and colour of the
 * four links, and reload that page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLWelbefen.classes;
using ZennoRio.classes;
using System.Data;
using System.Text.RegularExpressions;
using System.Text;
using System.Net.Mail;

namespace TaldaNex.admin
{
    public partial class searchhistory : System.Web.UI.Page
    {
        int Course_Id = 0;
        string Course_Name = string.Empty;
        string Category_Name = string.Empty;
        string Name = string.Empty;
        string Language = string.Empty;
        string Price = string.Empty;
        string Email = string.Empty;

        BLAdmin AdminBLObj = null;
        BLCourse CourseBLObj = null;
        /// <summary>
        /// Rows per page. The same value goes to the data call and into PopulatePager's page-count
        /// math, so the fetched page and the pager always agree.
        /// </summary>
        private int PageSize = 10;
        flikndataservices dataservicesObj = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "Search History - Admin";

            if (IsPageValidRequest())
            {
                // Only the first GET loads page 1. Postbacks are served by the pager click
                // handlers, and each of them reloads the page it chooses.
                if (!Page.IsPostBack)
                {

                    Get_CoursesPageWise(1);
                }
            }
        }


        /// <summary>
        /// Binds every row from Get_New_Courses for the given action name to the same repeater,
        /// with no paging. With no rows it hides the list and shows the empty message instead. It
        /// expects the DataSet to contain at least one table.
        /// </summary>
        public void Get_Courses(string ActionName)
        {
            AdminBLObj = new BLAdmin();
            string rootpath = CommonConfig.RootPath;

            DataSet ds = AdminBLObj.Get_New_Courses(ActionName);

            if (ds.Tables[0].Rows.Count > 0)
            {

                viewSearch.Style.Add("display", "block");
                viewSearchnone.Style.Add("display", "none");
                rpt_newSearch.DataSource = ds.Tables[0].DefaultView;
                rpt_newSearch.DataBind();

            }
            else
            {
                viewSearch.Style.Add("display", "none");
                viewSearchnone.Style.Add("display", "block");
                viewSearchnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'>  No approval courses.</div>";
            }
        }

        private void Get_CoursesPageWise(int pageIndex)
        {
            AdminBLObj = new BLAdmin();
            int recordCount = 0;
            string rootpath = CommonConfig.RootPath;
            String coursestatus = string.Empty;
            // Only the requested page of rows comes back. Each row also carries the total across
            // all pages in a RecordCount column, which is read from the first row below.
            DataSet ds1 = AdminBLObj.Get_SearchPageWise("GetSearchPageWise", pageIndex, PageSize);


            if (ds1.Tables[0].Rows.Count > 0)
            {

                // Keeps only the text before the first colon of each IP Address value, so
                // "host:8080" becomes "host". A value with no colon is left unchanged.
                for (int i = 0; i <= ds1.Tables[0].Rows.Count - 1; i++)
                {

                    String IPAddress = ds1.Tables[0].Rows[i]["IP Address"].ToString();
                    string[] IP = IPAddress.Split(':');

                    ds1.Tables[0].Rows[i]["IP Address"] = IP[0].ToString();
                    
                   
                }

                // hf_recordCount keeps the total for later postbacks. If the column is not a
                // number, recordCount stays 0 and the pager ends up empty.
                hf_recordCount.Value = ds1.Tables[0].Rows[0]["RecordCount"].ToString();
                int.TryParse(ds1.Tables[0].Rows[0]["RecordCount"].ToString(), out recordCount);
                viewSearch.Style.Add("display", "block");
                viewSearchnone.Style.Add("display", "none");
                rpt_newSearch.DataSource = ds1.Tables[0].DefaultView;
                rpt_newSearch.DataBind();

                // Runs after the total is known. It also rewrites hf_LastPage, which the Next,
                // Last and numbered-link handlers read afterwards.
                PopulatePager(recordCount, pageIndex);


            }
            else
            {
                viewSearch.Style.Add("display", "none");
                viewSearchnone.Style.Add("display", "block");
                viewSearchnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No approval courses.</div>";
            }
        }

        private void PopulatePager(int recordCount, int currentPage)
        {
            // The page count is the ceiling of records divided by page size. The division is done
            // in decimal to avoid integer truncation, so 23 records at 10 per page gives 2.3,
            // rounded up to 3.
            double pageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int pageCount_new = (int)Math.Ceiling(pageCount);
            hf_LastPage.Value = pageCount_new.ToString();


            List<ListItem> ini_pages = new List<ListItem>();
            int initial = 1;
            int show = 1;

            // With zero pages the switch is skipped and an empty list is bound, so no page numbers
            // appear.
            if (pageCount_new >= 1 || pageCount_new == 1)
            {
                // Pages 1 to 4 share the window 1..5, or 1..pageCount when there are fewer than
                // six pages. From page 5 on, the window spans two pages either side of the current
                // one and is shifted left near the end so five numbers stay visible. Page 5 of 6
                // gives initial 2 and show 6, and page 7 of 9 gives 5..9.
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
                    // The current page's item is the only one created with Enabled set to false.
                    ini_pages.Add(new ListItem(i.ToString(), i.ToString(), i != currentPage));
                }

                // initial equals show only when a single page exists, so Next and Last are
                // switched off here.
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
        /// Handles the numbered links, whose CommandArgument holds the page number. The data loads
        /// first, so PopulatePager has refreshed hf_LastPage before the comparison below. The local
        /// named recordCount holds that last page number.
        /// </summary>
        protected void Page_Changed(object sender, EventArgs e)
        {
            int recordCount;
            int pages = int.Parse((sender as LinkButton).CommandArgument);
            Get_CoursesPageWise(pages);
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



        #region commonMethods



        /// <summary>
        /// Passes only when the session holds an admin whose id is above zero. Otherwise
        /// Response.Redirect with true ends the response, so the caller does not normally continue.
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
        /// Reads the admin account from session state. When none is stored it returns a new
        /// LoggedAdminUserAccount, so callers never get null.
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
        /// Builds a lowercase, hyphen-joined slug from the runs of word characters in title,
        /// stopping at the first word that would push the length past maxLength. With maxLength 11,
        /// "Hello World Foo" becomes "hello-", then "hello-world-", stops at "foo" and trims the
        /// final hyphen to give "hello-world". A first word longer than maxLength is cut to
        /// maxLength. The title must contain at least one word character, because the last step
        /// indexes the result's final character.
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
        /// Loads page 1 and records it in hf_currentPage, then sets the first-page link state.
        /// </summary>
        protected void lb_First_Click(object sender, EventArgs e)
        {
            Get_CoursesPageWise(1);
            hf_currentPage.Value = "1";

            FirstAndPrevious();
        }

        /// <summary>
        /// A missing or unreadable current page counts as 1, and the page is lowered only while it
        /// is above 1. The link state is set before the reload, so PopulatePager's single-page
        /// check can still turn Next and Last off.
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

            Get_CoursesPageWise(pages);
            hf_currentPage.Value = pages.ToString();
        }

        /// <summary>
        /// Moves forward only while below the last page stored by PopulatePager, and reaching the
        /// last page disables Next and Last. If hf_LastPage is empty, lastpages is 0 and the page
        /// is not advanced.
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

            Get_CoursesPageWise(pages);
            hf_currentPage.Value = pages.ToString();
        }

        /// <summary>
        /// Jumps to the page number stored in hf_LastPage with Next and Last disabled.
        /// </summary>
        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int lastpagevalue;

            int.TryParse(hf_LastPage.Value, out lastpagevalue);

            LastAndNext();

            Get_CoursesPageWise(lastpagevalue);
            hf_currentPage.Value = lastpagevalue.ToString();
        }

        /// <summary>
        /// First-page state: First and Previous are disabled, black and given a default cursor,
        /// while Next and Last are enabled in the accent colour with a pointer.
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
        /// Last-page state, the mirror of FirstAndPrevious: Next and Last are disabled and First
        /// and Previous are enabled.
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
        /// Middle-page state, with all four links enabled in the accent colour.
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
    }
}
