/*
 * Shows one course review to a signed-in admin and lets them approve or reject it. On first load
 * getdetails reads the review id from the query string, fetches the review through BLCourseReview,
 * and fills in the title, text, star images and reviewer name. It then stores the id in session
 * and view state. The session value "PageReview" names the list the admin came from: it decides
 * which action button is hidden, where the back link points, and where the two click handlers
 * redirect after a successful status change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLWelbefen.classes;
using ZennoRio.classes;
using System.Net.Mail;
using BLWelbefen;
using System.Web.Security;

namespace TaldaNex.admin
{
    public partial class CourseReviewAprrovalDetails : System.Web.UI.Page
    {
        /// <summary>
        /// Business-layer object used both for the lookup and for the status update.
        /// </summary>
        BLCourseReview objblcoursereview = new BLCourseReview();
        /// <summary>
        /// Parameter object shared by getdetails and the click handlers; each sets CourseReview_Id
        /// before calling the business layer, and the handlers also set ApprovalStatus and
        /// ApprovedDate.
        /// </summary>
        PLCourseReview objplcoursereview = new PLCourseReview();
        /// <summary>
        /// Created in getdetails only when a review id is present; its urlpath result prefixes the
        /// star image addresses.
        /// </summary>
        flikndataservices dataservicesObj = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            // When no admin is signed in, IsPageValidRequest redirects to the login page and ends
            // the request, so nothing below runs.
            if (IsPageValidRequest())
            {
                // Runs only on the first request; postbacks go to the click handlers, which read
                // the id back from view state.
                if (!IsPostBack)
                {
                    this.Page.Title = "Course Review Details - Admin";
                    getdetails();
                }
            }
        }
        public void getdetails()
        {
            int courseid = 0;
            string PageReview = null;
            // A missing courseid converts to 0 and the page stays empty; a non-numeric value
            // throws.
            courseid = Convert.ToInt32(Request.QueryString["courseid"]);
            if (Session["PageReview"] != null)
            {
                PageReview = Session["PageReview"].ToString();
            }
            if (courseid > 0)
            {
                objplcoursereview.CourseReview_Id = courseid;
                dataservicesObj = new flikndataservices();
                DataSet ds = objblcoursereview.GetCourseReviews(objplcoursereview);
                if (PageReview != null)
                {
                    // The button for the review's current status is hidden only when the page is
                    // opened from the approved/rejected list. Status 1, which ImageButton1_Click
                    // sets, hides ImageButton1, and status 2 hides ImageButton2; from the pending
                    // list both buttons stay visible.
                    if (PageReview == "approvedrejectedreviews" && ds.Tables[0].Rows.Count > 0)
                    {
                        int status = Convert.ToInt32(ds.Tables[0].Rows[0]["ApprovalStatus"].ToString());
                        if (status == 1)
                        {
                            ImageButton1.Visible = false;
                        }
                        else if (status == 2)
                        {
                            ImageButton2.Visible = false;
                        }

                    }
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string Title = Convert.ToString(ds.Tables[0].Rows[0]["Title"]);
                    // The title goes into both the heading and the body; encoding keeps stored
                    // text from being read as markup.
                    CourseNamehead.InnerHtml = HttpUtility.HtmlEncode(Title);
                    CourseName.InnerHtml = HttpUtility.HtmlEncode(Title);
                    string description = Convert.ToString(ds.Tables[0].Rows[0]["ReviewDescription"]);
                    lbl_description.Text = HttpUtility.HtmlEncode(description);
                    int stars = Convert.ToInt32(ds.Tables[0].Rows[0]["RatingStar"]);

                    // Appends one star image per rating point to whatever Ratings already holds; a
                    // rating of 3 yields three image tags and 0 yields none.
                    for (int i = 0; i < stars; i++)
                        Ratings.InnerHtml = Ratings.InnerHtml + "<img src=" + dataservicesObj.urlpath() + "/img/star-2.png ;>";
                    // First and last names are joined with no separator between them.
                    string commentedby = Convert.ToString(ds.Tables[0].Rows[0]["RPFirstName"].ToString() + ds.Tables[0].Rows[0]["RPLastName"].ToString());
                    CommentedBy.InnerHtml = HttpUtility.HtmlEncode(commentedby);
                    int coursereview = Convert.ToInt32(ds.Tables[0].Rows[0]["CourseReview_Id"].ToString());
                    // The button handlers read this id back on postback from the page's view
                    // state, so each open page acts on the review it shows.
                    Session["Coursereview"] = coursereview;
                    ViewState["Coursereview"] = coursereview;
                }
                // The back link follows the originating list; any other or missing value leaves
                // the link as set in the markup.
                if (Session["PageReview"] != null)
                {
                    string page = Session["PageReview"].ToString();
                    if (page == "coursesreview")
                    {
                        courseref.HRef = "/admin/coursereviews";
                    }
                    if (page == "approvedrejectedreviews")
                    {
                        courseref.HRef = "/admin/reviewsapprovedrejected";
                    }
                }
            }
        }

        #region Authentication - AdminSession

        /// <summary>
        /// An admin id above zero counts as signed in; Response.Redirect with true ends the
        /// request, so the false return is not reached in practice.
        /// </summary>
        private bool IsPageValidRequest()
        {
            if (LoggedAdminAccount.AdminUser_Id > 0) return true;
            Response.Redirect("/adminlogin", true); return false;
        }

        /// <summary>
        /// A missing session entry yields a new account object, whose AdminUser_Id is then checked
        /// against zero.
        /// </summary>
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

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Takes the id that getdetails stored in view state, so the action applies to the
            // review rendered on this page.
            objplcoursereview.CourseReview_Id = Convert.ToInt32(ViewState["Coursereview"].ToString());
            objplcoursereview.ApprovalStatus = 1;

            objplcoursereview.ApprovedDate = DateTime.Now;
            // Redirects only when the business layer reports a positive result; otherwise, or when
            // there is no "PageReview" session value, the page stays as it is.
            int res = objblcoursereview.SetApprovalStatus(objplcoursereview);
            if (res > 0)
            {

                if (Session["PageReview"] != null)
                {
                    string page = Session["PageReview"].ToString();
                    if (page == "approvedrejectedreviews")
                    {
                        // Response.Redirect ends the request, so the check below is not reached
                        // once this runs.
                        Response.Redirect("/admin/reviewsapprovedrejected");
                    }
                    if (page == "coursesreview")
                    {
                        Response.Redirect("/admin/coursereviews");
                    }
                }
            }
        }
        /// <summary>
        /// Same flow as ImageButton1_Click but sets status 2; ApprovedDate is stamped with the
        /// current time for a rejection too.
        /// </summary>
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            objplcoursereview.CourseReview_Id = Convert.ToInt32(ViewState["Coursereview"].ToString());
            objplcoursereview.ApprovalStatus = 2;
            objplcoursereview.ApprovedDate = DateTime.Now;
            int res = objblcoursereview.SetApprovalStatus(objplcoursereview);
            if (res > 0)
            {
                if (Session["PageReview"] != null)
                {
                    string page = Session["PageReview"].ToString();
                    if (page == "approvedrejectedreviews")
                    {
                        Response.Redirect("/admin/reviewsapprovedrejected");
                    }
                    if (page == "coursesreview")
                    {
                        Response.Redirect("/admin/coursereviews");
                    }
                }
            }
        }
    }
}
