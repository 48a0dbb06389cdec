/*
 * Admin page that plays one video lesson chosen by the lessonid query value, lists the lessons
 * beside it and shows the course's downloadable attachments. Page_Load first checks the session
 * for an admin. On the first GET it then runs loadvideolessons, which fills hdn_courseId, and only
 * afterwards BindAttachmentFile, which reads that hidden field; reversing the order would load
 * attachments for course 0. Each lesson row is formatted in rptVideoLessonList_ItemDataBound,
 * which also highlights the row that matches lessonid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.IO;
using ZennoRio;
using ZennoRio.classes;
using BLWelbefen;
using BLWelbefen.classes;
using System.Data;
using System.Web.Services;

namespace TaldaNex.admin
{
    public partial class lessons : System.Web.UI.Page
    {
        #region "BL OBJECTS"
        /// <summary>
        /// Created in loadvideolessons only when a lessonid is given; it is null until then.
        /// </summary>
        BLVideoLessons VideoLessonsBLObj = null;
       
        /// <summary>
        /// Created each time BindAttachmentFile runs.
        /// </summary>
        BLCourse CourseBLObj = null;
        #endregion

        #region "protected methods"
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    loadvideolessons();
                    BindAttachmentFile();
                }
            }
        }
        /// <summary>
        /// Formats each data row of the lesson list. Titles longer than 30 characters are cut to 25
        /// plus '..', so a 40-character title shows as 27 characters. The duration comes from
        /// VideoDuration only when hashed_Id is non-empty; otherwise '00:00' is shown.
        /// </summary>
        protected void rptVideoLessonList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView rowview = e.Item.DataItem as DataRowView;
                Label lbl_videotitle = e.Item.FindControl("lbl_videotitle") as Label;
                Label lbl_videoduration = e.Item.FindControl("lbl_videoduration") as Label;
                HtmlGenericControl div_video_data = e.Item.FindControl("div_video_data") as HtmlGenericControl;
                
                string strvideoduration = string.Empty;

                string username = rowview.Row["Email"].ToString();
                string coursetitle = rowview.Row["course_title"].ToString();
                string strcourseId = rowview.Row["hashed_Id"].ToString();
                string strvideoLink = rowview.Row["VideoLink"].ToString();  

                if (!string.IsNullOrEmpty(strcourseId))
                {
                    strvideoduration = rowview.Row["VideoDuration"].ToString();
                }
                else
                    strvideoduration = "00:00";

                string strtitle = string.Empty;
                if (rowview.Row["Title"].ToString().Length > 30)
                    strtitle = rowview.Row["Title"].ToString().Substring(0, 25) + "..";
                else
                    strtitle = rowview.Row["Title"].ToString();
                if (lbl_videotitle != null)
                    lbl_videotitle.Text = strtitle;
                if (lbl_videoduration != null)
                    lbl_videoduration.Text = strvideoduration;

                // The row whose Video_Id equals the lessonid query value is coloured orange, and
                // other rows lose their style attribute. A missing lessonid leaves 0, and a
                // non-numeric one makes Convert.ToInt32 throw.
                int lessonId = 0;
                    if(!string.IsNullOrEmpty(Request.QueryString["lessonid"]))
                    lessonId = Convert.ToInt32(Request.QueryString["lessonid"]);
                int vedioid = Convert.ToInt32(rowview.Row["Video_Id"]);
                if (lessonId == vedioid)
                {
                    if (div_video_data != null)
                        div_video_data.Attributes.Add("style", "color: #F0682D");
                }
                else
                    div_video_data.Attributes.Remove("style");
            }
        }
        #endregion

        #region "private methods"
        /// <summary>
        /// Loads the lesson named by lessonid; with no lessonid or a zero one, nothing is bound and
        /// hdn_courseId stays empty. The dataset is used only when it has exactly two tables: table
        /// 0 holds the current lesson and its course, and table 1 holds the list for the repeater.
        /// </summary>
        private void loadvideolessons()
        {
            int coursealias = 0;
            int lessonId = 0;
            if (!string.IsNullOrEmpty(Request.QueryString["lessonid"]))
                lessonId = Convert.ToInt32(Request.QueryString["lessonid"]);
            if (lessonId > 0)
            {
                VideoLessonsBLObj = new BLVideoLessons();
                DataSet ds = VideoLessonsBLObj.ApprovedVideoLessons(lessonId);
                if (ds.Tables.Count == 2)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string strtitle = Convert.ToString(ds.Tables[0].Rows[0]["Title"]);
                        string strcoursetitle = Convert.ToString(ds.Tables[0].Rows[0]["course_title"]);
                        // The course title is HTML-encoded before it goes into InnerHtml.
                        div_video_title.InnerHtml = HttpUtility.HtmlEncode(strcoursetitle);
                        string strvideourl = Convert.ToString(ds.Tables[0].Rows[0]["Video_Id"]);
                        string strvideolink = Convert.ToString(ds.Tables[0].Rows[0]["VideoLink"]);
                        string strvideousername = Convert.ToString(ds.Tables[0].Rows[0]["Email"]);

                        coursealias = Convert.ToInt32(ds.Tables[0].Rows[0]["Course_Id"]);
                        // Kept in a hidden field so that BindAttachmentFile, which runs next in
                        // Page_Load, can read the course id.
                        hdn_courseId.Value = coursealias.ToString();
                        // A non-empty VideoLink takes priority and becomes the iframe source.
                        // Otherwise the Video_Id goes into hdn_videoid and the other player
                        // container is shown. If both are empty, neither container's visibility is
                        // changed.
                        if (!string.IsNullOrEmpty(strvideolink))
                        {
                            iframe_youtubelink.Attributes.Add("src", strvideolink);
                            div_wistia_player.Visible = false;
                            div_youtubevideo.Visible = true;
                        }
                        else if (!string.IsNullOrEmpty(strvideourl))
                        {
                            hdn_videoid.Value = strvideourl;
                            div_youtubevideo.Visible = false;
                            div_wistia_player.Visible = true;
                        }

                        this.Page.Title = strcoursetitle + " - " + "Admin";
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        rptVideoLessonList.DataSource = ds.Tables[1].DefaultView;
                        rptVideoLessonList.DataBind();
                    }
                }
            }
        }
        
        /// <summary>
        /// Finds a media file's length by running ffmpeg.exe from the site's /exe folder with only
        /// an input argument and reading what it prints on standard error. Standard error is read
        /// to the end before WaitForExit, so the process cannot block on a full pipe. Example:
        /// 'Duration: 00:03:25.47' splits into 00, 03, 25 and 47 and gives '3:25', while
        /// '00:00:07.10' takes the zero-minute branch and gives '00:7'.
        /// </summary>
        private string video_duration(string filepath)
        {
            string path = Server.MapPath("/exe/ffmpeg.exe");
            Process pProcess = null;
            StreamReader strmStdErr = null;
            string strOutput = "";
            string strduration = string.Empty;
            string strExtraParameters = string.Format("-i \"{0}\"", filepath);

            ProcessStartInfo startInfo = null;
            startInfo = new ProcessStartInfo(path, strExtraParameters);
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardError = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = false;

            pProcess = System.Diagnostics.Process.Start(startInfo);
            strmStdErr = pProcess.StandardError;
            strOutput = strmStdErr.ReadToEnd();
            pProcess.WaitForExit();
            pProcess.Close();
            pProcess.Dispose();
            strmStdErr.Close();
            strmStdErr.Dispose();

            // The capture takes the run of digits, colons and dots after 'Duration:' and one
            // separating character. Splitting on ':' and '.' must give four parts, and only
            // minutes and seconds reach the result; with no match or any other part count, an
            // empty string is returned.
            Regex re = new Regex("[D|d]uration:.((\\d|:|\\.)*)");
            Match m = re.Match(strOutput);

            if (m.Success)
            {
                string duration = m.Groups[1].Value;
                string[] arrVal = duration.Split(':', '.');
                TimeSpan ts;
                if (arrVal.Length == 4)
                {
                    ts = new TimeSpan(0, Convert.ToInt16(arrVal[0]), (int)Convert.ToInt16(arrVal[1]), (int)Convert.ToInt16(arrVal[2]), (int)Convert.ToInt16(arrVal[3]));
                    if (ts.Minutes == 0)
                        strduration = ts.Minutes + "0" + ":" + ts.Seconds;
                    else
                        strduration = ts.Minutes + ":" + ts.Seconds;
                }
            }
            return strduration;
        }
        /*Attachment file binding*/
        public void BindAttachmentFile()
        {
            // Shows the course's attachments. The course id comes from hdn_courseId (0 if empty),
            // and table 2 of GetMyCourses holds the files. An ImageUrl column is added and filled
            // from each Filename through GetFileIconSmall before binding; with no files, the
            // resourceUrl container is hidden.
            int courseId = 0;
            string fileName = string.Empty;
            int.TryParse(hdn_courseId.Value, out courseId);
            CourseBLObj = new BLCourse();
            DataSet ds = CourseBLObj.GetMyCourses(courseId);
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
                resourceUrl.Style.Add("display", "none");
            }
        }
        /// <summary>
        /// Maps a file name to an icon by its lower-cased extension, so 'Notes.PDF' gives
        /// /img/pdf.gif. The .xls and .xlsx extensions share one icon, and any other or missing
        /// extension falls back to /img/download.jpg.
        /// </summary>
        public string GetFileIconSmall(string fileName)
        {
            switch (System.IO.Path.GetExtension(fileName).ToLower())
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
        /// An admin id above 0 in the session passes; otherwise the redirect with endResponse true
        /// ends the request.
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

        #region "private properties"

        /// <summary>
        /// Returns the session's admin account, or a new empty one when none is stored, so
        /// AdminUser_Id can be read without a null check.
        /// </summary>
        private LoggedAdminUserAccount LoggedAdminAccount
        {
            get
            {
                if (Session["LoggedAdminUserAccount"] != null)
                {
                    LoggedAdminUserAccount loggedUserAccount = (LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                    return loggedUserAccount;
                }
                else
                    return new LoggedAdminUserAccount();
            }
            set
            {
                Session["LoggedAdminUserAccount"] = value;
            }
        }

        string RootPath
        {
            get
            {
                return CommonConfig.RootPath;
            }
        }

        #endregion
    }


}
