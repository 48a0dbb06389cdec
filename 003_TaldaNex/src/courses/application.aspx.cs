/*
 * Shows a course's public details on the first request, with no sign-in check. The courseid query
 * value selects the course, and the first row of BLCourse.GetCourse fills the title, category,
 * description, price and language elements. Unlike the admin view, the description is written as
 * HTML, so markup stored in it is rendered.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

namespace TaldaNex.courses
{
    public partial class courseapplication : System.Web.UI.Page
    {
        #region FormPages
        protected HtmlGenericControl title;
        protected HtmlGenericControl cat_name;
        protected HtmlGenericControl Language;
        protected HtmlGenericControl Discription;
        protected HtmlGenericControl price;
        #endregion
        #region Private Members

        private BLWelbefen.classes.BLCourse CourseBLObj = null;
        #endregion
        #region Form Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack) {
                // The title and details are set only on the first request.
                this.Page.Title = "Welbefen - Ver Aplicaciones";
                getdetails();
            }
        }
        #endregion

        #region Pagemethods
        public void getdetails()
        {
            int courseId = 0;
            // A missing courseid converts to 0, which skips loading; non-numeric text throws a
            // FormatException.
            courseId = Convert.ToInt32(Request.QueryString["courseid"]);
            if (courseId > 0)
            {
                CourseBLObj = new BLWelbefen.classes.BLCourse();
                DataSet ds = CourseBLObj.GetCourse(courseId);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string Title = Convert.ToString(ds.Tables[0].Rows[0]["Title"]);
                    title.InnerText = Title;
                    string CategoryName = Convert.ToString(ds.Tables[0].Rows[0]["CategoryName"]);
                    cat_name.InnerText = CategoryName;
                    string Description = Convert.ToString(ds.Tables[0].Rows[0]["CourseDescription"]).Trim();
                    // InnerHtml does not encode, so tags in the description become page markup,
                    // unlike the other fields, which go through InnerText.
                    Discription.InnerHtml = Description;
                    
                    string Ticket = ds.Tables[0].Rows[0]["TicketPrice"].ToString();

                    // A TicketPrice of 40, for example, shows as "$40".
                    price.InnerText ="$"+Ticket;
                    string languages = Convert.ToString(ds.Tables[0].Rows[0]["Language"]);
                    Language.InnerText = languages;
                    string credential = ds.Tables[0].Rows[0]["TeacherCredentials"].ToString();

                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// IsPageRequestValid() - Method will check whether its a valid request or Not
        /// </summary>
        /// <returns></returns>
        private bool IsPageRequestValid()
        {
            // This only checks that courseid is present, not that it is numeric or positive. A
            // missing value redirects to the 404 page and ends the response.
            if (Request.QueryString["courseid"] != null)
            {
                return true;
            }
            else
            {
                Response.Redirect("/404", true);
                return false;
            }
        }
        #endregion
    }
}
