/*
 * Plays one lesson of a course for a signed-in user and lists the course's lessons with progress.
 * After the session check, loadvideolessons runs on the first request. It reads the lesson named
 * by the lessonid query value, fills the title, player, hidden fields, progress and rating
 * attributes, and binds the lesson list. That list's ItemDataBound handler marks the current
 * lesson and each lesson's completion. BindAttachmentFile must run afterwards, because it reads
 * the course id that loadvideolessons leaves in hdn_courseId. RebuildUrl builds the slugs of the
 * course link, and GetFileIconSmall picks an icon for each attachment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace TaldaNex.courses
{
    public partial class lessons : System.Web.UI.Page
    {
        protected HtmlGenericControl div_video_title;
        protected HtmlGenericControl spn_percentage;
        protected HtmlGenericControl star_rating;
        protected HtmlGenericControl div_wistia_player;

        protected HtmlGenericControl div_youtubevideo;
        protected HtmlGenericControl iframe_youtubelink;
        
        protected Repeater rptVideoLessonList;
        protected HtmlGenericControl resourceUrl;
        protected Repeater rptattachments;
      
        /// <summary>
        /// These hidden fields carry ids, titles, the description, the image path and the teacher
        /// name into the rendered page; loadvideolessons fills them.
        /// </summary>
        protected HiddenField hdn_videoid;
        protected HiddenField hdn_courseId;
        protected HiddenField hdn_loggeduserId;
        protected HiddenField hdn_coursecreateduser_Id;
        protected HiddenField hdn_coursetitleurl;

    
        protected HiddenField hdn_coursetitle;
        protected HiddenField hdn_coursedesc;
        protected HiddenField hdn_courseimgpath;
        protected HiddenField hdn_teachername;

        protected usercontrols.WUCAddCourseComment AddCourseComment;
        

         private BLWelbefen.classes.BLVideoLessons VideoLessonsBLObj = null;
        private BLWelbefen.classes.BLCourse CourseBLObj = null;


        #region FormEvents

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirects to /login when no user is signed in; loading happens only on the first
            // request.
            if (IsPageRequestValid())
            {
                if (!IsPostBack)
                {
                    loadvideolessons();
                    BindAttachmentFile();  
                }
            }
        }

        #endregion
        #region VideoList Event

        protected void rptVideoLessonList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no data row, so only item rows are filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView drv = e.Item.DataItem as DataRowView;
                Label lbl_title = e.Item.FindControl("lbl_videotitle") as Label;
                Label lbl_duration = e.Item.FindControl("lbl_videoduration") as Label;
                HtmlGenericControl divvideoinside = e.Item.FindControl("div_video_data") as HtmlGenericControl;
                HtmlGenericControl divtriangle = e.Item.FindControl("div_traingle") as HtmlGenericControl;
                HtmlGenericControl divvideoper = e.Item.FindControl("divpercentage") as HtmlGenericControl;
                HtmlGenericControl divcompletestatus = e.Item.FindControl("div_completedstatus") as HtmlGenericControl;
                string Duration = string.Empty;

                string email = drv.Row["Email"].ToString();
                string courseName = drv.Row["course_title"].ToString();
                string hashid = drv.Row["hashed_Id"].ToString();
                string hashid_youtube = drv.Row["VideoLink"].ToString();

                // Rows without a hashed_Id show 00:00 instead of their stored duration.
                if (!string.IsNullOrEmpty(hashid))
                    Duration = drv.Row["VideoDuration"].ToString();
                else
                    Duration = "00:00";

                string titleMaxlength = string.Empty;
                // Titles over 25 characters are cut to 23 characters plus "...", so a 30-character
                // title becomes 26 characters.
                if (drv.Row["Title"].ToString().Length > 25)
                {
                    titleMaxlength = drv.Row["Title"].ToString().Substring(0, 23) + "...";
                }
                else
                {
                    titleMaxlength = drv.Row["Title"].ToString();
                }
                
                if (lbl_title != null)
                    lbl_title.Text = titleMaxlength;

                if (lbl_duration != null)
                    lbl_duration.Text = Duration;

                int lessonid = 0;
                // The list is only bound after loadvideolessons found a positive lessonid, so this
                // value is the lesson being played.
                if (!string.IsNullOrEmpty(Request.QueryString["lessonid"]))
                {
                    lessonid = Convert.ToInt32(Request.QueryString["lessonid"]);
                }
                int videoid = Convert.ToInt32(drv.Row["Video_Id"]);

                // The row of the lesson being played gets the highlight colour and its marker;
                // other rows lose any style attribute.
                if (lessonid == videoid)
                {
                    if (divvideoinside != null)
                        divvideoinside.Attributes.Add("style", "color: #F0682D");

                    if (divtriangle != null)
                        divtriangle.Attributes.Add("style", "diplay:block");
                }
                else
                    divvideoinside.Attributes.Remove("style"); 

                if (divvideoper != null && divcompletestatus !=null)
                {
                    // A lesson's progress is completed time over duration: 90 of 120 gives 75,
                    // shown as "75%". A zero duration gives 0, and results above 100 are capped.
                    decimal bal_percentage = Convert.ToDecimal(drv.Row["DurationCompleted"]);
                    // Lessons with no completed time keep the percentage element as the markup has
                    // it.
                    if (bal_percentage > 0)
                    {
                        decimal currentpercen = Convert.ToDecimal(drv.Row["durationdecimal"]);
                        int divvideoperresult = currentpercen > 0 ? Convert.ToInt32(Math.Round(bal_percentage * 100 / currentpercen, 2)) : 0;
                        if (divvideoperresult > 100)
                            divvideoperresult = 100;
                        
                        divvideoper.InnerHtml = divvideoperresult + "%";
                        // A fully watched lesson's percentage and completed marker get class names
                        // built from its own Video_Id and hashed_Id.
                        if (divvideoperresult == 100)
                        {
                            divvideoper.Attributes.Add("class", "divpercentage_" + drv.Row["Video_Id"].ToString() + " divpercentage_class selected");
                            divvideoper.Attributes.Add("style", "color: #F0682D;display: inline-block; float: right;");
                            divcompletestatus.Attributes.Add("class", "completedstatus_" + drv.Row["hashed_Id"].ToString() + " completed");
                        }
                    }
                }
            }
        }

        private void loadvideolessons()
        {
            int courseId = 0;
            int courseCreatedUser_Id = 0;
            string rootpath = BLWelbefen.classes.CommonConfig.RootPath;
            int Lesson_Id = 0;


            // A missing or empty lessonid leaves 0, and the method then does nothing; a
            // non-numeric value throws a FormatException.
            if (!string.IsNullOrEmpty(Request.QueryString["lessonid"]))
            {
                Lesson_Id = Convert.ToInt32(Request.QueryString["lessonid"]);
            }


            if (Lesson_Id > 0)
            {
                hdn_loggeduserId.Value = LoggedAccount.User_Id.ToString();
                VideoLessonsBLObj = new BLWelbefen.classes.BLVideoLessons();
                DataSet videoLesson = VideoLessonsBLObj.VideoLessons(Lesson_Id, LoggedAccount.User_Id);
                // Two tables are expected: first the current lesson with its course, then the
                // course's lessons. Any other count skips the display and sets the rating status
                // to "new".
                if (videoLesson.Tables.Count == 2)
                {
                    if (videoLesson.Tables[0].Rows.Count > 0)
                    {
                        string LessonTitle = Convert.ToString(videoLesson.Tables[0].Rows[0]["Title"]);
                        string CourseTitle = Convert.ToString(videoLesson.Tables[0].Rows[0]["course_title"]);
                        // The course title is HTML-encoded before it is written as markup.
                        div_video_title.InnerHtml = HttpUtility.HtmlEncode(CourseTitle);
                        string videoId = Convert.ToString(videoLesson.Tables[0].Rows[0]["Video_Id"]);
                        string SrcLink = Convert.ToString(videoLesson.Tables[0].Rows[0]["VideoLink"]);
                        string email = Convert.ToString(videoLesson.Tables[0].Rows[0]["Email"]);
                        string promoimagename = Convert.ToString(videoLesson.Tables[0].Rows[0]["PromoImageRandom_Id"]);
                        string promoimagetype = Convert.ToString(videoLesson.Tables[0].Rows[0]["PromoImageType"]);
                        string description = Convert.ToString(videoLesson.Tables[0].Rows[0]["CourseDescription"]);
                        string category = Convert.ToString(videoLesson.Tables[0].Rows[0]["CategoryName"]);
                        string teachername =Convert.ToString(videoLesson.Tables[0].Rows[0]["teachername"]);

                        courseId = Convert.ToInt32(videoLesson.Tables[0].Rows[0]["Course_Id"]);
                        hdn_courseId.Value = courseId.ToString();
                        hdn_coursecreateduser_Id.Value = Convert.ToString(videoLesson.Tables[0].Rows[0]["User_Id"]);
                        hdn_coursetitle.Value = CourseTitle;
                        // For example, category "Cocina", title "Pan Casero Fácil" and course 42
                        // give "/cursos/cocina/pan-casero-fácil/42".
                        hdn_coursetitleurl.Value = "/cursos/" + RebuildUrl(category, 300) + "/" + RebuildUrl(CourseTitle, 300) + "/" + courseId;
                        hdn_teachername.Value = teachername;
                        hdn_coursedesc.Value = description;

                        string imagepath = rootpath + "/" + email + "/courses/promoimages/" + promoimagename + promoimagetype;
                        // Falls back to the default course image when the promo file is not on
                        // disk.
                        if (File.Exists(Server.MapPath(imagepath)))
                            hdn_courseimgpath.Value = imagepath;
                        else
                            hdn_courseimgpath.Value = "/img/courseimage.jpg";


                        // A stored video link takes priority and plays in the iframe. Otherwise a
                        // Video_Id switches to the other player panel and is put in hdn_videoid.
                        // With neither, both panels keep their markup visibility.
                        if (!string.IsNullOrEmpty(SrcLink))
                        {
                            iframe_youtubelink.Attributes.Add("src", SrcLink);
                            div_wistia_player.Visible = false;
                            div_youtubevideo.Visible = true;
                        }
                        else if (!string.IsNullOrEmpty(videoId))
                        {
                            hdn_videoid.Value = videoId;
                            div_youtubevideo.Visible = false;
                            div_wistia_player.Visible = true;
                            
                            
                        }
                        this.Page.Title = CourseTitle + " - Welbefen";
                    }

                    if (videoLesson.Tables[1].Rows.Count > 0)
                    {
                        // Overall progress sums over all lessons before dividing. Durations 100
                        // and 200 with 50 and 100 completed give 150*100/300 = 50%, capped at 100.
                        decimal duration = videoLesson.Tables[1].AsEnumerable().Sum(s => s.Field<decimal>("durationdecimal"));
                        decimal bal_percentage = videoLesson.Tables[1].AsEnumerable().Sum(s => s.Field<decimal>("DurationCompleted"));
                        int result = duration > 0 ? Convert.ToInt32(Math.Round(bal_percentage * 100 / duration, 2)) : 0;
                        if (result > 100)
                            result = 100;

                        spn_percentage.InnerHtml = result + "%";
                        rptVideoLessonList.DataSource = videoLesson.Tables[1].DefaultView;
                        rptVideoLessonList.DataBind();
                    }
                    //For Star Rating
                    int.TryParse(videoLesson.Tables[0].Rows.Count > 0 ? videoLesson.Tables[0].Rows[0]["User_Id"].ToString() : string.Empty, out courseCreatedUser_Id);
                    // An empty first table leaves the creator id at 0, and signed-in users have
                    // positive ids, so the status is then "new".
                    if (courseCreatedUser_Id == LoggedAccount.User_Id)
                    {
                        // The course creator viewing their own course gets "saved"; any other user
                        // gets "new".
                        star_rating.Attributes.Add("status", "saved");
                    }
                    else
                    {
                        star_rating.Attributes.Add("status", "new");
                    }

                }
                else
                {
                    star_rating.Attributes.Add("status", "new");
                }
                // These attributes are set whenever lessonid is positive, with course and creator
                // ids of 0 if the lesson was not found.
                star_rating.Attributes.Add("title", "0");
                star_rating.Attributes.Add("course_id", courseId.ToString());
                star_rating.Attributes.Add("user_id", LoggedAccount.User_Id.ToString());
                star_rating.Attributes.Add("teacher_userid", courseCreatedUser_Id.ToString());


            }
        }
        #endregion

        #region

        public void BindAttachmentFile()
        {
            int course_ID = 0;
            string fileName = string.Empty;
            // An empty hidden field, left when no lesson was loaded, parses to 0, so courses are
            // fetched for id 0.
            int.TryParse(hdn_courseId.Value, out course_ID);
            CourseBLObj = new BLWelbefen.classes.BLCourse();
            DataSet ds = CourseBLObj.GetMyCourses(course_ID);            
            // The third table of GetMyCourses holds the attachments. Before binding, each row
            // gains an ImageUrl column holding the icon for its file name.
            if (ds.Tables[2].Rows.Count > 0)
            {
                resourceUrl.Style.Add("display", "block");
                ds.Tables[2].Columns.Add(new DataColumn("ImageUrl"));
                for (int i = 0; i <= ds.Tables[2].Rows.Count - 1; i++)
                {
                    fileName = ds.Tables[2].Rows[i]["Filename"].ToString();
                    ds.Tables[2].Rows[i]["ImageUrl"] = GetFileIconSmall(fileName);
                }                
                rptattachments.DataSource = ds.Tables[2].DefaultView;
                rptattachments.DataBind();
            }
            else
            {
                // With no attachments, an inline style hides the resources block.
                resourceUrl.Style.Add("display","none");
            }
        }
        /// <summary>
        /// Lowercases the title, keeps runs of word characters and joins them with hyphens,
        /// stopping at the first word that would pass maxLength. "Pan Casero, Fácil!" gives
        /// "pan-casero-fácil", and a single first word longer than maxLength is cut to maxLength.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = System.Text.RegularExpressions.Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder sb = new StringBuilder("");
            bool tooLong = false;
            while (m.Success && !tooLong)
            {
                // The hyphens already appended count in sb.Length. With maxLength 10, "ab cdef gh
                // ij" builds "ab-cdef-gh-" and stops at "ij" since 11+2 exceeds 10, returning
                // "ab-cdef-gh".
                if (sb.Length + m.Value.Length > maxLength)
                {
                    tooLong = true;
                    if (sb.Length == 0)
                        sb.Append(m.Value.Substring(0, maxLength));
                }
                else
                {
                    sb.Append(m.Value + "-");
                }
                m = m.NextMatch();
            }
            // Drops the hyphen left after the last appended word.
            if (sb[sb.Length - 1] == '-')
                sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// IsPageRequestValid() - Method will check whether its a valid request or Not
        /// </summary>
        /// <returns></returns>
        private bool IsPageRequestValid()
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
        #endregion

        #region FormProperties
        /// <summary>
        /// LoggedAccount - Gets or sets current logged in user account details
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount
        {
            get
            {
                // Returns a fresh account when the session has none, so User_Id can be read
                // without a null check.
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
        private string RootPath
        {
            get
            {
                return BLWelbefen.classes.CommonConfig.RootPath;
            }
        }
        #endregion

        #region Url Path
        public string urlpath()
        {
            string url = HttpContext.Current.Request.Url.AbsoluteUri;
            string[] urlsplit = url.Split('/');
            string node = urlsplit[0].ToString() + "//" + urlsplit[1].ToString() + urlsplit[2].ToString();
            return node;
        }
        #endregion

        /// <summary>
        /// Matches the extension exactly, so it must include the dot and be lowercase. Old and new
        /// Word formats share one type, as do the PowerPoint formats, and unknown extensions get
        /// application/octet-stream.
        /// </summary>
        private string GetContentType(string file_extention)
        {
            switch (file_extention)
            {
                case ".txt":
                    return "text/plain";
                case ".doc":
                    return "application/ms-word";
                case ".docx":
                    return "application/ms-word";
                case ".pdf":
                    return "application/pdf";
                case ".ppt":
                    return "application/mspowerpoint";
                case ".pptx":
                    return "application/mspowerpoint";
                case ".xls":
                    return "application/vnd.ms-excel";
                case ".xlsx":
                    return "application/vnd.ms-excel";
                default:
                    return "application/octet-stream";
            }
        }

        public string GetFileIconSmall(string fileName)
        {
            // The extension is lowercased, so "Notes.PDF" gets the pdf icon. .xlsx reuses the xls
            // icon, and a name with no extension or an unknown one gets the download image.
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
    }
}
