/*
 * Lists courses awaiting approval to a logged-in admin, ten per page, and lets the admin open,
 * approve or reject each one. Page_Load checks the admin session and binds page 1 once. After
 * that, the pager buttons and the repeater's commands each reload a page through
 * Get_CoursesPageWise, which also rebuilds the page-number links through PopulatePager. Paging
 * state is carried between postbacks in three hidden fields: the current page, the last page and
 * the total record count from the latest load. An approval or rejection writes the new status,
 * reloads the list and mails the course owner a Spanish message built from a shared HTML template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZennoRio.classes;
using System.Web.UI.HtmlControls;
using System.Data;
using BLWelbefen.classes;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace TaldaNex.admin
{
    public partial class newcourses : System.Web.UI.Page
    {
        /// <summary>
        /// These course fields are filled from the pipe-separated command argument of a Yes or No
        /// command and then passed to the mail builder. They keep no value from one request to the
        /// next.
        /// </summary>
        private int Course_Id = 0;
        private string Course_Name = string.Empty;
        private string Category_Name = string.Empty;
        private string Name = string.Empty;
        private string Language = string.Empty;
        private string Price = string.Empty;
        private string Email = string.Empty;
        private BLAdmin AdminBLObj = null;
        private BLCourse CourseBLObj = null;
        /// <summary>
        /// Rows per page. This one value is the page size of the query, the divisor in
        /// PopulatePager and the factor in the last-page check after an approval, so the three stay
        /// consistent only through it.
        /// </summary>
        private int PageSize = 10;
        /// <summary>
        /// Mail service object. changeHtmlDtls reads this field rather than a parameter, so it must
        /// be assigned before that call, as the Yes and No branches do.
        /// </summary>
        private flikndataservices dataservicesObj = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Courses Approval - Admin";
            if (IsPageValidRequest())
            {
                // Only the first request binds page 1; on postbacks the event handlers choose
                // which page to bind.
                if (!this.Page.IsPostBack)
                {
                    Get_CoursesPageWise(1);
                }
            }
        }

        /// <summary>
        /// Handles the three row commands. Course jumps to the course content page. Yes and No both
        /// expect a CommandArgument of at least nine pipe-separated fields, in the order id, course
        /// name, owner name, category, language, price, owner email, image name and file name, and
        /// throw an index error when fewer are present.
        /// </summary>
        protected void rpt_newcourses_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            

            if (e.Item.ItemType == ListItemType.AlternatingItem ||
                    e.Item.ItemType == ListItemType.Item)
            {
                int actionid = 0;

                int currentPage = 0;
                // The hidden fields hold the state written by the last load. TryParse leaves 0
                // when a field is empty, and the code below treats a current page of 0 as page 1.
                int.TryParse(hf_currentPage.Value, out currentPage);

                int LastPage = 0;
                int.TryParse(hf_LastPage.Value, out LastPage);

                int recordCount = 0;
                int.TryParse(hf_recordCount.Value, out recordCount);

                // Copy of the last page number taken before any change below, used in the
                // empty-page check.
                int iLastPage = LastPage;
                int fromno = 0;
                //check courselist is one item after deleation
               
                string rootpath = CommonConfig.RootPath;

                string imagepath;
                string str1;
                    if (e.CommandName == "Course")
                    {
                        string _url = e.CommandArgument.ToString();
                        int.TryParse(_url, out Course_Id);
                        // Response.Redirect ends the response, so nothing after it in this handler
                        // runs for a Course command.
                        Response.Redirect("/coursecontent/" + Course_Id);

                    }
                   
                    else if (e.CommandName.Equals("Yes"))
                    {
                       
                            CourseBLObj = new BLCourse();

                            string[] args = e.CommandArgument.ToString().Split('|');
                            // A non-numeric id leaves Course_Id at 0, which is still passed to
                            // Approval_Status.
                            int.TryParse(args[0].ToString(), out Course_Id);
                            Course_Name = args[1].ToString();
                            Name = args[2].ToString();
                            Category_Name = args[3].ToString();
                            Language = args[4].ToString();
                            Price = args[5].ToString();
                            Email = args[6].ToString();
                            string _image1 = args[7].ToString();
                            string _file = args[8].ToString();



                            actionid = 1;
                            // Promo image path under the owner's folder. It falls back to the
                            // default course image when the mapped file does not exist.
                            imagepath = rootpath + "/" + Email + "/courses/promoimages/" + _image1 + _file;
                            if (System.IO.File.Exists(Server.MapPath(imagepath)))
                                str1 = imagepath;
                            else
                                str1 = "/img/courseimage.jpg";

                            // Public course link of the form /cursos/{category slug}/{course
                            // name}/{id}. Only the category goes through RebuildUrl; the course
                            // name is used as given.
                            string _courselink = "/cursos/" + RebuildUrl(Category_Name, 300) + '/' + Course_Name + "/" + Course_Id;

                            // Action 1 marks the course approved. A result of 0 or less leaves the
                            // list unreloaded and sends no mail.
                            int result = CourseBLObj.Approval_Status(Course_Id, actionid);
                            if (result > 0)
                            {

                                if (currentPage == 0)
                                    currentPage = 1;
                                // An approved course leaves this list, so if it was the only row
                                // on the last page, that page would come back empty. recordCount
                                // is the count before the removal: with PageSize 10, LastPage 3
                                // and recordCount 21, fromno is 20 - 21 = -1, so the view steps
                                // back to page 2 and both hidden fields are set to 2.
                                if (currentPage == LastPage)
                                {
                                    fromno = PageSize * (iLastPage - 1) - recordCount;
                                    if (fromno == 1 || fromno == -1)
                                    {
                                        currentPage = (LastPage - 1);
                                        hf_currentPage.Value = currentPage.ToString();
                                        hf_LastPage.Value = currentPage.ToString();
                                    }
                                }
                                // Reloading also rewrites hf_recordCount and hf_LastPage from the
                                // new totals.
                                Get_CoursesPageWise(currentPage);

                                dataservicesObj = new flikndataservices();
                                string MailHtml = dataservicesObj.MailHtmlConent();
                                // Status "1" selects the approval subject and body in the mail.
                                changeHtmlDtls(MailHtml, Name, Category_Name, Course_Name, Language, Price, Email, "1");
                       
                            }

                        }
                        else if (e.CommandName.Equals("No"))
                        {

                            CourseBLObj = new BLCourse();
                            string[] args = e.CommandArgument.ToString().Split('|');
                            int.TryParse(args[0].ToString(), out Course_Id);
                            Course_Name = args[1].ToString();
                            Name = args[2].ToString();
                            Category_Name = args[3].ToString();
                            Language = args[4].ToString();
                            Price = args[5].ToString();
                            Email = args[6].ToString();
                            string _image1 = args[7].ToString();
                            string _file = args[8].ToString();



                            imagepath = rootpath + "/" + Email + "/courses/promoimages/" + _image1 + _file;
                            if (System.IO.File.Exists(Server.MapPath(imagepath)))
                                str1 = imagepath;
                            else
                                str1 = "/img/courseimage.jpg";

                            string _courselink = "/cursos/" + RebuildUrl(Category_Name, 300) + '/' + Course_Name + "/" + Course_Id;
                            

                            // Status 2 marks the course rejected. The page adjustment and reload
                            // below follow the same rules as the approval branch.
                            int result = CourseBLObj.Approval_Status(Course_Id, 2);
                            if (result > 0)
                            {
                               

                                if (currentPage == 0)
                                    currentPage = 1;
                                if (currentPage == LastPage)
                                {
                                    fromno = PageSize * (iLastPage - 1) - recordCount;
                                    if (fromno == 1 || fromno == -1)
                                    {
                                        currentPage = (LastPage - 1);
                                        hf_currentPage.Value = currentPage.ToString();
                                        hf_LastPage.Value = currentPage.ToString();
                                    }
                                }
                                Get_CoursesPageWise(currentPage);

                                dataservicesObj = new flikndataservices();
                                string MailHtml = dataservicesObj.MailHtmlConent();
                                // Status "0" selects the rejection subject and body.
                                changeHtmlDtls(MailHtml, Name, Category_Name, Course_Name, Language, Price, Email, "0");

                               
                            }
                        }
            }
        }

        /// <summary>
        /// Binds every course the business layer returns for ActionName as one list with no pager.
        /// An empty first table switches the page to the no-courses message instead.
        /// </summary>
        public void Get_Courses(string ActionName)
        {
            AdminBLObj = new BLAdmin();
            string rootpath = CommonConfig.RootPath;
            DataSet ds = AdminBLObj.Get_New_Courses(ActionName);
            // Assumes the data set holds at least one table; an empty table is the normal case of
            // nothing pending.
            if (ds.Tables[0].Rows.Count > 0)
            {
                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");

                rpt_newcourses.DataSource = ds.Tables[0].DefaultView;
                rpt_newcourses.DataBind();
            }
            else
            {
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'>" +
                                            "  No approval courses.</div>";
            }


        }

        /// <summary>
        /// Loads one page of pending courses. Every row carries the total count in a RecordCount
        /// column, so the first row's value is saved for the pager and for the post-approval page
        /// check.
        /// </summary>
        private void Get_CoursesPageWise(int pageIndex)
        {
            AdminBLObj = new BLAdmin();
            int RecordCount = 0;
            string rootpath = CommonConfig.RootPath;

            DataSet ds = AdminBLObj.Get_CoursesPageWise("GetCoursesPageWise", pageIndex, PageSize);

            
            // When the page is empty, only the no-courses message is shown; the hidden fields and
            // the pager keep their old values.
            if (ds.Tables[0].Rows.Count > 0)
            {
                hf_recordCount.Value = ds.Tables[0].Rows[0]["RecordCount"].ToString();
                int.TryParse(ds.Tables[0].Rows[0]["RecordCount"].ToString(), out RecordCount);

                viewCourses.Style.Add("display", "block");
                viewCoursesnone.Style.Add("display", "none");

                rpt_newcourses.DataSource = ds.Tables[0].DefaultView;
                rpt_newcourses.DataBind();
                PopulatePager(RecordCount, pageIndex);
            }
            else
            {
                viewCourses.Style.Add("display", "none");
                viewCoursesnone.Style.Add("display", "block");
                viewCoursesnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'>" +
                                            " No approval courses.</div>";
            }
        }

        /// <summary>
        /// Sets hf_LastPage and builds a window of at most five page links around currentPage.
        /// Pages 1 to 4 show links 1 through min(5, pageCount). Later pages show two links before
        /// and two after, shifting left near the end so that five remain when there are enough
        /// pages.
        /// </summary>
        private void PopulatePager(int recordCount, int currentPage)
        {
            // The page count rounds up: 23 records at 10 per page give 2.3, so 3 pages. With 0
            // records pageCount is 0, the block below is skipped and an empty pager is bound.
            double dblPageCount = (double)((decimal)recordCount / Convert.ToDecimal(PageSize));
            int pageCount = (int)Math.Ceiling(dblPageCount);
            hf_LastPage.Value = pageCount.ToString();

            List<ListItem> pages = new List<ListItem>();
            int startIndex = 1;
            int iiii = 1;
            if (pageCount > startIndex || pageCount == startIndex)
            {
                    switch (currentPage)
                    {
                        case 1:
                            startIndex = 1;
                            if (pageCount > 5)
                                iiii = 5;
                            else iiii = pageCount;
                            break;
                        case 2:
                            startIndex = 1;
                            if (pageCount > 5)
                                iiii = 5;
                            else iiii = pageCount;
                            break;
                        case 3:
                            startIndex = 1;
                            if (pageCount > 5)
                                iiii = 5;
                            else iiii = pageCount;
                            break;
                        case 4:
                            startIndex = 1;
                            if (pageCount > 5)
                                iiii = 5;
                            else iiii = pageCount;
                            break;
                        default:
                            // With pageCount 10: page 7 gives links 5 to 9, page 9 (second to
                            // last) gives 6 to 10, and page 10 gives 6 to 10.
                            if (currentPage == (pageCount - 1))
                                startIndex = currentPage - 3;
                            else if (currentPage == pageCount)
                                startIndex = currentPage - 4;
                            else
                                startIndex = currentPage - 2;
                            iiii = currentPage + 2;
                            if (pageCount > iiii)
                                iiii = currentPage + 2;
                            else iiii = pageCount;
                            break;
                    }
                    for (int i = startIndex; i <= iiii; i++)
                    {
                        // The third argument disables the link for the current page, so it cannot
                        // be chosen again.
                        pages.Add(new ListItem(i.ToString(), i.ToString(), (i != currentPage)));
                    }

                    // Equal bounds mean only one link is shown, so Next and Last are turned off.
                    // lb_Previous_Click, lb_Next_Click and lb_Last_Click style the buttons before
                    // loading, so for them this setting is the one that remains.
                    if (startIndex == iiii)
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
        /// Handles a click on a numbered link. Its CommandArgument is the page number, parsed with
        /// int.Parse, so a non-number throws. hf_LastPage is read after the load because
        /// PopulatePager has just refreshed it.
        /// </summary>
        protected void Page_Changed(object sender, EventArgs e)
        {
            int LastPage = 0;
            int page = int.Parse((sender as LinkButton).CommandArgument);
            Get_CoursesPageWise(page);
            hf_currentPage.Value = page.ToString();
            int.TryParse(hf_LastPage.Value, out LastPage);

            if (page == 1)
            {
                FirstAndPrevious();
            }
            else if(page == LastPage)
            {
                LastAndNext();
            }
            else {
                common();
            }
        }

        /// <summary>
        /// Returns true for a logged-in admin. Otherwise it redirects to the admin login with the
        /// response ended, so the false return does not normally reach the caller.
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
        /// Reads the admin account from session. When none is stored, it returns a new, unsaved
        /// instance and leaves the session unchanged.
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
        /// Turns a title into a lowercase slug of word runs joined by hyphens. Words are added
        /// while the running length plus the next word fits maxLength; the hyphen is not counted in
        /// that check. For "Diseño Web &amp; UX" the matches are diseño, web and ux, giving
        /// "diseño-web-ux", and the ampersand is dropped because it is not a word character. A
        /// title with no word characters yields an empty string.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {

            Match m1 = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder sb = new StringBuilder("");

            bool bMaxReached = false;
            while (m1.Success && !bMaxReached)
            {

                if (sb.Length + m1.Value.Length <= maxLength)
                {
                    //Append the evenly figured substring
                    sb.Append(m1.Value + "-");
                    m1 = m1.NextMatch();
                }
                else
                {
                    //Exit out of the loop immediatly
                    bMaxReached = true;
                    //If there is not one word smaller then the maxLength, just cut it and append it
                    if (sb.Length == 0)
                        sb.Append(m1.Value.Substring(0, maxLength));
                }
            } //end while
            // Drops the hyphen left after the last appended word.
            if (sb.Length > 0 && sb[sb.Length - 1] == '-')
                sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        } //end build url
        /// <summary>
        /// Jumps to page 1, then disables First and Previous.
        /// </summary>
        protected void lb_First_Click(object sender, EventArgs e)
        {
            Get_CoursesPageWise(1);
            hf_currentPage.Value = "1";
            FirstAndPrevious();
        }

        /// <summary>
        /// Steps back one page, never below 1; a missing current page counts as 1.
        /// </summary>
        protected void lb_Previous_Click(object sender, EventArgs e)
        {
            int currentPage = 0;
            int.TryParse(hf_currentPage.Value, out currentPage);
            if (currentPage == 0) currentPage = 1;
            if (currentPage > 1) {
                currentPage -= 1;
            }
            if (currentPage == 1)
                FirstAndPrevious();
            else
                common();

            Get_CoursesPageWise(currentPage);
            hf_currentPage.Value = currentPage.ToString();
            
        }

        /// <summary>
        /// Steps forward one page without passing hf_LastPage. For example, with LastPage 3, page 2
        /// becomes 3 and gets LastAndNext styling. At the last page the number stays the same and
        /// only the button states are applied.
        /// </summary>
        protected void lb_Next_Click(object sender, EventArgs e)
        {
            int currentPage = 0;
            int.TryParse(hf_currentPage.Value, out currentPage);
            int LastPage = 0;
            int.TryParse(hf_LastPage.Value, out LastPage);
            if (currentPage == 0) currentPage += 1;
            if (currentPage < LastPage)
            {
                currentPage += 1;
            }

            if (currentPage == LastPage)
                LastAndNext();
            else
                common();
            Get_CoursesPageWise(currentPage);
            hf_currentPage.Value = currentPage.ToString();

        }

        /// <summary>
        /// Loads the page stored in hf_LastPage by the previous load. If that field is empty, the
        /// value stays 0 and page 0 is requested.
        /// </summary>
        protected void lb_Last_Click(object sender, EventArgs e)
        {
            int currentPage = 0;
            int.TryParse(hf_LastPage.Value, out currentPage);
            LastAndNext();
            Get_CoursesPageWise(currentPage);
            hf_currentPage.Value = currentPage.ToString();
        }

        /// <summary>
        /// Button states for page 1: First and Previous off, Next and Last on. LastAndNext mirrors
        /// this for the last page, and common turns all four on for middle pages.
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

        public void LastAndNext(){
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
       


        //code for mail

        public void changeHtmlDtls(string MailHtml, string Name, string CategoryName, string CourseName, string Language, string Price, string Email,string Approval_Status)
        {
           

            // Fills the three placeholders of the shared mail template, using dataservicesObj,
            // which the caller must have set. The body comes from
            // mailbodyApprovalRejectedCourseMail for the given status.
            MailHtml = MailHtml.Replace("@templateheader", dataservicesObj.mailtemplateheader());
            MailHtml = MailHtml.Replace("@templatebody", dataservicesObj.mailtemplatebody( mailbodyApprovalRejectedCourseMail(Name, CourseName, Approval_Status)));
            MailHtml = MailHtml.Replace("@templatefooter", dataservicesObj.mailtemplatefooter());
            // The sender is a fixed display name with the address from the mail_from app setting.
            // A missing setting makes ToString throw before any mail is sent.
            string sender = "Welbefen" + "<" + System.Configuration.ConfigurationManager.AppSettings["mail_from"].ToString() + ">";
            string receiver = Email;
            string subject = string.Empty;
            // Any status other than "1" gets the rejection subject, so callers must pass "1" or
            // "0" to keep the subject in step with the body.
            if (Approval_Status == "1")
                subject = "¡Felicitaciones, hemos aprobado tu curso!";
            else
                subject = "Inténtalo Nuevamente";
            dataservicesObj.SendMail(sender, receiver, subject, MailHtml, true);
        }


        /// <summary>
        /// Builds the HTML body: a greeting with the encoded owner name, then a status paragraph.
        /// The course title appears with its first character upper-cased and HTML-encoded, and
        /// First throws on an empty title. For "1" the paragraph adds a login link built from
        /// urlpath(); for "0" it is the rejection text; any other value leaves the paragraph empty.
        /// </summary>
        private string mailbodyApprovalRejectedCourseMail(string Name, string coursetitle,string approved_status)
        {
            string body = string.Empty;
            string tag = string.Empty;
            if (approved_status == "1")
            {
                tag = "<br>Hemos aprobado tu curso " + "\"" + HttpUtility.HtmlEncode(coursetitle.First().ToString().ToUpper() + String.Join("", coursetitle.Skip(1))) + "\"" + " y ahora ya puedas añadir el material de este. Solo tienes que entrar a tu Panel y bajo 'Enseña' encontrarás habilitado el enlace.<br><br>Si tienes alguna duda, contáctanos en hola@contact.example;<br>";
                tag += "<br/>";
                string Apply_url = dataservicesObj.urlpath() + "/login";
                tag += "<a href=" + Apply_url + ">" + " Haga clic aquí " + "</a>" + " para cargar el material de tu curso!";
                tag += "¡Nos vemos pronto!<br><br>Welbefen Team";
            }
            if (approved_status == "0")
            {
                tag = "Lamentablemente, hemos rechazado la solicitud de tu" + "<span style=" + "color:#238456;>" + "\"" + HttpUtility.HtmlEncode(coursetitle.First().ToString().ToUpper() + String.Join("", coursetitle.Skip(1))) + "\"" + "</span>" + "Realmente queremos que enseñes con nosotros. Por eso, te animamos a que lo hagas nuevamente." + "<br/>" + "Si quieres saber por qué rechazamos tu curso, envíanos un correo a hola@contact.example" + "¡Esperamos escuchar de ti pronto!" + "<br>Welbefen Team";
                tag += "<br/>";
            }
            
            // The greeting and the status paragraph sit in a single-cell table with inline font
            // styles.
            body = "<table border=" + "\"0\"" + " cellpadding=" + "\"20\"" + " cellspacing=" + "\"0\"" + " width=" + "\"100%\"" + "><tr><td valign=" + "\"top\"" + "><div style=" + "\"font-family: Arial,sans-serif;" + "font-size: 12px;" + "\"" + " mc:edit=" + "\"std_content00\"" + ">" + "¡Hola " + HttpUtility.HtmlEncode(Name) + "!<br><br>Gracias por querer enseñar con nosotros.<br>" + tag + "</div></td></tr></table>";

            return body;
        }





    }
}
