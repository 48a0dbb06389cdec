/*
 * Shows a signed-in user's dashboard with the courses they are enrolled in, reading GetMyLearnings
 * table 0 into a repeater. Visitors whose account has no User_Id above 0 are sent to /login before
 * anything binds. GetCategoryLogo and RebuildUrl give icon classes and URL slugs by the same rules
 * as the admin course page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using BLWelbefen.classes;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;

namespace TaldaNex.dashboard
{
    public partial class accountdashboard : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "salpicadero - Welbefen";
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    // The master page must contain an HtmlGenericControl named editdiv; otherwise
                    // the cast or the Visible assignment throws.
                    HtmlGenericControl editdiv = (HtmlGenericControl)Master.FindControl("editdiv");
                    editdiv.Visible = true;
                    BindSubscribedCourses();
                }
            }
        }

        /// <summary>
        /// The redirect ends the request, so Page_Load's binding never runs for such a visitor.
        /// </summary>
        private bool IsPageValidRequest()
        {
            if (LoggedAccount.User_Id > 0)
            {
                return true;
            }
            else
            {
                Response.Redirect("/login", true);
                return false;
            }
        }

        private void BindSubscribedCourses()
        {
            CourseBLObj = new BLCourse();
            DataSet mylearnings = CourseBLObj.GetMyLearnings(LoggedAccount.User_Id);
            // With courses, the message container is hidden and the repeater filled. With none,
            // the same container shows a fixed message and the repeater stays empty.
            if (mylearnings.Tables[0].Rows.Count > 0)
            {
                divMyLearningCourses.Style.Add("display", "none");
                rptMyLearningCourses.DataSource = mylearnings.Tables[0].DefaultView;
                rptMyLearningCourses.DataBind();
            }
            else
            {
                divMyLearningCourses.Style.Add("display", "block");
                divMyLearningCourses.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'>You haven't enrolled into any classes yet.</div>";
            }
        }

        /// <summary>
        /// The match is exact and accent-sensitive, and unknown names get "Rmaleta".
        /// </summary>
        public string GetCategoryLogo(string categoryname)
        {
            string val = categoryname;
            switch (val)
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
        /// Word characters include accented letters, so "Cocina Fácil!" with maxLength 100 becomes
        /// "cocina-fácil".
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder str = new StringBuilder("");

            bool isOver = false;
            while (m.Success && !isOver)
            {
                if ((str.Length + m.Value.Length) <= maxLength)
                {
                    str.Append(m.Value + "-");
                }
                else
                {
                    isOver = true;
                    if (str.Length == 0) str.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            if (str.Length > 0 && str[str.Length - 1] == '-') str.Remove(str.Length - 1, 1);

            return str.ToString();
        }

        /// <summary>
        /// Never returns null. When the session has no entry, a new object is returned, and
        /// IsPageValidRequest redirects unless its User_Id is above 0.
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (ZennoRio.classes.LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else
                    return new ZennoRio.classes.LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }

        private BLCourse CourseBLObj = null;
        
    }
}
