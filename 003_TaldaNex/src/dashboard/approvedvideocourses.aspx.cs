/*
 * Renders the public view of an approved video course identified by the courseid query value.
 * load_data fetches one DataSet whose three tables feed three methods. LoadCourseDetails takes the
 * title, author, description, promo media and access flag; LoadCategoriesData takes the category
 * name and icon class; LoadVideosData takes the video count and list. rptVideosList_ItemDataBound
 * formats each video row as it is bound. CourseBLObj is created in load_data and reused by
 * LoadCourseDetails, so that method must run only after it. Whether the visitor may watch is
 * written as yes or no into the hdn_permission hidden field.
 */
using BLWelbefen.classes;
using ZennoRio.classes;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace TaldaNex.dashboard
{
    public partial class approvedvideocourses : System.Web.UI.Page
    {
        /// <summary>
        /// Set in load_data before LoadCourseDetails uses it for the LearningsData lookup.
        /// </summary>
        BLCourse CourseBLObj = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A request without courseid is redirected to the 404 page before anything is loaded.
            if (IsPageRequestValid())
            {
                if (!IsPostBack)
                {
                    load_data();
                }
            }

        }
        protected void rptVideosList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {

            // Header, footer and separator items carry no data row, so only item rows are
            // formatted.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView row = e.Item.DataItem as DataRowView;
                Label lblTitle = e.Item.FindControl("lbl_videotitle") as Label;
                Label lblduration = e.Item.FindControl("lbl_videoduration") as Label;
                string strduration = string.Empty;


                string createdby = row.Row["Email"].ToString();
                string coursetitle = row.Row["course_title"].ToString();

                string getvideohashId = row.Row["hashed_Id"].ToString();
                string videolink = row.Row["VideoLink"].ToString();
                // Without a hashed_Id the stored duration is ignored and 00:00 is shown.
                if (!string.IsNullOrEmpty(getvideohashId))
                    strduration = row.Row["VideoDuration"].ToString();
                else
                    strduration = "00:00";

                string strtitle = string.Empty;
                // Titles of 28 characters or more are cut to their first 25 plus an ellipsis, so a
                // 40-character title shows as 28 characters and a 27-character title is shown
                // whole.
                if (row.Row["Title"].ToString().Length >= 28)
                    strtitle = row.Row["Title"].ToString().Substring(0, 25) + "...";
                else
                    strtitle = row.Row["Title"].ToString();
                // FindControl returns null when the template lacks the label, so each assignment
                // is guarded.
                if (lblTitle != null)
                    lblTitle.Text = strtitle;
                if (lblduration != null)
                    lblduration.Text = strduration;
            }
        }
        private void load_data()
        {
            int courseId = 0;
            // A non-numeric courseid makes Convert.ToInt32 throw; zero or a negative id leaves the
            // page with its markup defaults.
            if (!string.IsNullOrEmpty(Request.QueryString["courseid"]))
                courseId = Convert.ToInt32(Request.QueryString["courseid"]);
            if (courseId > 0)
            {
                CourseBLObj = new BLCourse();
                DataSet ds_coursedetails = CourseBLObj.ApprovedCourseDetails(courseId);
                // The data is used only when exactly three tables come back: 0 is the course (one
                // or two rows), 1 the category and 2 the videos. Each section is filled only when
                // its table has rows.
                if (ds_coursedetails.Tables.Count == 3)
                {
                    hdncourse_Id.Value = courseId.ToString();
                    if (ds_coursedetails.Tables[0].Rows.Count > 0)
                        LoadCourseDetails(ds_coursedetails, courseId);
                    if (ds_coursedetails.Tables[1].Rows.Count > 0)
                        LoadCategoriesData(ds_coursedetails);
                    // With no videos the count shows 0 and the repeater stays unbound.
                    if (ds_coursedetails.Tables[2].Rows.Count > 0)
                        LoadVideosData(ds_coursedetails);
                    else
                        spn_videoscount.InnerHtml = "0";
                }
            }
        }

        private void LoadCourseDetails(DataSet ds_coursedetails, int course_Id)
        {
            // Every course field is read from the first row; a second row in this table matters
            // only for the promo media below.
            string strtitle = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Title"]);
            string strfirstname = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["FirstName"]);
            string strlastname = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["LastName"]);
            int struserId = Convert.ToInt32(ds_coursedetails.Tables[0].Rows[0]["User_Id"]);
            string rootEmail = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Email"]);


            div_course_title.InnerText = strtitle;
            // A slug of the title, e.g. "Curso de Cocina: Básico" becomes
            // "curso-de-cocina-básico".
            hdn_coursetitle_url.Value = RebuildUrl(strtitle, 300);
            a_createdby.InnerText = strfirstname + "  " + strlastname;
            // The profile link puts the stored first and last names, joined by a hyphen, before
            // the user id, e.g. /perfil/Ana-Ruiz/42.
            a_createdby.HRef = "/perfil/" + strfirstname + "-" + strlastname + "/" + struserId;
            a_profileurl.HRef = "/perfil/" + strfirstname + "-" + strlastname + "/" + struserId;

            string strCourseTicketPrice = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["TicketPrice"]);
            // A User_Id of 0 is treated as no logged-in visitor, who always gets permission no.
            if (LoggedAccount.User_Id == 0)
            {
                string[] strcoursePrice = strCourseTicketPrice.Split('.');
                if (strcoursePrice.Count() > 1)
                {
                    if (strcoursePrice[1] == "00")
                        strCourseTicketPrice = strcoursePrice[0];
                    else
                        strCourseTicketPrice = "." + strcoursePrice[1];
                }
                hdn_permission.Value = "no";
            }
            else
            {
                // The course's own author always gets access.
                if (struserId == LoggedAccount.User_Id)
                {
                    hdn_permission.Value = "yes";
                }
                else
                {
                    if (struserId != LoggedAccount.User_Id)
                    {
                        // LearningsData is queried for this course and visitor; any row in its
                        // first table grants access to a paid course.
                        DataSet ds_courseTicketPrice = CourseBLObj.LearningsData(course_Id, LoggedAccount.User_Id);
                        // The price is compared as text, so only the exact string 0.00 marks the
                        // course as free and grants access regardless of the lookup.
                        if (strCourseTicketPrice == "0.00")
                        {
                            hdn_permission.Value = "yes";
                        }
                        else
                        {
                            string[] strcoursePrice = strCourseTicketPrice.Split('.');
                            if (strcoursePrice.Count() > 1)
                            {
                                if (strcoursePrice[1] == "00")
                                    strCourseTicketPrice = strcoursePrice[0];
                                else
                                    strCourseTicketPrice = "." + strcoursePrice[1];
                            }
                            if (ds_courseTicketPrice.Tables[0].Rows.Count > 0)
                            {
                                hdn_permission.Value = "yes";
                            }
                            else
                            {
                                hdn_permission.Value = "no";
                            }
                        }
                    }
                }
            }
            div_course_description.InnerHtml = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["CourseDescription"]);
            spn_createdby.InnerText = strfirstname + "  " + strlastname;
            spn_headtitle.InnerText = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Headline"]);
            string strpromovideo = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["PromoVideoLink"]);
            string strtype = string.Empty;
            int videoindex = 0;

            string strvimeorandom_Id = string.Empty;
            string strimagefilepath = string.Empty;
            string strimgrandom_Id = string.Empty;

            // The first table can hold one or two rows describing promo media. With two rows and
            // an image first, the image path comes from row 0 and the video id from row 1; if row
            // 0 is not an image, only row 0 is checked for a video.
            if (ds_coursedetails.Tables[0].Rows.Count == 2)
            {
                strtype = Convert.ToString(ds_coursedetails.Tables[0].Rows[videoindex]["FileType"]);
                if (strtype == "image")
                {
                    strimgrandom_Id = Convert.ToString(ds_coursedetails.Tables[0].Rows[videoindex]["Random_Id"]);
                    // Promo images are looked up under RootPath, then the author's email, then
                    // courses/promoimages and the Random_Id.
                    strimagefilepath = RootPath + "/" + rootEmail + "/courses/promoimages/" + strimgrandom_Id;
                    videoindex = 1;
                    strtype = Convert.ToString(ds_coursedetails.Tables[0].Rows[videoindex]["FileType"]);
                }
                if (strtype == "video")
                {
                    strvimeorandom_Id = Convert.ToString(ds_coursedetails.Tables[0].Rows[videoindex]["PromoVideoRandom_Id"]);
                }

            }
            else if (ds_coursedetails.Tables[0].Rows.Count == 1)
            {
                // With one row, any type other than image is taken as a video id.
                strtype = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["FileType"]);
                if (strtype == "image")
                {
                    strimgrandom_Id = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Random_Id"]);
                    strimagefilepath = RootPath + "/" + rootEmail + "/courses/promoimages/" + strimgrandom_Id;
                }
                else
                {
                    strvimeorandom_Id = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["PromoVideoRandom_Id"]);
                }
            }


            // Media are chosen in order. An external PromoVideoLink goes into the iframe,
            // otherwise a video id is handed to the player container through a hidden div,
            // otherwise the image is shown. If none applies, the markup's visibility is left
            // unchanged.
            if (!string.IsNullOrEmpty(strpromovideo))
            {
                iframe_youtubelink.Attributes.Add("src", strpromovideo);
                div_wistia_player.Visible = false;
                div_youtubevideo.Visible = true;
                div_default.Visible = false;
            }
            else if (!string.IsNullOrEmpty(strvimeorandom_Id))
            {
                divhidden_videohashId.InnerHtml = strvimeorandom_Id;
                div_youtubevideo.Visible = false;
                div_wistia_player.Visible = true;
                div_default.Visible = false;
            }
            else if (!string.IsNullOrEmpty(strimagefilepath))
            {
                // The image path is checked on disk through MapPath, falling back to the default
                // course picture when the file is missing.
                if (File.Exists(Server.MapPath(strimagefilepath)))
                    img_default.Attributes.Add("src", strimagefilepath);
                else
                    img_default.Attributes.Add("src", "/img/courseimage.jpg");
                div_default.Visible = true;
                div_youtubevideo.Visible = false;
                div_wistia_player.Visible = false;
            }

            string strprofilephotopath = string.Empty;
            // The profile photo path is built from the stored file name without a disk check; an
            // empty name uses the default picture.
            if (!string.IsNullOrEmpty(ds_coursedetails.Tables[0].Rows[0]["ProfilePhoto"].ToString()))
            {

                string strprofileimg = Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["ProfilePhoto"]);
                strprofilephotopath = RootPath + "/" + rootEmail + "/profileimages/" + strprofileimg;
                img_profile.Src = strprofilephotopath;
            }
            else
                img_profile.Src = "../img/profileimage.jpg";
            // The author id is kept in a hidden field next to hdncourse_Id, which load_data set.
            hdncourse_userId.Value = struserId.ToString();
            this.Page.Title = strtitle + " - Welbefen";

        }

        private void LoadCategoriesData(DataSet ds_coursedetails)
        {
            // Only the first category row is shown.
            string categoryname = Convert.ToString(ds_coursedetails.Tables[1].Rows[0]["CategoryName"]);
            spn_categoryname.InnerText = categoryname;
            // The icon is chosen as a CSS class name from the category text.
            string categorylogo = GetCategoryLogo(categoryname);
            div_categorylogo.Attributes.Add("class", categorylogo);
        }

        private void LoadVideosData(DataSet ds_coursedetails)
        {
            int intvideoscount = ds_coursedetails.Tables[2].Rows.Count;
            spn_videoscount.InnerHtml = Convert.ToString(intvideoscount);
            // Up to 9 videos use Rinfocurso alone; 10 or more also add Rtwoparrafo.
            if (intvideoscount <= 9)
                div_videocount.Attributes.Add("class", "Rinfocurso");
            else
                div_videocount.Attributes.Add("class", "Rinfocurso Rtwoparrafo");
            // The first video row supplies the default video id; this method is called only when
            // that table has rows, so row 0 exists.
            hdn_defaultvideoId.Value = ds_coursedetails.Tables[2].Rows[0]["Video_Id"].ToString();
            rptVideosList.DataSource = ds_coursedetails.Tables[2].DefaultView;
            rptVideosList.DataBind();
        }

        private string video_duration(string filepath)
        {
            string ffmpegPath = Server.MapPath("/exe/ffmpeg.exe");
            Process FFMPEGprocess = null;
            StreamReader strErrorOut = null;
            String strOut = "";
            String strDuration = string.Empty;

            string argument = string.Format("-i \"{0}\"", filepath);

            ProcessStartInfo processInfo = null;
            Regex re = null;
            Match m = null;

            // Create process info
            processInfo = new ProcessStartInfo(ffmpegPath, argument);
            processInfo.CreateNoWindow = true;
            processInfo.RedirectStandardError = true;
            processInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processInfo.UseShellExecute = false;

            // Start the process
            FFMPEGprocess = Process.Start(processInfo);
            strErrorOut = FFMPEGprocess.StandardError;
            strOut = strErrorOut.ReadToEnd();
            FFMPEGprocess.WaitForExit();
            FFMPEGprocess.Close();
            FFMPEGprocess.Dispose();
            strErrorOut.Close();
            strErrorOut.Dispose();

            re = new Regex("[D|d]uration:.((\\d|:|\\.)*)");
            m = re.Match(strOut);
            if (m.Success)
            {
                string strtimespan = m.Groups[1].Value;
                string[] strtimelist = strtimespan.Split(new Char[] { ':', '.' });
                if (strtimelist.Length == 4)
                {
                    TimeSpan duration = new TimeSpan(0, (int)Convert.ToInt16(strtimelist[0]), (int)Convert.ToInt16(strtimelist[1]), (int)Convert.ToInt16(strtimelist[2]), (int)Convert.ToInt16(strtimelist[3]));
                    if (duration.Minutes == 0)
                        strDuration = duration.Minutes + "0:" + duration.Seconds;
                    else
                        strDuration = duration.Minutes + ":" + duration.Seconds;
                }
            }
            return strDuration;
        }

        public string RebuildUrl(string title, int maxLength)
        {
            // Lowercases the title and walks its runs of word characters (letters including
            // accented ones, digits and underscore), so spaces and punctuation act only as
            // separators; a null title throws at ToLower.
            var match = Regex.Match(title.ToLower(), @"[\w]+");
            var result = new StringBuilder("");
            for (var stop = false; match.Success && !stop; match = match.NextMatch())
            {
                // A word is appended with a trailing hyphen while the text so far plus the word
                // fits, which keeps the final result within maxLength. With maxLength 10, "Hola
                // Mundo Feliz" gives "hola-" (5), then 5+5=10 fits giving "hola-mundo-", then 11+5
                // stops; the result is "hola-mundo".
                if (result.Length + match.Value.Length <= maxLength)
                {
                    result.Append(match.Value + "-");
                }
                else
                {
                    stop = true;
                    // If even the first word is too long it is cut to maxLength characters; a
                    // later oversized word just ends the loop.
                    if (result.Length == 0) result.Append(match.Value.Substring(0, maxLength));
                }
            }
            // Drops the hyphen left after the last appended word; a title without word characters
            // returns an empty string.
            if (result.Length > 0 && result[result.Length - 1] == '-')
                result.Remove(result.Length - 1, 1);
            return result.ToString();
        }

        public string GetCategoryLogo(string categoryname)
        {
            string strlogo = categoryname;
            string strcategorylogo = "Rmaleta";
            // An exact, case- and accent-sensitive match on the Spanish category names; Negocios
            // and any unlisted name get Rmaleta.
            switch (strlogo)
            {
                case "Música":
                    strcategorylogo = "Raudifono";
                    break;
                case "Fotografía":
                    strcategorylogo = "Rcamara";
                    break;
                case "Cocina":
                    strcategorylogo = "Rolla";
                    break;
                case "Negocios":
                    strcategorylogo = "Rmaleta";
                    break;

            }
            return strcategorylogo;
        }

        /// <summary>
        /// To check the page is valid request or not
        /// </summary>
        private bool IsPageRequestValid()
        {
            // Only the presence of courseid is checked here; its value is parsed and range-checked
            // in load_data.
            if (Request.QueryString["courseid"] != null)
            {
                return true;
            }
            {
                // With endResponse true the redirect ends the request, so Page_Load never goes on
                // to load data.
                Response.Redirect("/404", true);
                return false;
            }
        }

        /// <summary>
        /// To get and set session values
        /// </summary>
        private LoggedUserAccount LoggedAccount
        {
            get
            {
                // Returns a new object when the session holds none, so LoggedAccount.User_Id can
                // be read without a null check.
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                return new LoggedUserAccount();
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
                // The base folder prefixed to the promo image and profile photo paths.
                return CommonConfig.RootPath;
            }
        }
    }
}
