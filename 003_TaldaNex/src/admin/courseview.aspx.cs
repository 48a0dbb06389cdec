/*
 * Shows one course read-only to a signed-in administrator. Page_Load first checks the admin
 * account kept in the session and redirects to the admin login when there is none. On the first
 * request it fills the title, category, description, price and language elements from the first
 * row of BLCourse.GetCourse for the courseid query value. Postbacks leave the elements as they
 * are.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

namespace TaldaNex.admin
{
    public partial class coursecontent : System.Web.UI.Page
    {
        #region Form Pages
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
            this.Page.Title = "View Courses - Admin";
            if (IsPageValidRequest())
            {
                // Validation runs on every request, postbacks included, before any data is loaded.
                if (!IsPostBack)
                {
                    getdetails();
                }
            }
        }
        #endregion

        #region Pagemethods
        public void getdetails()
        {
            int courseId = 0;
            // A missing courseid converts to 0 and shows nothing; text that is not a number makes
            // Convert.ToInt32 throw a FormatException.
            courseId = Convert.ToInt32(Request.QueryString["courseid"]);
            if (courseId > 0)
            {
                CourseBLObj = new BLWelbefen.classes.BLCourse();
                DataSet ds = CourseBLObj.GetCourse(courseId);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string Title = Convert.ToString(ds.Tables[0].Rows[0]["Title"]);
                    // InnerText HTML-encodes the value, so markup in the course fields is shown as
                    // text rather than rendered.
                    title.InnerText = Title;
                    string CategoryName = Convert.ToString(ds.Tables[0].Rows[0]["CategoryName"]);
                    cat_name.InnerText = CategoryName;
                    string Description = Convert.ToString(ds.Tables[0].Rows[0]["CourseDescription"]).Trim();
                    Discription.InnerText = Description;
                    string Ticket = ds.Tables[0].Rows[0]["TicketPrice"].ToString();

                    // The price is shown as stored with a dollar sign in front; a TicketPrice of
                    // 25.00 reads "$25.00".
                    price.InnerText = "$" + Ticket;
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
        private bool IsPageValidRequest()
        {
            if (LoggedAdminAccount.AdminUser_Id > 0)
            {
                return true;
            }
            else
            {
                // With endResponse true the request stops here, so the false return is normally
                // not reached.
                Response.Redirect("/adminlogin", true);
                return false;
            }
        }
        #endregion


        #region FormProperties
        /// <summary>
        /// LoggedAccount - Gets or sets current logged in user account details
        /// </summary>
        private ZennoRio.classes.LoggedAdminUserAccount LoggedAdminAccount
        {
            get
            {
                // A missing session entry yields a fresh account object instead of null, so
                // IsPageValidRequest can read AdminUser_Id directly.
                if (Session["LoggedAdminUserAccount"] != null)
                {
                    return (ZennoRio.classes.LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                }
                else
                    return new ZennoRio.classes.LoggedAdminUserAccount();
            }
            set
            {
                Session["LoggedAdminUserAccount"] = value;
            }
        }
        #endregion

    }
}
