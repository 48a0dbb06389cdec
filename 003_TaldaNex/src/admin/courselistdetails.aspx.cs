/*
 * Lets a signed-in admin view and edit one course, chosen by the courseid query value. On the
 * first GET, Courselistdetails reads the course through BLCourse.CourseDetails and fills the
 * title, description, price, category and language controls, and keeps the id in hdnCourse_Id. The
 * update button copies the controls into a PLCourseProposal, saves it with UpdateCourseProposal,
 * and on success reloads the form from the database. Every request, postbacks included, first
 * passes IsPageValidRequest.
 */
using BLWelbefen.classes;
using ZennoRio.classes;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace TaldaNex.admin
{
    public partial class courselistdetails : System.Web.UI.Page
    {
        BLCourse CourseBLObj = null;
        PLCourseProposal CourseProposalPLObj = null;
        /// <summary>
        /// The page object is rebuilt on every request, so this value lasts only for the current
        /// request; the update handler reads it again from hdnCourse_Id.
        /// </summary>
        int course_Id = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                this.Page.Title = "Course list Details - Admin";
                // The form is filled only on the first GET. On a postback the controls already
                // hold the admin's edits from view state, and refilling them here would overwrite
                // those edits before btn_CoursedetailsUpdate reads them.
                if (!IsPostBack)
                {
                    Courselistdetails();
                }
            }
        }

        public void Courselistdetails()
        {
            if (Request.QueryString["courseid"] != null)
            {
                // Convert.ToInt32 throws a FormatException for text that is not a whole number; an
                // id of zero or below is still written to the hidden field but loads nothing.
                course_Id = Convert.ToInt32(Request.QueryString["courseid"]);
                hdnCourse_Id.Value = course_Id.ToString();
                if (course_Id > 0)
                {
                    CourseBLObj = new BLCourse();
                    System.Data.DataSet ds = CourseBLObj.CourseDetails(course_Id);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string coursename = Convert.ToString(ds.Tables[0].Rows[0]["Title"]);
                        txt_Coursetilte.Text = coursename;
                        if (ds.Tables[0].Rows[0]["CourseDescription"].ToString() != "")
                        {
                            txt_description.InnerText = Convert.ToString(ds.Tables[0].Rows[0]["CourseDescription"]);
                            // The label shows the length in characters of the description after
                            // tags are removed and entities decoded; for example <p>Hola &amp;
                            // adi&oacute;s</p> becomes Hola & adiós, so 12 is shown.
                            string strCount = System.Text.RegularExpressions.Regex.Replace(txt_description.InnerText, "<[^>]+>|", "").Trim();
                            lblwordcountlabel.Text = System.Web.HttpUtility.HtmlDecode(strCount).Length.ToString();
                        }
                        string price = Convert.ToString(ds.Tables[0].Rows[0]["TicketPrice"]);
                        txt_Price.Text = price;
                        string suserfirstname = Convert.ToString(ds.Tables[0].Rows[0]["FirstName"]);
                        string userlastname = Convert.ToString(ds.Tables[0].Rows[0]["LastName"]);
                        if (ds.Tables[0].Rows[0]["CategoryName"].ToString() != "")
                        {
                            // The list item is matched on Category_Id, while CategoryName only
                            // decides whether any category is selected at all.
                            string categoryname = ds.Tables[0].Rows[0]["Category_Id"].ToString();
                            ddlCategory.Items.FindByValue(categoryname).Selected = true;
                        }
                        if (ds.Tables[0].Rows[0]["Language"].ToString() != "")
                        {
                            // Only the exact value Español selects the Español item; any other
                            // non-empty language selects the ingles item, and an empty one leaves
                            // the list unchanged.
                            if (ds.Tables[0].Rows[0]["Language"].ToString() == "Español")
                            {
                                string category = "Español";
                                ddlLanguage.Items.FindByValue(category).Selected = true;
                            }
                            else
                            {
                                string category = "ingles";
                                ddlLanguage.Items.FindByValue(category).Selected = true;
                            }
                        }

                    }
                }
            }
        }
        #region Private Business Objects
        /// <summary>
        /// With no account in the session this returns a fresh LoggedAdminUserAccount instead of
        /// null, so callers can read AdminUser_Id without a null check.
        /// </summary>
        private ZennoRio.classes.LoggedAdminUserAccount LoggedAdminAccount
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
        #endregion
        //validate page request
        private bool IsPageValidRequest()
        {
            if (LoggedAdminAccount.AdminUser_Id > 0)
            {
                return true;
            }
            else
            {
                // Passing true ends the response, so for users who are not signed in neither the
                // rest of Page_Load nor any button handler runs.
                Response.Redirect("/adminlogin", true);
                return false;
            }
        }

        protected void btn_CoursedetailsUpdate(object sender, EventArgs e)
        {
            int categoryId = 0;
            // A non-numeric selected value leaves categoryId at 0.
            int.TryParse(ddlCategory.SelectedItem.Value, out categoryId);
            course_Id = Convert.ToInt32(hdnCourse_Id.Value);
            CourseProposalPLObj = new PLCourseProposal();
            CourseBLObj = new BLCourse();
            CourseProposalPLObj.CourseName = txt_Coursetilte.Text;
            CourseProposalPLObj.CourseDescription = txt_description.InnerText;
            // Convert.ToDecimal throws a FormatException if the price box holds text that is not a
            // number.
            CourseProposalPLObj.Price = Convert.ToDecimal(txt_Price.Text);
            CourseProposalPLObj.Language = ddlLanguage.SelectedItem.Text;
            CourseProposalPLObj.CategoryId = categoryId;
            CourseProposalPLObj.User_Id = LoggedAdminAccount.AdminUser_Id;
            CourseProposalPLObj.CourseId = course_Id.ToString();
            CourseProposalPLObj.Approvalstatus = 1;
            int descriptionlength = txt_description.InnerText.Length;
            int CourseProposalId = CourseBLObj.UpdateCourseProposal(CourseProposalPLObj);
            if (CourseProposalId > 0)
            {
                lblsucessmessage.Style.Add("display", "block");
                lblsucessmessage.Text = "Details Updated Successfuly.";
                // After a positive result the form is reloaded from the database, so the admin
                // sees the stored values instead of what was typed.
                Courselistdetails();
            }
        }
    }
}
