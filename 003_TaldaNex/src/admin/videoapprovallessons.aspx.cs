/*
 * Lets a signed-in admin approve a course's pending promo video, lesson videos and attachments,
 * one item at a time. The course id comes from the courseid query string. Page_Load binds all the
 * lists on the first request, and the shared command handler updates one item and then rebinds
 * everything so approved rows drop out. Each entry point first runs IsPageValidRequest, which
 * sends anyone without an admin session to the admin login.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLWelbefen.classes;
using ZennoRio.classes;
using System.Data;
using System.IO;

namespace TaldaNex.admin
{
    public partial class videoapprovallessons : System.Web.UI.Page
    {
        #region PrivateMembers

        BLVideoLessons VideoLessonsBLObj = null;
        BLWelbefen.classes.BLCourse CourseBLObj = null;
        /// <summary>
        /// Set by LoadPendingPromoVideo and read by LoadPendingLessonVideos within the same
        /// request; a new page instance starts it at false.
        /// </summary>
        bool IsPromoVideo = false;

        #endregion

        #region PageEvents

        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    this.Page.Title = "Video Approval Lessons - Admin";
                    LoadPendingVideos();
                    BindAttachmentFile();
                }
            }
        }

        /// <summary>
        /// Approves the video (UpdateApprovalStatus) or the attachment (UpdateAttachmentsApprovalStatus)
        /// of the row, then lists what is still pending.
        /// </summary>
        protected void rptPending_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (IsPageValidRequest() && e.CommandName == "Approve")
            {
                VideoLessonsBLObj = new BLVideoLessons();
                // One handler serves both the video repeaters and the attachment repeater, so the
                // sender decides which status is updated; the command argument is the item key,
                // sent with status value 1.
                if (source == rptattachments)
                    VideoLessonsBLObj.UpdateAttachmentsApprovalStatus(e.CommandArgument.ToString(), 1);
                else
                    VideoLessonsBLObj.UpdateApprovalStatus(e.CommandArgument.ToString(), 1);
                LoadPendingVideos();
                BindAttachmentFile();
            }
        }

        #endregion

        #region Methods

        private void LoadPendingVideos()
        {
            int courseId = 0;
            int IsPendinglesson = 0;
            // A missing or empty courseid leaves courseId at 0, which skips the lookup and leaves
            // both content sections hidden.
            if (!string.IsNullOrEmpty(Request.QueryString["courseid"]))
                courseId = Convert.ToInt32(Request.QueryString["courseid"]);

            // Both sections start hidden and each loader shows only its own, so a course with no
            // pending items shows neither.
            divpromocontent.Visible = false;
            divlessonscontent.Visible = false;

            if (courseId > 0)
            {
                VideoLessonsBLObj = new BLVideoLessons();
                hf_course_id.Value = courseId.ToString();
                DataSet ds_pendingvideos = VideoLessonsBLObj.PendingVideos(courseId);
                // Table 0 holds promo rows and table 1 holds lesson rows; any other table count
                // binds nothing and leaves the Rrepvideo block as it is.
                if (ds_pendingvideos.Tables.Count == 2)
                {
                    if (ds_pendingvideos.Tables[0].Rows.Count > 0)
                    {
                        LoadPendingPromoVideo(ds_pendingvideos);
                        IsPendinglesson = 1;
                    }
                    if (ds_pendingvideos.Tables[1].Rows.Count > 0)
                    {
                        LoadPendingLessonVideos(ds_pendingvideos);
                        IsPendinglesson = 1;
                    }
                    if (IsPendinglesson == 0)
                        Rrepvideo.Style.Add("display", "none");
                }
            }
        }

        /// <summary>
        /// Fills the promo repeater and makes the first promo row the default video: its
        /// HTML-encoded course title goes into the heading, and its hashed id and the marker Promo
        /// go into hidden fields.
        /// </summary>
        private void LoadPendingPromoVideo(DataSet ds_pendingvideos)
        {
            divpromocontent.Visible = true;
            IsPromoVideo = true;

            spn_coursetitle.InnerHtml = HttpUtility.HtmlEncode(ds_pendingvideos.Tables[0].Rows[0]["coursetitle"].ToString());
            hdn_defaulthashvideoId.Value = ds_pendingvideos.Tables[0].Rows[0]["hashed_Id"].ToString();
            hdn_defaultvideo.Value = "Promo";

            rptPendingPromoVideosLessons.DataSource = ds_pendingvideos.Tables[0].DefaultView;
            rptPendingPromoVideosLessons.DataBind();
        }

        private void LoadPendingLessonVideos(DataSet ds_pendingvideos)
        {
            divlessonscontent.Visible = true;
            // A lesson becomes the default video only when no promo was loaded first, so when both
            // are present the heading and hidden fields keep the promo values.
            if (!IsPromoVideo)
            {
                spn_coursetitle.InnerHtml = HttpUtility.HtmlEncode(ds_pendingvideos.Tables[1].Rows[0]["coursetitle"].ToString());
                hdn_defaulthashvideoId.Value = ds_pendingvideos.Tables[1].Rows[0]["hashed_Id"].ToString();
                hdn_defaultvideo.Value = "Lesson";
            }
            rptPendingVideosLessons.DataSource = ds_pendingvideos.Tables[1].DefaultView;
            rptPendingVideosLessons.DataBind();
        }

        public void BindAttachmentFile()
        {
            int courseId = 0; string fileextensions = string.Empty;
            if (!string.IsNullOrEmpty(Request.QueryString["courseid"]))
                courseId = Convert.ToInt32(Request.QueryString["courseid"]);
            CourseBLObj = new BLCourse();

            DataSet ds_attachements = CourseBLObj.GetMyAttachments(courseId);

            if (ds_attachements.Tables.Count > 0)
            {
                if (ds_attachements.Tables[0].Rows.Count > 0)
                {
                    resourceUrl.Style.Add("display", "block");
                    // An extra ImageUrl column is added to the returned table so each repeater row
                    // can bind its icon path.
                    ds_attachements.Tables[0].Columns.Add(new DataColumn("ImageUrl"));

                    for (int i = 0; !(i > ds_attachements.Tables[0].Rows.Count - 1); i++)
                    {
                        fileextensions = ds_attachements.Tables[0].Rows[i]["Filename"].ToString();

                        ds_attachements.Tables[0].Rows[i]["ImageUrl"] = GetFileIconSmall(fileextensions);
                    }

                    rptattachments.DataSource = ds_attachements.Tables[0].DefaultView;
                    rptattachments.DataBind();
                }
                else
                {
                    // With no attachment rows the resource block is hidden; if the lookup returns
                    // no table at all, its display style is left untouched.
                    resourceUrl.Style.Add("display", "none");
                }
            }
        }

        /// <summary>
        /// Maps a file name to an icon by its lower-cased extension: report.PDF gives /img/pdf.gif,
        /// .xlsx shares the .xls icon, and a missing or unknown extension gets the generic download
        /// image.
        /// </summary>
        public string GetFileIconSmall(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLower())
            {
                case ".txt":
                    return "/img/txt.gif";

                case ".ppt":
                    return "/img/ppt.gif";

                case ".pptx":
                    return "/img/pptx.gif";

                case ".pdf":
                    return "/img/pdf.gif";

                case ".docx":
                    return "/img/docx.gif";

                case ".doc":
                    return "/img/doc.gif";

                case ".xls":
                    return "/img/xls.gif";

                case ".xlsx":
                    return "/img/xls.gif";

                default:
                    return "/img/download.jpg";
            }
        }

        /// <summary>
        /// Returns true when the session's admin has a positive id; otherwise it redirects to the
        /// admin login and ends the response.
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

        #endregion

        #region Properties

        /// <summary>
        /// Returns a new empty account instead of null when the session holds none, so callers can
        /// read AdminUser_Id directly.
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

        #endregion
    }
}
