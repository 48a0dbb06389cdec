/*
 * Lists the courses the logged-in user is enrolled in. After the login redirect check, the first
 * request shows the master page's edit control and binds GetMyLearnings results to a repeater, or
 * shows an empty-state message when there are none. GetCategoryLogo and RebuildUrl are public
 * helpers that return a per-category name and a URL slug.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BLWelbefen.classes;
using ZennoRio.classes;
using System.Data;

namespace TaldaNex.dashboard
{
    public partial class taking : System.Web.UI.Page
    {
        BLCourse CourseBLObj = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Cursos Que Estoy Tomando- Welbefen";
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    // The master page must contain an HtmlGenericControl with id editdiv;
                    // otherwise the cast or the Visible assignment fails.
                    HtmlGenericControl button = (HtmlGenericControl)Master.FindControl("editdiv");
                    button.Visible = true;
                    BindSubscribedCourses();
                }
            }
        }

        private bool IsPageValidRequest()
        {
            if (LoggedAccount.User_Id > 0)
                return true;
            else
            {                
                Response.Redirect("/login", true);
                return false;
            }

        }

        private void BindSubscribedCourses()
        {
            CourseBLObj = new BLCourse();
            DataSet dsSubscribedCourses = CourseBLObj.GetMyLearnings(LoggedAccount.User_Id);
            // With rows, the message container is hidden and the repeater shows them. With none,
            // the repeater stays unbound and both aprendediv and the enrolment message are shown.
            if(dsSubscribedCourses.Tables[0].Rows.Count > 0)
            {
                divMyLearningCourses.Style.Add("display", "none");
                rptMyLearningCourses.DataSource = dsSubscribedCourses.Tables[0].DefaultView;
                rptMyLearningCourses.DataBind();
            }
            else
            {
                aprendediv.Visible = true;
                divMyLearningCourses.Style.Add("display", "block");
                divMyLearningCourses.InnerHtml = "<div style='text-align:center;height:110px;line-height:110px;'>Usted no se ha inscrito en las clases todavía.</div>";
            }
        }

        /// <summary>
        /// Exact, accent-sensitive match on the category name. "Negocios" and any unknown or
        /// differently written name, such as "Musica", both give "Rmaleta".
        /// </summary>
        public string GetCategoryLogo(string categoryname)
        {
            string sCategoryLogo = categoryname;
            switch(sCategoryLogo)
            {
                case "Música":
                    return "Raudifono";
                case "Fotografía":
                    return "Rcamara";
                case "Cocina":
                    return "Rolla";
                case "Negocios":
                    return "Rmaleta";
                default:
                    return "Rmaleta";
            }
        }

        /// <summary>
        /// Lowercase word runs joined by hyphens, trimmed and never longer than maxLength; for
        /// example, "Cocina Fácil!" gives "cocina-fácil".
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            // Split on [ ] + - % ' .
            // e.g. " this's" + "% sale" = "this-s-sale"
            //      "this is" = "this-is" because "-" is added even if maxlength is hit.
            //      " x " = "x" because "-" is not added after last word.
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder sb = new StringBuilder("");
            bool maxLengthHit = false;
            while (m.Success && !maxLengthHit)
            {
                if (sb.Length + m.Value.Length <= maxLength)
                {
                    sb.Append(m.Value + "-");
                }
                else
                {
                    maxLengthHit = true;
                    // Handle a single word longer than maxLength
                    if (sb.Length == 0)
                        sb.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            // Remove trailing '-'
            if (sb.Length > 0 && sb[sb.Length - 1] == '-')
                sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// Session-backed account. A missing session entry yields a new LoggedUserAccount, which
        /// IsPageValidRequest rejects unless its User_Id is positive.
        /// </summary>
        private LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else
                    return new LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }
    }
}
