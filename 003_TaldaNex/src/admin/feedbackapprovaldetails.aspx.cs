/*
 * Shows one feedback entry to a logged-in admin and lets the admin approve or reject it. On first
 * load the entry id comes from the id query value and is kept in view state for the two buttons.
 * The list page the admin came from is read from the Feedbackpage session value. That value
 * decides the back link, whether the approve or reject button is hidden, whether the feedback type
 * is labelled, and where each button redirects after a successful status change.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZennoRio.classes;
using BLWelbefen.classes;
using System.IO;
using ClosedXML.Excel;

namespace TaldaNex.admin
{
    public partial class feedbackapprovaldetails : System.Web.UI.Page
    {
        /// <summary>
        /// One business-layer instance per page object, shared by the load and both buttons.
        /// </summary>
        BLAdmin objbladmin = new BLAdmin();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                // Details are bound only on the first request; button postbacks rely on view state
                // for the shown controls and the id.
                if (!IsPostBack)
                {
                    this.Page.Title = "Feedback Details - Admin";
                    getdetails();
                    
                }

            }
            
        }

        public void getdetails()
        {
            int feedbackid = 0;
            string Pagename = null;
            string path = null;
            // Convert.ToInt32 gives 0 when id is absent, which skips the lookup below; a
            // non-numeric id throws.
            feedbackid = Convert.ToInt32(Request.QueryString["id"]);
            // The buttons act on the id kept in this page's view state, not the query string, so
            // other detail pages opened in the session do not change it.
            Session["Feedbackid"] = feedbackid;
            ViewState["Feedbackid"] = feedbackid;

            if (Session["Feedbackpage"] != null)
            {
                path = Session["Feedbackpage"].ToString();
            }

            if (feedbackid > 0)
            {

                DataSet dsfeedbackdetails = objbladmin.getuserfeedback(feedbackid);

                // Hides the button for the status already set, 1 for approved and 2 for rejected,
                // but only when the session names a source page.
                if (path != null && dsfeedbackdetails.Tables[0].Rows.Count > 0)
                {
                    int status = Convert.ToInt32(dsfeedbackdetails.Tables[0].Rows[0]["ApprovalStatus"].ToString());
                    if (status == 1)
                    {
                        ImageButton1.Visible = false;
                    }
                    else if (status == 2)
                    {
                        ImageButton2.Visible = false;
                    }

                }
                    

                
                if (dsfeedbackdetails.Tables[0].Rows.Count > 0)
                {

                    // First and last names are joined with no space between them.
                    CommentedBy.InnerText = dsfeedbackdetails.Tables[0].Rows[0]["FirstName"].ToString() + dsfeedbackdetails.Tables[0].Rows[0]["LastName"].ToString();
                    // The description is HTML-encoded before it goes into the label.
                    lbldescription.Text = HttpUtility.HtmlEncode(dsfeedbackdetails.Tables[0].Rows[0]["FeedbackDescription"].ToString());

                    if (dsfeedbackdetails.Tables[0].Rows[0]["ProfilePhoto"].ToString() != "")
                    {
                        // Checks only that the owner's profile image folder exists, not the photo
                        // file itself, before pointing to the file inside it.
                        if (Directory.Exists(Server.MapPath("/upload/" + dsfeedbackdetails.Tables[0].Rows[0]["Email"].ToString() + "/profileimages")))
                        {
                            imguser.ImageUrl = "~/upload/" + dsfeedbackdetails.Tables[0].Rows[0]["Email"].ToString() + "/profileimages/" + dsfeedbackdetails.Tables[0].Rows[0]["ProfilePhoto"].ToString();
                        }
                        else
                        {
                            imguser.ImageUrl = "/img/profileimage.jpg";
                        }
                    }
                    else
                    {
                        imguser.ImageUrl = "/img/profileimage.jpg";
                    }
                    if (Session["Feedbackpage"] != null)
                    {
                        // Teacher feedback lists show a blank type and leave the caption as set in
                        // markup. Other lists show the caption and label type 1 as Positive and 0
                        // as Negative.
                        if (path == "ListOfPendingTeacherFeedbacks" || path == "ListOfApprovedRejectedTeacherFeedbacks")
                        {
                            if (dsfeedbackdetails.Tables[0].Rows[0]["FeedbackType"].ToString() == "1")
                            {
                                feedbacktype.Text = "";
                            }
                            if (dsfeedbackdetails.Tables[0].Rows[0]["FeedbackType"].ToString() == "0")
                            {
                                feedbacktype.Text = "";
                            }
                        }
                        else
                        {
                            lblfeddbacktype.Text = "Feedback Type";
                            lblfeddbacktype.Visible = true;
                            if (dsfeedbackdetails.Tables[0].Rows[0]["FeedbackType"].ToString() == "1")
                            {
                                feedbacktype.Text = "Positive";
                            }
                            if (dsfeedbackdetails.Tables[0].Rows[0]["FeedbackType"].ToString() == "0")
                            {
                                feedbacktype.Text = "Negative";
                            }
                        }
                    }
                }


            }


            // Picks the back link from the four known list names. Any other value, or none, leaves
            // the link as set in markup.
            Pagename = path;
            if (Pagename == "ListOfPendingFeedbacks")
            {
                feedbackprev.HRef = "/admin/teacherfeedback";
            }
            if (Pagename == "ListOfApprovedRejectedFeedbacks")
            {
                feedbackprev.HRef = "/admin/approvedrejectedfeedbacks";
            }
            if (Pagename == "ListOfPendingTeacherFeedbacks")
            {
                feedbackprev.HRef = "/admin/teacherfeedbackapprovals";
            }
            if (Pagename == "ListOfApprovedRejectedTeacherFeedbacks")
            {
                feedbackprev.HRef = "/admin/approvedrejectedfeedbacksofteacher";
            }
        }

        /// <summary>
        /// Sets status 1 and, on success, returns to the list named in session. Response.Redirect
        /// ends the response, so at most one redirect runs. With no session page or a failed
        /// update, the same page is shown again.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Throws if the page's view state does not hold the id.
            int feedbackid = Convert.ToInt32(ViewState["Feedbackid"].ToString());

            int approvalstatus = 1;
            
            int res=objbladmin.SetApprovalStatus(feedbackid, approvalstatus);
            if(res>0)
            {
                if (Session["Feedbackpage"] != null)
                {
                    string Pagename = Session["Feedbackpage"].ToString();
                    if (Pagename == "ListOfApprovedRejectedTeacherFeedbacks")
                    {
                        Response.Redirect("/admin/approvedrejectedfeedbacksofteacher");
                    }
                    if (Pagename == "ListOfApprovedRejectedFeedbacks")
                    {
                        Response.Redirect("/admin/approvedrejectedfeedbacks");
                    }
                    if (Pagename == "ListOfPendingFeedbacks")
                    {
                        Response.Redirect("/admin/teacherfeedback");
                    }
                    if (Pagename == "ListOfPendingTeacherFeedbacks")
                    {
                        Response.Redirect("/admin/teacherfeedbackapprovals");
                    }
                }
            }

        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            // Rejection uses a separate call that also takes a push status, passed as 0 here. The
            // redirect rules match the approve handler.
            int feedbackid = Convert.ToInt32(ViewState["Feedbackid"].ToString());

            int approvalstatus = 2;
            int push_status = 0;
            int res = objbladmin.SetApprovalStatusforrejected(feedbackid, approvalstatus,push_status);
            if (res>0)
            {
                if (Session["Feedbackpage"] != null)
                {
                    string Pagename = Session["Feedbackpage"].ToString();
                    if (Pagename == "ListOfApprovedRejectedTeacherFeedbacks")
                    {
                        Response.Redirect("/admin/approvedrejectedfeedbacksofteacher");
                    }
                    if (Pagename == "ListOfApprovedRejectedFeedbacks")
                    {
                        Response.Redirect("/admin/approvedrejectedfeedbacks");
                    }
                    if (Pagename == "ListOfPendingFeedbacks")
                    {
                        Response.Redirect("/admin/teacherfeedback");
                    }
                    if (Pagename == "ListOfPendingTeacherFeedbacks")
                    {
                        Response.Redirect("/admin/teacherfeedbackapprovals");
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the session holds an admin id; otherwise it redirects to the admin
        /// login with the response ended.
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
        /// Returns the session's admin account, or a new, unsaved instance when none is stored.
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
    }
}
