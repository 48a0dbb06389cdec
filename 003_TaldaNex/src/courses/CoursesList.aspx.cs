/*
 * Renders the lesson page for a signed-in user: the lesson picked by the lessonid query value, its
 * player, course details, and a numbered list of the course's lessons with the user's watched
 * percentage for each. Page_Load first checks that the session holds a user with a positive id,
 * and redirects to /login if it does not. On the first request it calls loadvideolessons and then
 * BindAttachmentFile. loadvideolessons fills the hidden fields, header and star-rating attributes
 * from one data set and binds the repeater, whose ItemDataBound handler formats each row and fills
 * the current-lesson panel. BindAttachmentFile reads hdn_courseId, which loadvideolessons sets, so
 * the two calls must stay in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZennoRio;
using BLWelbefen;
using ZennoRio.classes;
using BLWelbefen.classes;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

namespace TaldaNex.courses
{
    public partial class CoursesList : System.Web.UI.Page
    {
        /// <summary>
        /// Each of these is replaced with a new instance inside the method that uses it, so no
        /// state carries over between calls.
        /// </summary>
        BLVideoLessons VideoLessonsBLObj = null;
        BLCourse CourseBLObj = null;
        /// <summary>
        /// Reads the account from session on every access. When the session key is missing it
        /// returns a new, unsaved LoggedUserAccount, so changes to that object are not kept unless
        /// it is assigned back.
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

        /// <summary>
        /// Wraps CommonConfig.RootPath. loadvideolessons declares a local of the same name with the
        /// same value.
        /// </summary>
        private string RootPath
        {
            get
            {
                return CommonConfig.RootPath;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // When the user is not logged in, IsPageRequestValid redirects and ends the response,
            // so nothing below runs.
            if (IsPageRequestValid())
            {
                // Data binding happens only on the first request. Postbacks do not reload lessons
                // or rebind the repeater.
                if (!IsPostBack)
                {
                    loadvideolessons();
                    // Must follow loadvideolessons, which writes the course id that this method
                    // reads from hdn_courseId.
                    BindAttachmentFile();     
                    
                }
            }
        }


        /// <summary>
        /// Runs once per repeater row bound in loadvideolessons. Header, footer and separator items
        /// fall through untouched.
        /// </summary>
        protected void rptVideoLessonList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView drv = e.Item.DataItem as DataRowView;
                Label lbl_videotitle = e.Item.FindControl("lbl_videotitle") as Label;
                Label lbl_videoduration = e.Item.FindControl("lbl_videoduration") as Label;
                HtmlGenericControl div_video_data = e.Item.FindControl("div_video_data") as HtmlGenericControl;
                HtmlGenericControl div_traingle = e.Item.FindControl("div_traingle") as HtmlGenericControl;
                HtmlGenericControl divpercentage = e.Item.FindControl("divpercentage") as HtmlGenericControl;
                HtmlGenericControl div_completedstatus = e.Item.FindControl("div_completedstatus") as HtmlGenericControl;
                HiddenField hfHashed_Id = e.Item.FindControl("hfHashed_Id") as HiddenField;                
                string videoduration = string.Empty;   
                string Email=drv.Row["Email"].ToString();
                string course_title = drv.Row["course_title"].ToString();
                string hashed_Id = drv.Row["hashed_Id"].ToString();
                string VideoLink = drv.Row["VideoLink"].ToString();
                // A row with no hashed id shows "00:00" instead of its stored duration.
                if (!(string.IsNullOrEmpty(hashed_Id)))
                    videoduration = drv.Row["VideoDuration"].ToString();
                else
                    videoduration = "00:00";
                string videotitle = string.Empty;
                // Titles longer than 100 characters are cut to 97 characters plus "...". For
                // example, a 120-character title becomes exactly 100 characters.
                if (drv.Row["Title"].ToString().Length > 100)
                    videotitle = drv.Row["Title"].ToString().Substring(0, 97) + "...";
                else
                    videotitle = drv.Row["Title"].ToString();

                // Rows are numbered from 1 using the item index, and the title is HTML-encoded
                // before display.
                if (lbl_videotitle != null)
                    lbl_videotitle.Text = (e.Item.ItemIndex + 1) + ". " + HttpUtility.HtmlEncode(videotitle);
                if (lbl_videoduration != null)
                    lbl_videoduration.Text = videoduration;
                int lessonid = 0;

                // The query value is re-read for every row. Convert.ToInt32 throws on a
                // non-numeric value.
                if (!string.IsNullOrEmpty(Request.QueryString["lessonid"]))
                    lessonid = Convert.ToInt32(Request.QueryString["lessonid"]);
                
                int video_Id = Convert.ToInt32(drv.Row["Video_Id"]);
                
                // Every row first gets the plain play icon. The selected row replaces it further
                // down.
                div_traingle.Attributes.Add("style", "diplay:block");
                div_traingle.InnerHtml = "<div class=\"sp_square\"><i class=\"fa fa-play\"></i></div></i>";
                
                string percentageVal = string.Empty;
                // Both progress controls must exist; otherwise the row reports 0%.
                if (divpercentage != null && div_completedstatus != null)
                {
                    decimal durationcompleted = Convert.ToDecimal(drv.Row["DurationCompleted"]);
                    if(durationcompleted > 0)
                    {
                        decimal durationdecimal = Convert.ToDecimal(drv.Row["durationdecimal"]);

                        int percentage = 0;
                        // Worked example: 45 completed out of 60 gives 45 * 100 / 60 = 75, shown
                        // as "75%". A zero total gives 0 rather than a division error.
                        percentage = durationdecimal > 0 ? Convert.ToInt32(Math.Round(durationcompleted * 100 / durationdecimal, 2)) : 0;
                        // Completed time can exceed the total, so the value is capped at 100.
                        if (percentage > 100)
                            percentage = 100;
                        
                        divpercentage.InnerHtml = (percentage + "%");
                        // Only a fully watched row gets the divpercentage_<id> and completed
                        // classes that the page's script can look up.
                        if (percentage == 100)
                        {
                            divpercentage.Attributes.Add("class", "divpercentage_" + drv.Row["Video_Id"].ToString() + " divpercentage_class selected");
                            divpercentage.Attributes.Add("style", "color: #F0682D; float: right;");
                            div_completedstatus.Attributes.Add("class", "completedstatus_" + drv.Row["hashed_Id"].ToString() + " completed");
                        }
                        percentageVal = percentage + "%";
                    }
                    else
                    {
                        percentageVal = "0%";
                    }
                }
                else
                {
                    percentageVal = "0%";
                }

                
                // The forward button is wired to the second row's lesson (index 1). Its onclick
                // passes that row's id, hashed id and title, and reads the percentage text from
                // the element with class divpercentage_<id> at click time.
                if (e.Item.ItemIndex == 1)
                {
                    button_forwardonestep.Attributes.Add("onclick", "video_lessons(" + video_Id + ",'" + HttpUtility.JavaScriptStringEncode(hfHashed_Id.Value) + "','" + HttpUtility.JavaScriptStringEncode(videotitle) + "',$('.divpercentage_" + video_Id + "').text())");
                }

                // The row matching lessonid is highlighted and copied into the current-lesson
                // panel. Other rows lose any inline style on div_video_data.
                if (lessonid == video_Id)
                {
                    if (div_video_data != null)
                        div_video_data.Attributes.Add("style", "color: #F0682D");
                    if (div_traingle != null)
                    {
                        div_traingle.Attributes.Add("style", "diplay:block");
                        div_traingle.InnerHtml = "<div class=\"sp_square_selected\"><i class=\"fa fa-play\"></i></div></i>";
                    }
                    divCurrentVideoProgressingTitle.InnerHtml = "<i class=\"fa fa-caret-right\"></i>" + HttpUtility.HtmlEncode(videotitle);
                    divCurrentVideoProgressPercentage.InnerHtml = percentageVal;
                    // Giving the panel the same divpercentage_<id> class lets it be found by the
                    // selector built in the forward-button handler.
                    divCurrentVideoProgressPercentage.Attributes.Add("class", "current-video-progress-percentage divpercentage_" + video_Id);
                    divCurrentLessonId.InnerHtml = video_Id.ToString();
                }
                else
                    div_video_data.Attributes.Remove("style");
            }
        }

        /// <summary>
        /// Does nothing unless lessonid is a positive number. It expects VideoLessons to return two
        /// tables: table 0 holds the lesson and course details in its first row, and table 1 holds
        /// the lesson list.
        /// </summary>
        private void loadvideolessons()
        {
            int teacher_userid = 0;
            string RootPath = CommonConfig.RootPath;
            int course_Id = 0;
            int lessonId = 0;
            if (!string.IsNullOrEmpty(Request.QueryString["lessonid"]))
                lessonId = Convert.ToInt32(Request.QueryString["lessonid"]);
            if (lessonId > 0)
            {
                // Stores the logged user id in a hidden field for the page's client-side code.
                hdn_loggeduserId.Value = LoggedAccount.User_Id.ToString();
                VideoLessonsBLObj = new BLVideoLessons();
                DataSet ds = VideoLessonsBLObj.VideoLessons(lessonId, LoggedAccount.User_Id);
                // With any other table count, only the star rating is set, with status "new" and
                // course and teacher ids of 0.
                if (ds.Tables.Count == 2)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        string videotitle = Convert.ToString(ds.Tables[0].Rows[0]["Title"]);
                        var lesson_course_title = Convert.ToString(ds.Tables[0].Rows[0]["course_title"]);
                        div_video_title.InnerHtml = HttpUtility.HtmlEncode(lesson_course_title);
                        // The Video_Id column is also used as the Wistia player id.
                        string wistiavideoId = Convert.ToString(ds.Tables[0].Rows[0]["Video_Id"]);
                        string VideoLink = Convert.ToString(ds.Tables[0].Rows[0]["VideoLink"]);
                        string useremail = Convert.ToString(ds.Tables[0].Rows[0]["Email"]);
                        string imagepath = Convert.ToString(ds.Tables[0].Rows[0]["PromoImageRandom_Id"]);
                        string imagetype = Convert.ToString(ds.Tables[0].Rows[0]["PromoImageType"]);
                        string teachername = Convert.ToString(ds.Tables[0].Rows[0]["teachername"]);
                        string coursedesc = Convert.ToString(ds.Tables[0].Rows[0]["CourseDescription"]);
                        string coursecategory = Convert.ToString(ds.Tables[0].Rows[0]["CategoryName"]);
                        course_Id = Convert.ToInt32(ds.Tables[0].Rows[0]["Course_Id"]);

                        // Stored as "lessonId|courseTitle|category", for example
                        // "12|Intro|Design".
                        Session["coursedtls"] = lessonId + "|" + lesson_course_title + "|" + coursecategory;
                        teacher_userid = Convert.ToInt32(ds.Tables[0].Rows[0]["User_Id"]);
                        a_createdby.InnerHtml = HttpUtility.HtmlEncode(teachername);
                        hdn_courseId.Value = course_Id.ToString();
                        hdn_coursecreateduser_Id.Value = Convert.ToString(ds.Tables[0].Rows[0]["User_Id"]);
                        communidad.HRef = "/community/" + course_Id.ToString();
                        hdn_coursetitle.Value = lesson_course_title;
                        // Builds /cursos/<category>/<title>/<id>. For example, category "Diseño
                        // Web", title "HTML Básico" and id 7 give
                        // "/cursos/diseño-web/html-básico/7".
                        hdn_coursetitleurl.Value = "/cursos/" + RebuildUrl(coursecategory, 300) + "/" + RebuildUrl(lesson_course_title, 300) + "/" + course_Id;
                        hdn_teachername.Value = teachername;
                        hdn_coursedesc.Value = coursedesc;
                        // Path pattern is RootPath/<email>/courses/promoimages/<random id><type>.
                        // If the mapped file is not found on disk, a default image is used
                        // instead.
                        string coursepromoimagepath = RootPath + @"/" + useremail + @"/courses/promoimages/" + imagepath + imagetype;
                        if (System.IO.File.Exists(Server.MapPath(coursepromoimagepath)))
                            hdn_courseimgpath.Value = coursepromoimagepath;
                        else
                            hdn_courseimgpath.Value = "/img/courseimage.jpg";
                        // A non-empty VideoLink selects the YouTube block. Otherwise a Wistia id
                        // selects the Wistia player. If both are empty, neither visibility is
                        // changed.
                        if (!string.IsNullOrEmpty(VideoLink))
                        {
                            div_wistia_player.Visible = false;
                            div_youtubevideo.Visible = true;
                        }
                        else if (!string.IsNullOrEmpty(wistiavideoId))
                        {
                            hdn_videoid.Value = wistiavideoId;
                            div_youtubevideo.Visible = false;
                            div_wistia_player.Visible = true;
                        }

                        this.Page.Title = lesson_course_title +" - Welbefen";
                    }
                    // Totals across all lessons are computed here, but only the bound list is used
                    // for display. Per-row percentages come from ItemDataBound.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        decimal durationdecimal = ds.Tables[1].AsEnumerable().Sum(s => s.Field<decimal>("durationdecimal"));

                        decimal durationcompleted = ds.Tables[1].AsEnumerable().Sum(s => s.Field<decimal>("DurationCompleted"));
                        int percentage = durationdecimal > 0 ? Convert.ToInt32(Math.Round(durationcompleted * 100 / durationdecimal, 2)) : 0;
                        if (percentage > 100)
                            percentage = 100;
                        rptVideoLessonList.DataSource = ds.Tables[1].DefaultView;
                        rptVideoLessonList.DataBind();
                    }
                    int test;
                    // Status becomes "saved" only when the logged user owns the course. With no
                    // detail row, test stays 0, which never matches a logged user because
                    // IsPageRequestValid requires an id above 0.
                    int.TryParse(ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0]["User_Id"].ToString() : string.Empty, out test);
                    if (test == LoggedAccount.User_Id)
                        star_rating.Attributes.Add("status", "saved");
                    else
                        star_rating.Attributes.Add("status", "new");
                }
                else
                {
                    star_rating.Attributes.Add("status", "new");
                }

                // course_id and teacher_userid remain 0 when no detail row was returned.
                star_rating.Attributes.Add("title", "0");
                star_rating.Attributes.Add("course_id", course_Id.ToString());
                star_rating.Attributes.Add("user_id", LoggedAccount.User_Id.ToString());
                star_rating.Attributes.Add("teacher_userid", teacher_userid.ToString());
            }
            
            
        }
        
        /// <summary>
        /// Shows the attachment-download item and removes the notepad's top border when table index
        /// 2 of GetMyCourses has rows. Otherwise it hides the item and restores the border.
        /// </summary>
        public void BindAttachmentFile()
        {
            int courseid = 0;
            string attachmentfile = string.Empty;
            // If the hidden field is empty or not a number, courseid stays 0.
            int.TryParse(hdn_courseId.Value, out courseid);
            
            CourseBLObj = new BLCourse();
            DataSet ds = CourseBLObj.GetMyCourses(courseid);
            if (ds.Tables.Count > 1)
            {
                if (ds.Tables[2].Rows.Count > 0)
                {
                    lidownload_attachment.Style.Add("display", "block");
                    linotepad.Style.Add("border-top", "0px solid #DCDCDC");
                }
                else
                {
                    lidownload_attachment.Style.Add("display", "none");
                    linotepad.Style.Add("border-top", "1px solid #DCDCDC");
                }
            }
            else
            {
                lidownload_attachment.Style.Add("display", "none");
                linotepad.Style.Add("border-top", "1px solid #DCDCDC");
            }
        }
        /// <summary>
        /// Lowercases the title and joins its runs of word characters with hyphens. Because .NET's
        /// \w includes accented letters, "Cómo Programar en C#" becomes "cómo-programar-en-c".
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
            // The loop stops at the first word that does not fit, so later, shorter words are
            // dropped.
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
        /// A user counts as logged in only when the session account's User_Id is greater than 0.
        /// </summary>
        private bool IsPageRequestValid()
        {
            if (LoggedAccount.User_Id > 0)
                return true;                
            else
            {                
                // Passing true ends the response, so the return below runs only if the redirect
                // does not stop the request.
                Response.Redirect("/login", true);                
                return false;
            }

        }

        public string urlpath()
        {
            string absoluteuri = HttpContext.Current.Request.Url.AbsoluteUri;
            string[] splitted = absoluteuri.Split('/');
            string returnstring = splitted[0].ToString() + "//" + splitted[1].ToString() + splitted[2].ToString();            
            return returnstring;
        }

        /// <summary>
        /// The match is case-sensitive on the exact extension string, so ".PDF" falls to the
        /// default "application/octet-stream".
        /// </summary>
        string GetContentType(string file_extention)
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

        /// <summary>
        /// Lowercases the extension first, so "Notes.PDF" maps to /img/pdf.gif. Unknown or missing
        /// extensions get the generic download image.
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
    }
}
