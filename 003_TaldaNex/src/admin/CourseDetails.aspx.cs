/*
 * Shows one approved course to a signed-in admin. The courseid query value drives a single
 * business-layer call, and its three tables fill the course header, the category and the video
 * list. load_data creates the shared CourseBLObj and then calls LoadCourseDetails,
 * LoadCategoriesData and LoadVideosData in that order. LoadCourseDetails reuses that object for
 * its enrolment check, so it depends on load_data running first. Binding the video repeater raises
 * rptVideosList_ItemDataBound once per row. Hidden fields carry the course id, owner id, URL slug,
 * default video and viewing permission into the rendered page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLWelbefen.classes;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Hosting;


namespace TaldaNex.admin
{
    public partial class coursedetails : System.Web.UI.Page
    {
        /// <summary>
        /// IsPageValidRequest sends non-admins away before anything loads. Data is fetched only on
        /// the first GET, and postbacks keep what view state restored.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    load_data();
                }
            }
        }

        protected void rptVideosList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have no data row, so only data items are filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView drv = e.Item.DataItem as DataRowView;
                Label lblVideoTitle = e.Item.FindControl("lbl_videotitle") as Label;
                Label lblVideoDuration = e.Item.FindControl("lbl_videoduration") as Label;

                string duration = string.Empty;
                string email = drv.Row["Email"].ToString();
                string course_title = drv.Row["course_title"].ToString();
                string htmldStr_Id = drv.Row["hashed_Id"].ToString();
                string youtubelink = drv.Row["VideoLink"].ToString();

                // A row with an empty hashed_Id shows 00:00, whatever VideoDuration holds.
                if (!string.IsNullOrEmpty(htmldStr_Id))
                    duration = drv.Row["VideoDuration"].ToString();
                else
                    duration = "00:00";

                string title = string.Empty;
                // Titles of 28 characters or more become their first 25 characters plus "...". A
                // 40-character title shows as 28 characters, while a 27-character title stays
                // whole.
                if (drv.Row["Title"].ToString().Length >= 28)
                    title = drv.Row["Title"].ToString().Substring(0, 25) + "...";
                else
                    title = drv.Row["Title"].ToString();

                if (lblVideoTitle != null)
                    lblVideoTitle.Text = HttpUtility.HtmlEncode(title);

                if (lblVideoDuration != null)
                    lblVideoDuration.Text = duration;
            }
        }

        private void load_data()
        {
            int course_Id = 0;

            // A missing or empty courseid leaves the id at 0, and nothing is loaded. A non-numeric
            // value makes Convert.ToInt32 throw a FormatException.
            if (!string.IsNullOrEmpty(Request.QueryString["courseid"]))
                course_Id = Convert.ToInt32(Request.QueryString["courseid"]);
            if (course_Id > 0)
            {
                CourseBLObj = new BLCourse();
                DataSet ds_coursedetails = CourseBLObj.ApprovedCourseDetails(course_Id);
                // The result is used only when it has exactly three tables: details, categories
                // and videos. Any other count leaves every control at its markup default.
                if (ds_coursedetails.Tables.Count == 3)
                {
                    hdncourse_Id.Value = course_Id.ToString();
                    if (ds_coursedetails.Tables[0].Rows.Count > 0)
                        LoadCourseDetails(ds_coursedetails, course_Id);
                    if (ds_coursedetails.Tables[1].Rows.Count > 0)
                        LoadCategoriesData(ds_coursedetails);
                    // With no video rows, the count reads 0 and the repeater stays unbound.
                    if (ds_coursedetails.Tables[2].Rows.Count > 0)
                        LoadVideosData(ds_coursedetails);
                    else
                        spn_videoscount.InnerHtml = "0";
                }
            }
        }

        /// <summary>
        /// Reads its text fields from row 0 of table 0, and sets hdn_permission. A second row, when
        /// present, only adds promo media.
        /// </summary>
        private void LoadCourseDetails(DataSet ds_coursedetails, int course_Id)
        {
            string course_title = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Title"]);
            string teacherFirstName = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["FirstName"]);
            string teacherLastName = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["LastName"]);
            int courseUserId = Convert.ToInt32(ds_coursedetails.Tables[0].Rows[0]["User_Id"]);
            string teacher_email = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Email"]);
            div_course_title.InnerHtml = HttpUtility.HtmlEncode(course_title);
            // Builds a slug of up to 300 characters. For example, "Curso de Cocina 101" becomes
            // "curso-de-cocina-101".
            hdn_coursetitle_url.Value = RebuildUrl(course_title, 300);
            string price = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["TicketPrice"]);

            // Permission is "yes" for the course owner. Other admins get "yes" when the price text
            // is exactly "0.00", or when they have at least one row in LearningsData table 0;
            // otherwise they get "no". The price check compares strings, so "0" or "0.0" is not
            // treated as free.
            if (LoggedAdminAccount.AdminUser_Id == 0)
            {
                hdn_permission.Value = "no";
            }
            else if (courseUserId == LoggedAdminAccount.AdminUser_Id)
            {
                hdn_permission.Value = "yes";
            }
            else if (!(courseUserId == LoggedAdminAccount.AdminUser_Id))
            {
                // This query runs before the price check, so it runs for free courses too.
                DataSet ds_checkregister = CourseBLObj.LearningsData(course_Id, LoggedAdminAccount.AdminUser_Id);

                if (price == "0.00")
                {
                    hdn_permission.Value = "yes";
                }
                else
                {
                    if (ds_checkregister.Tables[0].Rows.Count > 0)
                    {
                        hdn_permission.Value = "yes";
                    }
                    else
                    {
                        hdn_permission.Value = "no";
                    }
                }
            }

            div_course_description.InnerHtml = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["CourseDescription"]);
            spn_createdby.InnerHtml = HttpUtility.HtmlEncode(teacherFirstName + "  " + teacherLastName);
            spn_headtitle.InnerHtml = HttpUtility.HtmlEncode(Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Headline"]));
            string promovideolink = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["PromoVideoLink"]);
            string filetype = string.Empty;
            int row = 0;
            string wistiariId = string.Empty;
            string imagepath = string.Empty;
            string imagename = string.Empty;
            // With two rows, row 0 may be the promo image, and then row 1 is checked for a video.
            // If row 0 is not an image, row 0 itself is checked for a video. For example, rows
            // (image, video) give both an image path and a video id.
            if (ds_coursedetails.Tables[0].Rows.Count == 2)
            {
                filetype = Convert.ToString(ds_coursedetails.Tables[0].Rows[row]["FileType"]);
                if (filetype == "image")
                {
                    imagename = Convert.ToString(ds_coursedetails.Tables[0].Rows[row]["Random_Id"]);
                    imagepath = RootPath + "/" + teacher_email + "/courses/promoimages/" + imagename;
                    row = 1;
                    filetype = Convert.ToString(ds_coursedetails.Tables[0].Rows[row]["FileType"]);
                }
                if (filetype == "video")
                {
                    wistiariId = Convert.ToString(ds_coursedetails.Tables[0].Rows[row]["PromoVideoRandom_Id"]);
                }
            }
            else if (ds_coursedetails.Tables[0].Rows.Count == 1)
            {
                // With one row, an image gives the image path, and any other FileType is read as a
                // video id.
                filetype = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["FileType"]);
                if (filetype == "image")
                {
                    imagename = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Random_Id"]);
                    imagepath = RootPath + "/" + teacher_email + "/courses/promoimages/" + imagename;
                }
                else
                {
                    wistiariId = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["PromoVideoRandom_Id"]);
                }
            }

            // Display priority is: a PromoVideoLink in the iframe, then a video id written into
            // divhidden_videohashId, then the promo image. When none of these is set, the three
            // containers keep their markup visibility.
            if (!string.IsNullOrEmpty(promovideolink))
            {
                iframe_youtubelink.Attributes.Add("src", promovideolink);
                div_wistia_player.Visible = false;
                div_youtubevideo.Visible = true;
                div_default.Visible = false;
            }
            else if (!string.IsNullOrEmpty(wistiariId))
            {
                divhidden_videohashId.InnerHtml = wistiariId;
                div_youtubevideo.Visible = false;
                div_wistia_player.Visible = true;
                div_default.Visible = false;
            }
            else if (!string.IsNullOrEmpty(imagepath))
            {
                // The mapped file must exist on disk; otherwise the stock course image is used.
                if (System.IO.File.Exists(Server.MapPath(imagepath)))
                    img_default.Attributes.Add("src", imagepath);
                else
                    img_default.Attributes.Add("src", "/img/courseimage.jpg");

                div_default.Visible = true;
                div_youtubevideo.Visible = false;
                div_wistia_player.Visible = false;
            }

            string profileimg_path = string.Empty;
            // The teacher photo uses the same RootPath/email layout as the promo image, under
            // profileimages, with a stock image when ProfilePhoto is empty.
            if (!string.IsNullOrEmpty(ds_coursedetails.Tables[0].Rows[0]["ProfilePhoto"].ToString()))
            {
                string teacher_profileimg_path = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["ProfilePhoto"]);
                profileimg_path = RootPath + "/" + teacher_email + "/profileimages/" + teacher_profileimg_path;
                img_profile.Src = profileimg_path;
            }
            else
                img_profile.Src = "../img/profileimage.jpg";


            hdncourse_userId.Value = courseUserId.ToString();
            this.Page.Title = course_title + " - Admin";
        }

        /// <summary>
        /// Only the first category row is shown, and its name also picks the icon class.
        /// </summary>
        private void LoadCategoriesData(DataSet ds_coursedetails)
        {
            string categoryname = Convert.ToString(ds_coursedetails.Tables[1].Rows[0]["CategoryName"]);
            spn_categoryname.InnerHtml = HttpUtility.HtmlEncode(categoryname);
            string categorylogo_name = GetCategoryLogo(categoryname);
            div_categorylogo.Attributes.Add("class", categorylogo_name);
        }

        /// <summary>
        /// From ten videos up, the count box gets the extra Rtwoparrafo class: 9 gives "Rinfocurso"
        /// and 10 gives "Rinfocurso Rtwoparrafo". The student count and the default video both come
        /// from the first video row.
        /// </summary>
        private void LoadVideosData(DataSet ds_coursedetails)
        {
            int video_count = ds_coursedetails.Tables[2].Rows.Count;
            spn_videoscount.InnerHtml = Convert.ToString(video_count);
            if (video_count <= 9)
                div_videocount.Attributes.Add("class", "Rinfocurso");
            else
                div_videocount.Attributes.Add("class", "Rinfocurso Rtwoparrafo");

            spn_studentcount.InnerHtml = ds_coursedetails.Tables[2].Rows[0]["StudentEnrolled"].ToString();

            hdn_defaultvideoId.Value = ds_coursedetails.Tables[2].Rows[0]["Video_Id"].ToString();
            rptVideosList.DataSource = ds_coursedetails.Tables[2].DefaultView;
            // DataBind raises rptVideosList_ItemDataBound once for each video row.
            rptVideosList.DataBind();
        }

        private string video_duration(string filepath)
        {
            string ffmpegpath = Server.MapPath("/exe/ffmpeg.exe");
            System.Diagnostics.Process cmd = null;
            System.IO.StreamReader standardoutput = null;
            string output = "";
            string videoduration = string.Empty;
            string arguments = string.Format("-i \"{0}\"", (filepath ?? string.Empty).Replace("\"", string.Empty));

            System.Diagnostics.ProcessStartInfo startinfo = null;
            System.Text.RegularExpressions.Regex reDuration = null;
            System.Text.RegularExpressions.Match mDuration = null;

            startinfo = new System.Diagnostics.ProcessStartInfo(ffmpegpath, arguments);
            startinfo.CreateNoWindow = true;
            startinfo.RedirectStandardError = true;
            startinfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            startinfo.UseShellExecute = false;

            cmd = System.Diagnostics.Process.Start(startinfo);
            standardoutput = cmd.StandardError;
            output = standardoutput.ReadToEnd();
            cmd.WaitForExit();
            cmd.Close();
            cmd.Dispose();
            standardoutput.Close();
            standardoutput.Dispose();

            reDuration = new System.Text.RegularExpressions.Regex("[D|d]uration:.((\\d|:|\\.)*)");
            mDuration = reDuration.Match(output);
            if (mDuration.Success)
            {
                System.TimeSpan dur;
                string str_duration = mDuration.Groups[1].Value;
                string[] durparse = str_duration.Split(new char[] { ':', '.' });
                if (durparse.Length == 4)
                {
                    dur = new System.TimeSpan(0, (int)Convert.ToInt16(durparse[0]), (int)Convert.ToInt16(durparse[1]), (int)Convert.ToInt16(durparse[2]), (int)Convert.ToInt16(durparse[3]));
                    if (dur.Minutes == 0)
                        videoduration = dur.Minutes + "0:" + dur.Seconds;
                    else
                        videoduration = dur.Minutes + ":" + dur.Seconds;
                }
            }
            return videoduration;
        }

        /// <summary>
        /// Lower-cases the title, takes each run of word characters and joins the runs with
        /// hyphens. It stops before the first word that would push the length, hyphens included,
        /// past maxLength. A first word longer than maxLength is cut to maxLength. With maxLength
        /// 8, "Hola Mundo" gives "hola-" (5 characters); 5 + 5 &gt; 8 stops the loop, and dropping
        /// the trailing hyphen leaves "hola".
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder str = new StringBuilder("");

            bool isOver = false;
            while (m.Success && !isOver)
            {
                if ((str.Length + m.Value.Length) <= maxLength)
                {
                    str.Append(m.Value + "-");
                }
                else
                {
                    isOver = true;
                    if (str.Length == 0) str.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            if (str.Length > 0 && str[str.Length - 1] == '-') str.Remove(str.Length - 1, 1);

            return str.ToString();
        }

        /// <summary>
        /// Maps a category name to an icon CSS class. The match is exact and accent-sensitive, and
        /// "Negocios" and any unknown name both get "Rmaleta".
        /// </summary>
        public string GetCategoryLogo(string categoryname)
        {
            string val = categoryname;
            switch (val)
            {
                case "Música":
                    return "Raudifono";
                case "Fotografía":
                    return "Rcamara";
                case "Cocina":
                    return "Rolla";
                case "Negocios":
                    return "Rmaleta";
                default:
                    return "Rmaleta";
            }
        }

        /// <summary>
        /// Redirect with endResponse true ends the request, so Page_Load never loads data for
        /// anyone without an admin id above 0.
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
        /// Never returns null. Without a session entry, a new account object is returned and not
        /// stored; only the setter writes the entry.
        /// </summary>
        private ZennoRio.classes.LoggedAdminUserAccount LoggedAdminAccount
        {
            get
            {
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

        /// <summary>
        /// This prefix is combined with the teacher's email to build the promo image and profile
        /// photo paths.
        /// </summary>
        private string RootPath
        {
            get
            {
                return CommonConfig.RootPath;
            }
        }

        /// <summary>
        /// Created in load_data and reused by LoadCourseDetails. It stays null when the course id
        /// is not positive.
        /// </summary>
        private BLCourse CourseBLObj = null;
    }
}
