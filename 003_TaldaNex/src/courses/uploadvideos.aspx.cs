/*
 * Lets the signed-in owner of the course named in the query string attach a promo video, an
 * optional promo image and lesson videos, and shows the approval state of each. Every request
 * first checks ownership, and only the first GET fills the form, pairing the stored lessons with
 * twelve blank rows in a repeater. On submit, each slot holding a new file is sent as a hand-built
 * multipart POST to the configured video service (videos) or written under the upload folder
 * (image), and a slot with an id but no file only gets its title saved. Most of these steps append
 * an HTML row to the shared report string, which then replaces the form, and two mails are sent.
 * The remove handlers check that the item belongs to this course, delete its media or file, drop
 * its record and rebind.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZennoRio.classes;
using BLWelbefen.classes;
using Enumerator = ZennoRio.Enumerator;
using System.Net;
using System.IO;

namespace TaldaNex.courses
{
    public partial class uploadvideos : System.Web.UI.Page
    {
        /// <summary>
        /// The three data-layer fields are re-created inside the methods that use them, so nothing
        /// is carried from one call to the next; they only share the page instance for one request.
        /// </summary>
        private PLVideoLesson VideoLessonPLObj = null;
        private BLVideoLessons VideoLessonBLObj = null;
        private BLCourse CourseBLObj = null;
        /// <summary>
        /// Collects the HTML result rows during one submit. btnSubmit_Click assigns its opening
        /// markup, and the upload, image and title methods then append one row each.
        /// </summary>
        private string report = string.Empty;
        /// <summary>
        /// Lesson number printed in the result rows. It starts at 1 and grows only after each
        /// lesson upload attempt, so title-only rows reuse the current number: an upload labelled
        /// "Clase 1" moves it to 2, and a following title update is labelled "Clase 2".
        /// </summary>
        private int classid = 1;
        #region Random File Name
        /// <summary>
        /// One generator per page instance, used by RandomString to build stored image names.
        /// </summary>
        private readonly Random _rng = new Random();
        /// <summary>
        /// The 36 symbols a random file name may contain: 26 capital letters and 10 digits.
        /// </summary>
        private const string _chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";

        #endregion

        /// <summary>
        /// The ownership check runs on every request, postbacks included. Binding only on the first
        /// GET keeps the values posted in the text boxes and hidden fields on a postback; the
        /// remove handlers rebind on their own after they have changed data.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A false result means the response has already been redirected, so nothing else runs
            // here.
            if (IsPageValidRequest())
            {
                if(!IsPostBack)
                    BindDefaultData();
            }
        }

        /// <summary>
        /// Returns true only when a session user exists and the first row of GetMyCourses for the
        /// query-string course carries that user's id. Any other case sends the browser to /login.
        /// </summary>
        private bool IsPageValidRequest()
        {
            if (LoggedAccount.User_Id > 0 && Request.QueryString["courseid"] != null)
            {
                // Convert.ToInt32 throws on a courseid that is not numeric, so such a request
                // fails here rather than reaching the redirect.
                int Course_Id = Convert.ToInt32(Request.QueryString["courseid"].ToString());
                DataSet ds = new BLCourse().GetMyCourses(Course_Id);
                // Both sides are compared as text, so the stored User_Id must print exactly as the
                // session id does.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["User_Id"].ToString() == LoggedAccount.User_Id.ToString())
                    return true;
            }
            // Passing true ends the response, so the return after it only satisfies the compiler.
            Response.Redirect("/login", true);
            return false;
        }

        /// <summary>
        /// Fills the page from GetMyCourses. Table 0 holds the course (title, approval state, promo
        /// image fields), and table 1 holds every media row of the course, which is split into
        /// promo video, promo image and lesson rows. The method is also called by each remove
        /// handler to redraw the page.
        /// </summary>
        private void BindDefaultData()
        {
            // Resets the view to the upload form, because btnSubmit_Click may have left the
            // summary showing.
            divUpload.Style.Add("display", "block");
            divUploadReportResult.Style.Add("display", "none");

            int Course_Id = 0;
            int.TryParse(Request.QueryString["courseid"].ToString(), out Course_Id);
            // Writes the parsed course id into the page; a non-numeric courseid shows as 0.
            divhfcourseid.InnerHtml = Course_Id.ToString();

            CourseBLObj = new BLWelbefen.classes.BLCourse();
            DataSet ds = CourseBLObj.GetMyCourses(Course_Id);
            int ApprovalStatus;
            // With no course row, the approval blocks keep the visibility they had in markup, but
            // the media tables below are still read from table 1.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ApprovalStatus = 0;
                int.TryParse(ds.Tables[0].Rows[0]["ApprovalStatus"].ToString(), out ApprovalStatus);
                Page.Title = ds.Tables[0].Rows[0]["Title"].ToString();
                // Any status above zero counts as accepted and shows the course block with its
                // title and promo image.
                if (ApprovalStatus > 0)
                {
                    divApprovalAcceptedCourse.Style.Add("display", "block");
                    divApprovalPendingCourse.Style.Add("display", "none");
                    
                    Page.Title = ds.Tables[0].Rows[0]["Title"].ToString();
                    divCourseTitle.InnerHtml = ds.Tables[0].Rows[0]["Title"].ToString();
                    // A stored promo image maps to UploadFolder/<user
                    // email>/courses/promoimages/<random id><type>, the same folder
                    // UploadImageFile writes into. Without one, a fixed default image is shown.
                    string ImagePath = ds.Tables[0].Rows[0]["PromoImageRandom_Id"].ToString() != string.Empty ? ConfigurationManager.AppSettings["UploadFolder"] + "/" + LoggedAccount.Email + "/courses/promoimages/" + ds.Tables[0].Rows[0]["PromoImageRandom_Id"].ToString() + ds.Tables[0].Rows[0]["PromoImageType"].ToString() : "/img/courseimage.jpg";
                    imgPromoImage.Src = ImagePath;
                }
                else
                {
                    divApprovalAcceptedCourse.Style.Add("display", "none");
                    divApprovalPendingCourse.Style.Add("display", "block");
                    if (ApprovalStatus == 2)
                    {
                        divApprovalPendingCourse.InnerHtml = "<br/> <p>Su " + ds.Tables[0].Rows[0]["Title"].ToString() + " curso es rechazado por admin. Por favor, inténtelo de nuevo.</p> <br/>";
                    }
                    else
                    {
                        divApprovalPendingCourse.InnerHtml = "<br/> <p>Su curso está pendiente de aprobación por favor intente más tarde</p> <br/>";
                    }
                }
            }
            // DataTable.Select filter expressions: promo rows are split by FileType, and every row
            // whose group is not PROMO counts as a lesson.
            DataRow[] dtPromoVideos_rows = ds.Tables[1].Select("VideoGroup='PROMO' AND FileType='video'");
            DataRow[] dtPromoimage_rows = ds.Tables[1].Select("VideoGroup='PROMO' AND FileType='image'");
            DataRow[] dtLessonVideos_rows = ds.Tables[1].Select("VideoGroup<>'PROMO'");
            // Clone copies only the columns, giving an empty table of the right shape for the case
            // where a filter matched nothing.
            DataTable dtPromoVideos = ds.Tables[1].Clone();
            DataTable dtPromoimage = ds.Tables[1].Clone();
            DataTable dtLessionVideos = ds.Tables[1].Clone();

            // CopyToDataTable throws on an empty row array, which is why each group falls back to
            // the empty clone when it has no rows.
            dtPromoVideos = dtPromoVideos_rows.Length > 0 ? GetPromoTableData(dtPromoVideos_rows.CopyToDataTable()) : GetPromoTableData(dtPromoVideos);
            dtPromoimage = dtPromoimage_rows.Length > 0 ? GetPromoTableData(dtPromoimage_rows.CopyToDataTable()) : GetPromoTableData(dtPromoimage);
            dtLessionVideos = dtLessonVideos_rows.Length > 0 ? GetLessonTableData(dtLessonVideos_rows.CopyToDataTable()) : GetLessonTableData(dtLessionVideos);

            // Cleared first so that a promo video without a trash icon, or no promo video at all,
            // leaves no stale icon.
            divPX.InnerHtml = "";
            if (dtPromoVideos.Rows.Count > 0)
            {
                txtPromoVideoTitle.Text = dtPromoVideos.Rows[0]["Title"].ToString();
                hfPromoVideo_Id.Value = dtPromoVideos.Rows[0]["Video_Id"].ToString();
               
                divPromoVideoId.InnerHtml = dtPromoVideos.Rows[0]["Video_Id"].ToString();
                // Status "0" (waiting) and "2" (rejected) show the label plus the trash icon used
                // for removal; "1" (approved) shows the label with no icon. Any other value leaves
                // the status area untouched.
                if (dtPromoVideos.Rows[0]["ApprovalStatus"].ToString() == "0")
                {
                    divPromoVideoStatus.InnerHtml = "<div class='approval-status-waiting approval-status-promo'>A la espera de la aprobación</div>";
                    divPX.InnerHtml = "<img src='/img/trash.png' class='promo-video-px hide-on-progress'  title='Eliminar permanentemente'/>";
                }
                else if (dtPromoVideos.Rows[0]["ApprovalStatus"].ToString() == "1")
                {
                    divPromoVideoStatus.InnerHtml = "<div class='approval-status-approved  approval-status-promo'>Aprobado por el administrador</div>";
                    divPX.InnerHtml = "";
                }
                else if (dtPromoVideos.Rows[0]["ApprovalStatus"].ToString() == "2")
                {
                    divPromoVideoStatus.InnerHtml = "<div class='approval-status-rejected  approval-status-promo'>Aprobación rechazada por favor cargar otro video.</div>";
                    divPX.InnerHtml = "<img src='/img/trash.png' class='promo-video-px hide-on-progress'  title='Eliminar permanentemente'/>";
                }
            }
            // The promo image follows the same 0/1/2 pattern as the promo video, writing into its
            // own status and icon elements.
            if (dtPromoimage.Rows.Count > 0)
            {
                txtPromooptional_imageTitle.Text = dtPromoimage.Rows[0]["Title"].ToString();
                hfPromooptional_image_Id.Value = dtPromoimage.Rows[0]["Video_Id"].ToString();
               
                divPromooptional_imageId.InnerHtml = dtPromoimage.Rows[0]["Video_Id"].ToString();
                if (dtPromoimage.Rows[0]["ApprovalStatus"].ToString() == "0")
                {
                    divPromooptional_imageStatus.InnerHtml = "<div class='approval-status-waiting approval-status-promo-optional_image'>A la espera de la aprobación</div>";
                    divPoptionalimageX.InnerHtml = "<img src='/img/trash.png' class='promo-optional_image-px hide-on-progress'  title='Eliminar permanentemente'/>";
                }
                else if (dtPromoimage.Rows[0]["ApprovalStatus"].ToString() == "1")
                {
                    divPromooptional_imageStatus.InnerHtml = "<div class='approval-status-approved  approval-status-promo-optional_image'>Aprobado por el administrador</div>";
                    divPoptionalimageX.InnerHtml = "";
                }
                else if (dtPromoimage.Rows[0]["ApprovalStatus"].ToString() == "2")
                {
                    divPromooptional_imageStatus.InnerHtml = "<div class='approval-status-rejected  approval-status-promo-optional_image'>Aprobación rechazada por favor cargar otro video.</div>";
                    divPoptionalimageX.InnerHtml = "<img src='/img/trash.png' class='promo-optional_image-px hide-on-progress'  title='Eliminar permanentemente'/>";
                }
            }

            // The repeater gets the stored lesson rows followed by the twelve blank rows added by
            // GetLessonTableData, giving a row of inputs for each.
            rptLessonVideos.DataSource = dtLessionVideos.DefaultView;
            rptLessonVideos.DataBind();
        }

        /// <summary>
        /// Appends twelve blank lesson rows to the given table and returns that same table. Each
        /// blank row gets a negative Video_Id, so it never matches a stored id and IsCourseVideo
        /// accepts it.
        /// </summary>
        private DataTable GetLessonTableData(DataTable TableOriginal)
        {
            //Create 12 new rows.
            //Original Table Rows = Original Table Rows + 12
            int OriginalRowsCount = TableOriginal.Rows.Count;
            // i drops by one before each use, so the ids run -1, -2, …, -12. A table holding 3
            // lessons comes back with 15 rows.
            for (int i = 0, j = 1; j <= 12; ++j)
            {
                i--;
                DataRow dr = TableOriginal.NewRow();
                dr["Video_Id"] = i;
                dr["Title"] = string.Empty;
                dr["Random_Id"] = string.Empty;
                dr["FileName"] = string.Empty;
                dr["VideoGroup"] = string.Empty;
                dr["Duration"] = string.Empty;
                dr["hashed_Id"] = string.Empty;
                dr["thumbnail"] = string.Empty;
                // The date columns get DBNull rather than an empty string, since a date column
                // cannot hold text.
                dr["CreatedDate"] = DBNull.Value;
                dr["ModifiedDate"] = DBNull.Value;
                dr["VideoLink"] = string.Empty;
                TableOriginal.Rows.Add(dr);
            }
            return TableOriginal;
        }

        /// <summary>
        /// Returns the promo table exactly as given; it adds no blank rows.
        /// </summary>
        private DataTable GetPromoTableData(DataTable TableOriginal)
        {
            return TableOriginal;
        }

        #region Account
        /// <summary>
        /// The account stored in session state. When none is stored, the getter returns a new
        /// instance instead of null, so callers read its fields without a null check and rely on
        /// User_Id being above zero to tell a signed-in user.
        /// </summary>
        private LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                    return (LoggedUserAccount)(Session["LoggedUserAccount"]);
                else
                    return new LoggedUserAccount();
            }
            set { Session["LoggedUserAccount"] = value; }
        }
        #endregion

        /// <summary>
        /// Saves every filled slot of the form, then shows the summary and sends mails. The order
        /// is promo video, promo image, then repeater lessons in display order, then attachments;
        /// the result rows appear in that order and classid counts the lessons as they go.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            int promovideo_id = 0;
            if (hfPromoVideo_Id != null)
            {
                int.TryParse(hfPromoVideo_Id.Value, out promovideo_id);
            }
            int poptionalimage_id = 0;
            if (hfPromooptional_image_Id != null)
            {
                int.TryParse(hfPromooptional_image_Id.Value, out poptionalimage_id);
            }
            // An id from a hidden field that belongs to another course is reset to 0, so the
            // upload below saves it as new and no title update reaches the other course's row.
            if (!IsCourseVideo(promovideo_id))
                promovideo_id = 0;
            if (!IsCourseVideo(poptionalimage_id))
                poptionalimage_id = 0;
            // Starts a fresh report for this submit. The course title is read back from the
            // element BindDefaultData filled on the first GET.
            report = "<div class='upload-video-result-box'><table class='upload-video-result-table'><tr><td colspan='3' class='upload-video-result-coursename'>" + divCourseTitle.InnerText + "</td></tr>";
            report += "<tr><td colspan='3' class='upload-video-result-posted-by'> Por " + LoggedAccount.FirstName + " " + LoggedAccount.LastName + "</td></tr>";
            // The two halves differ only in the id test, so together they mean: a file and a
            // non-empty title, with an id of zero (new) or above zero (replace). The id is passed
            // on so the upload can remove the old media first.
            if ((FUNEWPROMO.HasFile && txtPromoVideoTitle.Text != string.Empty && promovideo_id == 0) || (FUNEWPROMO.HasFile && txtPromoVideoTitle.Text != string.Empty && promovideo_id > 0))
            {
                HttpUploadFile("YOUR_WISTIA_API_PASSWORD", "YOUR_WISTIA_PROJECT_ID", "",
                            "", txtPromoVideoTitle.Text, FUNEWPROMO, Enumerator.VideoGroup.PROMO, promovideo_id);
            }
            else if(promovideo_id > 0)
            {
                // With no file, or with a file but no title, a known promo id only has its title
                // saved.
                UpdateVideoTitle(promovideo_id, txtPromoVideoTitle.Text, Enumerator.VideoGroup.PROMO);
            }
            // Same rule as the promo video, but the image goes to UploadImageFile and is kept on
            // local disk.
            if ((FUPromoOptionalImage.HasFile && txtPromooptional_imageTitle.Text != string.Empty && poptionalimage_id == 0) || (FUPromoOptionalImage.HasFile && txtPromooptional_imageTitle.Text != string.Empty && poptionalimage_id > 0))
            {
                UploadImageFile(txtPromooptional_imageTitle.Text, FUPromoOptionalImage, Enumerator.VideoGroup.PROMO, poptionalimage_id);
            }
            else if (poptionalimage_id > 0)
            {
                UpdateVideoTitle(poptionalimage_id, txtPromooptional_imageTitle.Text, Enumerator.VideoGroup.PROMO);
            }

            foreach (RepeaterItem ri in rptLessonVideos.Items)
            {
                // Only data rows of the repeater carry the lesson controls; header, footer and
                // separator items are skipped.
                if (ri.ItemType == ListItemType.Item || ri.ItemType == ListItemType.AlternatingItem)
                {
                    FileUpload FUVideo = (FileUpload)ri.FindControl("FUVideo");
                    TextBox txtVideoTitle = (TextBox)ri.FindControl("txtVideoTitle");
                     HiddenField hfVideo_Id = ((HiddenField)ri.FindControl("hfVideo_Id"));
                     int video_id = 0;
                     int.TryParse(hfVideo_Id.Value, out video_id);
                     // Applies the same ownership rule to each lesson row. A blank row's negative
                     // id passes unchanged.
                     if (!IsCourseVideo(video_id))
                         video_id = 0;
                    // Same file-and-title rule as the promo slot. After the call classid is
                    // bumped, so the next uploaded lesson gets the next number.
                    if ((FUVideo.HasFile && txtVideoTitle.Text != string.Empty && video_id == 0) || (FUVideo.HasFile && txtVideoTitle.Text != string.Empty && video_id > 0))
                    {
                        HttpUploadFile("YOUR_WISTIA_API_PASSWORD", "YOUR_WISTIA_PROJECT_ID", "",
                            "", txtVideoTitle.Text, FUVideo, Enumerator.VideoGroup.LESSON, video_id);
                        classid++;
                    }
                    else if (video_id > 0 && FUVideo.HasFile == false)
                    {
                        // Unlike the promo slot, this branch also requires that no file was
                        // chosen, so a file posted without a title updates nothing.
                        UpdateVideoTitle(video_id, txtVideoTitle.Text, Enumerator.VideoGroup.LESSON);
                    }
                }
            }
            // The report is passed by reference so the attachment step can add its own rows to the
            // same table.
            FileAttatchments.FileUpload(ref report);
            // Closes the table opened in the header markup above.
            report += "<tr><td colspan='3' class='upload-video-result-coursename'></td></tr></table></div>";
            if (report.Length > 0)
            {
                // Hides the form areas and the title element and shows the collected report in
                // their place.
                divUpload.Style.Add("display", "none");
                divUploadReportResult.Style.Add("display", "block");
                divUploadVideo.Style.Add("display", "none");
                divUploadImage.Style.Add("display", "none");
                divSummary.InnerHtml = report;
                divCourseTitle.Style.Add("display", "none");

                // Send Email
                flikndataservices Flikndataservices = new flikndataservices();
                // Both mails start from the same template text and differ only in the body placed
                // into @templatebody.
                String TemplateStyleHtml = Flikndataservices.MailHtmlConent();
                String TemplateSrc = Flikndataservices.MailHtmlConent();

                string CourseTitle = divCourseTitle.InnerText;
                string TeacherFirstName = LoggedAccount.FirstName;

                // The admin mail names the teacher and the course; the template's header and
                // footer parts are filled in the same way for both mails.
                TemplateStyleHtml = TemplateStyleHtml.Replace("@templateheader", Flikndataservices.mailtemplateheader());
                TemplateStyleHtml = TemplateStyleHtml.Replace("@templatebody", Flikndataservices.mailtemplatebody(mailbodyUploadVideoMailtoAdmin(TeacherFirstName, CourseTitle)));
                TemplateStyleHtml = TemplateStyleHtml.Replace("@templatefooter", Flikndataservices.mailtemplatefooter());

                TemplateSrc = TemplateSrc.Replace("@templateheader", Flikndataservices.mailtemplateheader());
                TemplateSrc = TemplateSrc.Replace("@templatebody", Flikndataservices.mailtemplatebody(mailbodyUploadVideoMailtoTeacher(TeacherFirstName, CourseTitle)));
                TemplateSrc = TemplateSrc.Replace("@templatefooter", Flikndataservices.mailtemplatefooter());

                // Builds the teacher's display form "First Last<email>", used as one party in each
                // mail.
                string FromName = LoggedAccount.FirstName + " " + LoggedAccount.LastName + "<" + LoggedAccount.Email + ">";

                // The first call passes the teacher first and the site's configured address
                // second; the second call passes them the other way round with the teacher's body
                // and a different subject.
                Flikndataservices.SendMail(FromName, "Welbefen<" + ConfigurationManager.AppSettings["mail_from"].ToString() + ">", "Videos para aprobar.", TemplateStyleHtml, true);
                Flikndataservices.SendMail("Welbefen<" + ConfigurationManager.AppSettings["mail_from"].ToString() + ">", FromName, "Pronto nos pondremos en contacto contigo", TemplateSrc, true);
            }
            else
            {
                divUploadImage.Style.Add("display", "block");
                divUploadVideo.Style.Add("display", "block");
                divUpload.Style.Add("display", "block");
                divUploadReportResult.Style.Add("display", "none");
            }
            Page.Title = divCourseTitle.InnerText;
        }

        /// <summary>
        /// Stores an optional promo image on local disk under a random name. A record is saved
        /// first, and the file is written only when that save returns a positive value and a user
        /// is signed in. The videoGroup argument is not read; the group is always PROMO.
        /// </summary>
        private void UploadImageFile(string VideoTitle, FileUpload FUPromoOptionalImage, Enumerator.VideoGroup videoGroup, int poptionalimage_id)
        {
            int Course_Id = 0;
            int.TryParse(Request.QueryString["courseid"].ToString(), out Course_Id);
            string fileName = FUPromoOptionalImage.FileName;
            string extn = Path.GetExtension(fileName);
            // The extension is compared in lower case against a fixed list of image types. Any
            // other file ends the method with no record, no file and no report row.
            if (!new[] { ".jpg", ".jpeg", ".jpe", ".jfif", ".png", ".gif", ".bmp", ".webp" }.Contains(extn.ToLowerInvariant())) return;
            // Twelve random characters make the stored name. For "Photo.PNG" the record's
            // Random_Id becomes something like "Q7K2…" + ".PNG", keeping the extension's original
            // case.
            string uploadedFileName = RandomString(12);
            string physicalUploadFolderPath = Server.MapPath(ConfigurationManager.AppSettings["UploadFolder"]);

            VideoLessonPLObj = new PLVideoLesson();
            VideoLessonPLObj.Title = VideoTitle;
            VideoLessonPLObj.FileName = FUPromoOptionalImage.FileName;
            // The random name plus extension is exactly the file name written below, which lets
            // lnkRemovePromoImage rebuild the path from Random_Id.
            VideoLessonPLObj.Random_Id = uploadedFileName + extn;
            VideoLessonPLObj.Course_Id = Course_Id;
            VideoLessonPLObj.Video_Id = poptionalimage_id;
            VideoLessonPLObj.FileType = "image";
            VideoLessonBLObj = new BLVideoLessons();
            VideoLessonPLObj.VideoGroup = Enum.GetName(typeof(Enumerator.VideoGroup), Enumerator.VideoGroup.PROMO);
            if(VideoLessonBLObj.SavePromoOptionImage(VideoLessonPLObj) > 0)
            {
                 if (LoggedAccount.User_Id > 0)
                {
                    // The folder is per user, keyed by email, matching the paths built in
                    // BindDefaultData and lnkRemovePromoImage.
                    physicalUploadFolderPath = physicalUploadFolderPath + "/" + LoggedAccount.Email + "/courses/promoimages";
                    try
                    {
                        if (!Directory.Exists(physicalUploadFolderPath))
                            Directory.CreateDirectory(physicalUploadFolderPath);
                        physicalUploadFolderPath = physicalUploadFolderPath + "/" + uploadedFileName + extn;
                        FUPromoOptionalImage.SaveAs(physicalUploadFolderPath);
                    }
                    catch (Exception exe)
                    {
                        // Any disk error is written into the response; the success row below is
                        // still appended, because the record has already been saved.
                        Response.Write(exe.ToString());
                    }
                    report += "<tr><td class='upload-video-result-classinfo'>Promo Vídeo : </td><td class='upload-video-result-classtitle'>" + VideoLessonPLObj.Title + "</td><td class='upload-video-result-status'><img src='/img/check.jpg' /></td></tr>";
                }
            }
        }

        /// <summary>
        /// Saves only a new title for a stored row and appends a success row. PROMO rows are
        /// labelled as the promo video; LESSON rows use the current classid without changing it.
        /// Any other group saves nothing.
        /// </summary>
        private void UpdateVideoTitle(int video_id, string videoTitle, Enumerator.VideoGroup videoGroup)
        {
            VideoLessonBLObj = new BLVideoLessons();
            switch (videoGroup)
            {
                case Enumerator.VideoGroup.PROMO:
                    VideoLessonBLObj.SaveVideoTitle(video_id, videoTitle, Enum.GetName(typeof(Enumerator.VideoGroup), Enumerator.VideoGroup.PROMO));
                    report += "<tr><td class='upload-video-result-classinfo'>Promo Vídeo : </td><td class='upload-video-result-classtitle'>" + videoTitle + "</td><td class='upload-video-result-status'><img src='/img/check.jpg' /></td></tr>";
                    break;

                case Enumerator.VideoGroup.LESSON:
                    VideoLessonBLObj.SaveVideoTitle(video_id, videoTitle, Enum.GetName(typeof(Enumerator.VideoGroup), Enumerator.VideoGroup.LESSON));
                    report += "<tr><td class='upload-video-result-classinfo'>Clase " + classid + ": </td><td class='upload-video-result-classtitle'>" + videoTitle + "</td><td class='upload-video-result-status'><img src='/img/check.jpg' /></td></tr>";
                    break;
            }
        }

        #region Other Functions
        /// <summary>
        /// Uploads one posted file to the configured video service as a hand-built multipart POST,
        /// then records the returned media details. When video_id names an existing row, the old
        /// media is deleted at the service before the new details are saved. Every outcome appends
        /// one report row: a check when the service answered, a cross when no response came or
        /// anything threw.
        /// </summary>
        public void HttpUploadFile(string apiPassword, string projectId, string contactId, string name, string VideoTitle, FileUpload _fileUpload, Enumerator.VideoGroup _videoGroup, int video_id)
        {
            VideoLessonBLObj = new BLVideoLessons();
            VideoLessonPLObj = new PLVideoLesson();
            VideoLessonPLObj.Title = VideoTitle;
            string _fileName = Path.GetFileName(_fileUpload.FileName);
            // The boundary is built from the current clock ticks in hex, so two requests made in
            // the same tick would share a boundary.
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            var sb = new StringBuilder();
            try
            {
                // apiPassword
                sb.Append("--" + boundary + "\r\n");
                sb.Append("Content-Disposition: form-data; name=\"api_password\"\r\n\r\n");
                sb.Append(apiPassword);
                // projectId
                sb.Append("\r\n--" + boundary + "\r\n");
                sb.Append("Content-Disposition: form-data; name=\"project_id\"\r\n\r\n");
                sb.Append(projectId);
                // contactId
                sb.Append("\r\n--" + boundary + "\r\n");
                sb.Append("Content-Disposition: form-data; name=\"contact_id\"\r\n\r\n");
                sb.Append(contactId);
                // name
                sb.Append("\r\n--" + boundary + "\r\n");
                sb.Append("Content-Disposition: form-data; name=\"name\"\r\n\r\n");
                sb.Append(name);
                // file
                sb.Append("\r\n--" + boundary + "\r\n");
                // The file part's headers end with a blank line, so the raw file bytes written
                // next become that part's body.
                sb.AppendFormat("Content-Disposition: form-data; name=\"file\"; filename=\"{0}\"\r\nContent-Type: application/octet-stream\r\n\r\n", _fileName);
                string header = sb.ToString();
                byte[] dataBytes = null;

                using (var output = new MemoryStream())
                {
                    byte[] data = Encoding.UTF8.GetBytes(header);
                    output.Write(data, 0, data.Length);
                    // The buffer is sized from ContentLength and filled by one Read call; only the
                    // count of bytes that call returned is copied into the body.
                    byte[] contents = new byte[_fileUpload.PostedFile.ContentLength];
                    int readFileByte = 0;
                    readFileByte = _fileUpload.PostedFile.InputStream.Read(contents, 0, _fileUpload.PostedFile.ContentLength);
                    output.Write(contents, 0, readFileByte);

                    // The closing delimiter is the boundary followed by "--", which ends the
                    // multipart body.
                    data = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--");
                    output.Write(data, 0, data.Length);

                    dataBytes = output.ToArray();
                }
                HttpWebResponse webResponse_2 = null;
                HttpWebRequest request2 = null;
                int retryCounter_2 = 0;
                // The request can be tried up to six times: five WebExceptions each add one to the
                // counter, and the sixth ends the loop. Any other exception type escapes to the
                // outer catch.
                while (true)
                {
                    try
                    {
                        // Turning off Expect: 100-continue, both globally and on this request,
                        // makes the body go out at once instead of waiting for an interim reply.
                        ServicePointManager.Expect100Continue = false;
                        request2 = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["VideoServiceUrl"]);

                        request2.Method = "POST";
                        request2.Expect = string.Empty;
                        request2.Headers.Clear();
                        request2.ContentType = "multipart/form-data; boundary=" + boundary;
                        request2.ContentLength = dataBytes.Length;
                        request2.KeepAlive = false;
                        // -1 means no time limit, so a large file is not cut off by the default
                        // timeouts.
                        request2.Timeout = -1;
                        request2.ReadWriteTimeout = -1;
                        request2.ProtocolVersion = HttpVersion.Version10;
                        // With write buffering off the body streams straight to the socket, which
                        // needs ContentLength set in advance; HTTP/1.0 cannot fall back to chunked
                        // sending.
                        request2.AllowWriteStreamBuffering = false;

                        var newStream = request2.GetRequestStream();
                        newStream.Write(dataBytes, 0, dataBytes.Length);
                        newStream.Flush();
                        newStream.Close();

                        break;
                    }
                    catch (WebException ex_2)
                    {
                        if (retryCounter_2 < 5)
                        {
                            retryCounter_2++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                int responseRetryCounter = 0;
                // Reading the response is retried on its own with the same six-try limit. After
                // the last failure webResponse_2 stays null, which leads to the failure row below.
                while (true)
                {
                    try
                    {
                        webResponse_2 = (HttpWebResponse)request2.GetResponse();
                        break;
                    }
                    catch (WebException ex_2)
                    {
                        if (responseRetryCounter < 5)
                        {
                            responseRetryCounter++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                if (webResponse_2 != null)
                {
                    using (StreamReader sr = new StreamReader(webResponse_2.GetResponseStream()))
                    {
                        var respText = sr.ReadToEnd();

                        System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                        // JavaScriptSerializer maps the JSON reply onto MediaInfo by property
                        // name: id, name, duration, hashed_id and thumbnail.url are read below.
                        MediaInfo MediaInfoObj = js.Deserialize<MediaInfo>(respText);

                        if (MediaInfoObj != null)
                        {
                            int _Course_Id = 0;
                            int.TryParse(Request.QueryString["courseid"].ToString(), out _Course_Id);
                            // The service's id and hashed id replace the random name used for
                            // images. Video_Id carries the slot's id, so a positive id overwrites
                            // that row and 0 creates one.
                            VideoLessonPLObj.Random_Id = MediaInfoObj.id.ToString();
                            VideoLessonPLObj.FileName = MediaInfoObj.name;
                            VideoLessonPLObj.Duration = MediaInfoObj.duration;
                            VideoLessonPLObj.hashed_Id = MediaInfoObj.hashed_id;
                            VideoLessonPLObj.thumbnail = MediaInfoObj.thumbnail.url;
                            VideoLessonPLObj.Course_Id = _Course_Id;
                            VideoLessonPLObj.Video_Id = video_id;
                            VideoLessonPLObj.FileType = "video";
                            DataSet dsExitstingVideoDetail = new DataSet();
                            CourseBLObj = new BLCourse();
                            // When a row already exists for this id, its old hashed id is used to
                            // delete the replaced media at the service before the new details are
                            // saved.
                            dsExitstingVideoDetail = CourseBLObj.GetVideoDetail(video_id);
                            if (dsExitstingVideoDetail.Tables[0].Rows.Count > 0)
                            {
                                POSTHttpWebRequestDeleteMediaFile("YOUR_WISTIA_API_PASSWORD", "YOUR_WISTIA_PROJECT_ID", "",
                                "", dsExitstingVideoDetail.Tables[0].Rows[0]["hashed_Id"].ToString());
                            }
                        }

                        // The group decides the label of the report row: the promo video, or
                        // "Clase" with the current classid.
                        switch (_videoGroup)
                        {
                            case Enumerator.VideoGroup.PROMO:
                                VideoLessonPLObj.VideoGroup = Enum.GetName(typeof(Enumerator.VideoGroup), Enumerator.VideoGroup.PROMO);
                                VideoLessonBLObj.SaveVideo(VideoLessonPLObj);
                                report += "<tr><td class='upload-video-result-classinfo'>Promo Vídeo : </td><td class='upload-video-result-classtitle'>" + VideoLessonPLObj.Title + "</td><td class='upload-video-result-status'><img src='/img/check.jpg' /></td></tr>";
                                break;

                            case Enumerator.VideoGroup.LESSON:
                                VideoLessonPLObj.VideoGroup = Enum.GetName(typeof(Enumerator.VideoGroup), Enumerator.VideoGroup.LESSON);
                                VideoLessonBLObj.SaveVideo(VideoLessonPLObj);
                                report += "<tr><td class='upload-video-result-classinfo'>Clase " + classid + ": </td><td class='upload-video-result-classtitle'>" + VideoLessonPLObj.Title + "</td><td class='upload-video-result-status'><img src='/img/check.jpg' /></td></tr>";
                                break;
                        }
                    }
                }
                else
                {
                    // No response after all retries gives the same cross row as an exception.
                    if (_videoGroup == Enumerator.VideoGroup.PROMO)
                        report += "<tr><td class='upload-video-result-classinfo'>Promo Vídeo : </td><td class='upload-video-result-classtitle'>" + VideoLessonPLObj.Title + "</td><td class='upload-video-result-status'><img src='/img/wrong.jpg' /></td></tr>";
                    else
                        report += "<tr><td class='upload-video-result-classinfo'>Clase " + classid + " : </td><td class='upload-video-result-classtitle'>" + VideoLessonPLObj.Title + "</td><td class='upload-video-result-status'><img src='/img/wrong.jpg' /></td></tr>";
                }
            }
            catch
            {
                if (_videoGroup == Enumerator.VideoGroup.PROMO)
                    report += "<tr><td class='upload-video-result-classinfo'>Promo Vídeo : </td><td class='upload-video-result-classtitle'>" + VideoLessonPLObj.Title + "</td><td class='upload-video-result-status'><img src='/img/wrong.jpg' /></td></tr>";
                else
                    report += "<tr><td class='upload-video-result-classinfo'>Clase " + classid + " : </td><td class='upload-video-result-classtitle'>" + VideoLessonPLObj.Title + "</td><td class='upload-video-result-status'><img src='/img/wrong.jpg' /></td></tr>";
            }
        }

        /// <summary>
        /// Turns a numeric status string into a labelled HTML block, with currentIndex added to the
        /// CSS class. Empty or null gives an empty string, and a number other than 0, 1 or 2 also
        /// gives an empty string.
        /// </summary>
        public string GetVideoApprovalTag(string _numericStatus, int currentIndex)
        {
            if (!string.IsNullOrEmpty(_numericStatus))
            {
                // Convert.ToInt32 throws FormatException on text that is not a number, such as
                // "x".
                int iCurrentStatus = Convert.ToInt32(_numericStatus);
                if (iCurrentStatus == 0)
                    return " <div class='approval-status-waiting approval-status-" + currentIndex + "'>A la espera de la aprobación</div>";
                else if (iCurrentStatus == 1)
                    return " <div class='approval-status-approved  approval-status-" + currentIndex + "'>Aprobado por el administrador</div>";
                else if (iCurrentStatus == 2)
                    return " <div class='approval-status-rejected  approval-status-" + currentIndex + "'>Aprobación rechazada por favor cargar otro video.</div>";
            }
          return string.Empty;
        }
        #endregion
       
        /// <summary>
        /// Sends a DELETE for one media item to VideoServiceUrl +
        /// "/v1/medias/&lt;hashedId&gt;.json". The body repeats the upload's fields with an empty
        /// file part. No result is reported to the caller.
        /// </summary>
        private void POSTHttpWebRequestDeleteMediaFile(string apiPassword, string projectId, string contactId, string name, string hashedId)
        {

            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            var sb = new StringBuilder();

            // apiPassword
            sb.Append("--" + boundary + "\r\n");
            sb.Append("Content-Disposition: form-data; name=\"api_password\"\r\n\r\n");
            sb.Append(apiPassword);

            // projectId
            sb.Append("\r\n--" + boundary + "\r\n");
            sb.Append("Content-Disposition: form-data; name=\"project_id\"\r\n\r\n");
            sb.Append(projectId);

            // contactId
            sb.Append("\r\n--" + boundary + "\r\n");
            sb.Append("Content-Disposition: form-data; name=\"contact_id\"\r\n\r\n");
            sb.Append(contactId);

            // name
            sb.Append("\r\n--" + boundary + "\r\n");
            sb.Append("Content-Disposition: form-data; name=\"name\"\r\n\r\n");
            sb.Append(name);

            // file
            sb.Append("\r\n--" + boundary + "\r\n");
            // The file part is kept with an empty file name, so the body keeps the same layout as
            // an upload but carries no file bytes.
            sb.AppendFormat("Content-Disposition: form-data; name=\"file\"; filename=\"{0}\"\r\nContent-Type: application/octet-stream\r\n\r\n", "");

            string header = sb.ToString();
            byte[] dataBytes = null;

            using (var output = new MemoryStream())
            {
                byte[] data = Encoding.UTF8.GetBytes(header);
                output.Write(data, 0, data.Length);

                data = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--");
                output.Write(data, 0, data.Length);

                dataBytes = output.ToArray();
            }
            HttpWebResponse webResponse = null;

            int retryCounter = 0;
            while (true)
            {
                try
                {
                    ServicePointManager.Expect100Continue = false;
                    // The request is created inside the loop, so each retry starts from a new
                    // request object.
                    var request = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["VideoServiceUrl"] + "/v1/medias/" + hashedId + ".json");
                    request.Method = "DELETE";
                    request.Expect = string.Empty;
                    request.Headers.Clear();
                    request.ContentType = "multipart/form-data; boundary=" + boundary;
                    request.ContentLength = dataBytes.Length;

                    var newStream = request.GetRequestStream();
                    newStream.Write(dataBytes, 0, dataBytes.Length);
                    newStream.Flush();
                    newStream.Close();
                    webResponse = (HttpWebResponse)request.GetResponse();

                }
                catch
                {
                    // Unlike the upload, any exception type is retried here, the response read
                    // included, for up to six attempts in total before giving up.
                    if (retryCounter < 5)
                    {
                        retryCounter++;
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }

                break;
            }
            if (webResponse != null)
            {
                using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
                {
                    var respText = sr.ReadToEnd();

                    System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                    MediaInfo MediaInfoObj = js.Deserialize<MediaInfo>(respText);
                }
            }

        }

        /// <summary>
        /// Builds the teacher's confirmation body. The course title is printed with its first
        /// character in upper case: "yoga básico" becomes "Yoga básico". First() throws on an empty
        /// title.
        /// </summary>
        private string mailbodyUploadVideoMailtoTeacher(string TeacherName, string CourseTitle)
        {
            // Template Email For Teacher Start
            string htmlcontent = string.Empty;

            // The title goes inside literal quotes and a small heading, between the greeting and
            // the closing lines.
            htmlcontent = "<table border=\"0\" cellpadding=\"20\" cellspacing=\"0\" width=\"100%\"><tr><td valign=\"top\"><div style=\"font-family: Arial,sans-serif;font-size: 12px;\" mc:edit=\"std_content00\">" + "¡Hola " + TeacherName + "!<br><br>Hemos recibido correctamente tus vídeos para el curso." +
               "<h4 class=\"null\"><span style=\"font-size: 14px\"> \"" + CourseTitle.First().ToString().ToUpper() + String.Join("", CourseTitle.Skip(1)) + "\"</span></h4>" +
               "<br>Ten en cuenta que tenemos mucho que revisar, por lo que nos pondremos en contacto contigo lo más pronto posible para darte una respuesta." +
               "¡Gracias por querer enseñar con nosotros!<br>Welbefen Team</div></td></tr></table>";

            return htmlcontent;
        }

        private string mailbodyUploadVideoMailtoAdmin(string TeacherName, string CourseTitle)
        {
           string htmlcontent = string.Empty;

          // The admin body names the teacher after an "@" and shows the course title with the same
          // first-letter capitalisation, followed by a second table with the closing text.
          htmlcontent = "<table border=\"0\" cellpadding=\"20\" cellspacing=\"0\" width=\"100%\"><tr><td valign=\"top\"><div style=\"font-family: Arial,sans-serif;font-size: 12px;\" mc:edit=\"std_content00\">" + "¡Hola Marta! <br><br>@" + TeacherName + " ha subido todo el material del curso: " +
                "<h4 class=\"null\"><span style=\"font-size: 14px\"> " + CourseTitle.First().ToString().ToUpper() + String.Join("", CourseTitle.Skip(1)) + "</span></h4></div></td></tr></table>";

            htmlcontent = htmlcontent + "<table border=\"0\" cellpadding=\"20\" cellspacing=\"0\" width=\"100%\" mc:repeatable=\"\"" +
                "mc:variant=\"content with left image\"><tr><td valign=\"top\">Te toca revisarlo.<br>¡Gracias!<br><br>Welbefen Team</td></tr></table>";

            return htmlcontent;
        }

        protected void btnNewUpload_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Removes the promo video of the course: its media at the video service, then its row.
        /// </summary>
        protected void lnkRemovePromoVideo_Click(object sender, EventArgs e)
        {
            int promovideo_id = 0;
            int.TryParse(hfPromoVideo_Id.Value, out promovideo_id);
            // The course record is changed only when RemoveVideoMedia confirms that the id belongs
            // to this course.
            if (RemoveVideoMedia(promovideo_id))
            {
                CourseBLObj = new BLCourse();
                CourseBLObj.RemovePromoVideo(Convert.ToInt32(Request.QueryString["courseid"]));
            }
            // The fields are cleared whatever the outcome, and the rebind below then refills them
            // from the database. So a refused removal shows the promo video again.
            hfPromoVideo_Id.Value = string.Empty;
            txtPromoVideoTitle.Text = string.Empty;
            divPromoVideoStatus.InnerHtml = string.Empty;
            BindDefaultData();
        }

        /// <summary>
        /// Removes the optional promo image: its file under the upload folder, then its row.
        /// </summary>
        protected void lnkRemovePromoImage_Click(object sender, EventArgs e)
        {
            int poptionalimage_id = 0;
            int.TryParse(hfPromooptional_image_Id.Value, out poptionalimage_id);
            // The removal goes ahead only when the row's Course_Id matches the query string
            // exactly as text, so a courseid of "07" does not match a stored 7.
            DataSet ds = new BLCourse().GetVideoDetail(poptionalimage_id);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Course_Id"].ToString() == Request.QueryString["courseid"])
            {
                // Random_Id already ends in the extension (set in UploadImageFile), so this
                // rebuilds the same path the image was saved to.
                string imagePath = Server.MapPath(ConfigurationManager.AppSettings["UploadFolder"]) + "/" + LoggedAccount.Email + "/courses/promoimages/" + ds.Tables[0].Rows[0]["Random_Id"].ToString();
                if (File.Exists(imagePath))
                    File.Delete(imagePath);
                // The record is deleted even when the file was no longer on disk.
                new BLVideoLessons().DeleteVideoInfo(poptionalimage_id);
            }
            hfPromooptional_image_Id.Value = string.Empty;
            txtPromooptional_imageTitle.Text = string.Empty;
            divPromooptional_imageStatus.InnerHtml = string.Empty;
            divPoptionalimageX.InnerHtml = string.Empty;
            BindDefaultData();
        }

        /// <summary>
        /// Removes a lesson video: its media at the video service, then the lesson.
        /// </summary>
        protected void rptLessonVideos_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            int video_id = 0;
            // The && chain runs in order, so RemoveVideoMedia, which can call the service, runs
            // only for the removevideo command with a numeric argument.
            if (e.CommandName == "removevideo" && int.TryParse(e.CommandArgument.ToString(), out video_id) && RemoveVideoMedia(video_id))
            {
                CourseBLObj = new BLCourse();
                CourseBLObj.DeleteVideoLesson(video_id);
            }
            // The page is redrawn for any command, including one that removed nothing.
            BindDefaultData();
        }

        /// <summary>
        /// Deletes the media of a video row of this page's course at the video service; false when
        /// the row is not of this course.
        /// </summary>
        private bool RemoveVideoMedia(int video_id)
        {
            CourseBLObj = new BLCourse();
            // Returns false before any service call when the id has no row or its Course_Id text
            // differs from the query string's courseid.
            DataSet ds = CourseBLObj.GetVideoDetail(video_id);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0]["Course_Id"].ToString() != Request.QueryString["courseid"])
                return false;
            // Rows with an empty hashed_Id, such as images saved by UploadImageFile, skip the
            // service call but still count as removable.
            if (ds.Tables[0].Rows[0]["hashed_Id"].ToString() != string.Empty)
                POSTHttpWebRequestDeleteMediaFile("YOUR_WISTIA_API_PASSWORD", "YOUR_WISTIA_PROJECT_ID", "", "", ds.Tables[0].Rows[0]["hashed_Id"].ToString());
            // True means only that the row belongs to this course; the delete call reports no
            // failure back.
            return true;
        }

        /// <summary>
        /// True when the id names no saved row (0 or a new lesson row's negative id) or a video row
        /// of this page's course.
        /// </summary>
        private bool IsCourseVideo(int video_id)
        {
            // Zero and the negative ids of blank lesson rows name no stored row, so they pass
            // without a lookup.
            if (video_id <= 0)
                return true;
            DataSet ds = new BLCourse().GetVideoDetail(video_id);
            // Like the other checks, compares Course_Id and courseid as text. Id 57 whose row has
            // Course_Id 12 passes for courseid=12 but fails for courseid=012.
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Course_Id"].ToString() == Request.QueryString["courseid"];
        }

        /// <summary>
        /// Builds a string of the given length from _chars. With size 12 and 36 symbols there are
        /// 36^12 possible names.
        /// </summary>
        private string RandomString(int size)
        {
            char[] buffer = new char[size];

            for (int i = 0; i < size; i++)
            {
                // Next(36) returns 0 to 35, so every index is a valid position in _chars.
                buffer[i] = _chars[_rng.Next(_chars.Length)];
            }
            return new string(buffer);
        }
    }
}
