/*
 * Shows one approved video lesson chosen by the lessonid query value, next to a repeater listing
 * the course's lessons. Page_Load requires lessonid to be present and otherwise redirects to /404.
 * On the first request, loadvideolessons fetches a two-table DataSet. Its first row picks the
 * player (an embedded link or a stored id) and sets the heading and page title, and its second
 * table feeds the repeater. During binding, rptVideoLessonList_ItemDataBound shortens titles,
 * fills durations and highlights the row matching lessonid.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Data;
using System.Web;using System.Web.UI;using System.Web.UI.WebControls;using System.Web.UI.HtmlControls;using BLWelbefen.classes;using ZennoRio.classes;using System.Configuration;using System.Net;using System.Collections;using System.Diagnostics;using System.IO;using System.Text.RegularExpressions;
namespace TaldaNex.dashboard {
        public class approvedvideolessions : System.Web.UI.Page {
        protected HtmlGenericControl div_video_title;
        protected HtmlGenericControl div_wistia_player;
        protected HtmlGenericControl div_youtubevideo;
        protected HtmlGenericControl iframe_youtubelink;
        protected Repeater rptVideoLessonList;
        protected HiddenField hdn_videoid;

        /// <summary>
        /// Assigned in loadvideolessons for its single data call.
        /// </summary>
        private BLVideoLessons VideoLessonsBLObj=null;

        #region " Properties "
        /// <summary>
        /// Returns the session account, or a new unsaved LoggedUserAccount when the session holds
        /// none.
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount {
            get { return (Session["LoggedUserAccount"]!=null)?(LoggedUserAccount)Session["LoggedUserAccount"]:new LoggedUserAccount(); }
            set { Session["LoggedUserAccount"]=value;}
        }
        private string RootPath { get { return BLWelbefen.classes.CommonConfig.RootPath; } }
        #endregion

        #region " Page load "
        /// <summary>
        /// Lessons load only on the first request, and exceptions from loadvideolessons are not
        /// caught here.
        /// </summary>
        protected void Page_Load(object sender,EventArgs e) {
            if(IsPageRequestValid()) {
                if(!IsPostBack) {
                    loadvideolessons();
                }
            }
        }
        #endregion

        #region " video lessons repeater item bound "
        /// <summary>
        /// VideoDuration is shown only when hashed_Id is non-empty, otherwise 00:00. Titles longer
        /// than 30 characters are cut to 25 plus two dots, so a 28-character title stays whole and
        /// a 31-character title becomes 27 characters.
        /// </summary>
        protected void rptVideoLessonList_ItemDataBound(object sender,RepeaterItemEventArgs e) {
            if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem) {
                DataRowView dr=e.Item.DataItem as DataRowView;
                Label lbl_videotitle=e.Item.FindControl("lbl_videotitle") as Label;
                Label lbl_videoduration=e.Item.FindControl("lbl_videoduration") as Label;
                HtmlGenericControl div_video_data=e.Item.FindControl("div_video_data") as HtmlGenericControl;
                string vlid=string.Empty;
                string email=dr.Row["Email"].ToString();
                string coursetitle=dr.Row["course_title"].ToString();
                string randonid=dr.Row["hashed_Id"].ToString();
                string videolink=dr.Row["VideoLink"].ToString();
                if(!string.IsNullOrEmpty(randonid))
                    vlid=dr.Row["VideoDuration"].ToString();
                else
                    vlid="00:00";
                string videotitle=string.Empty;
                if(dr.Row["Title"].ToString().Length>30)
                    videotitle=dr.Row["Title"].ToString().Substring(0,25)+"..";
                else
                    videotitle=dr.Row["Title"].ToString();
                if(lbl_videotitle!=null)
                    lbl_videotitle.Text=videotitle;
                if(lbl_videoduration!=null)
                    lbl_videoduration.Text=vlid;
                // lessonid is parsed again for every row. The row whose Video_Id equals it gets an
                // inline colour as the current lesson, and other rows have any style attribute
                // removed.
                int lessonid=0;
                if(!string.IsNullOrEmpty(Request.QueryString["lessonid"]))
                    lessonid=Convert.ToInt32(Request.QueryString["lessonid"]);
                int videoid=Convert.ToInt32(dr.Row["Video_Id"]);
                if(lessonid==videoid) {
                    if(div_video_data!=null)
                        div_video_data.Attributes.Add("style","color: #F0682D");
                }
                else
                    div_video_data.Attributes.Remove("style");

            }
        }
        #endregion

        #region " load video lessons "
        /// <summary>
        /// Only a positive lessonid loads data, and only a two-table result is used: table 0
        /// describes the current lesson and table 1 lists the lessons for the repeater.
        /// </summary>
        private void loadvideolessons() {
            int VideoLessonID=0;
            if(!string.IsNullOrEmpty(Request.QueryString["lessonid"]))
                VideoLessonID=Convert.ToInt32(Request.QueryString["lessonid"]);
            if(VideoLessonID>0) {
                VideoLessonsBLObj=new BLVideoLessons();
                DataSet ds=VideoLessonsBLObj.ApprovedVideoLessons(VideoLessonID);
                if(ds.Tables.Count==2) {
                    if(ds.Tables[0].Rows.Count>0) {
                        string videotitle=Convert.ToString(ds.Tables[0].Rows[0]["Title"]);
                        string coursetitle=Convert.ToString(ds.Tables[0].Rows[0]["course_title"]);
                        div_video_title.InnerHtml=HttpUtility.HtmlEncode(coursetitle);
                        // Video_Id is stored as the player id, but a non-empty VideoLink takes
                        // precedence and shows the embedded frame. When both are empty, the panels
                        // keep their markup visibility.
                        string wistiahash=Convert.ToString(ds.Tables[0].Rows[0]["Video_Id"]);
                        string videolink=Convert.ToString(ds.Tables[0].Rows[0]["VideoLink"]);
                        string email=Convert.ToString(ds.Tables[0].Rows[0]["Email"]);
                        if(!string.IsNullOrEmpty(videolink)) {
                            iframe_youtubelink.Attributes.Add("src",videolink);
                            div_wistia_player.Visible=false;
                            div_youtubevideo.Visible=true;
                        } else if(!string.IsNullOrEmpty(wistiahash)) {
                            hdn_videoid.Value=wistiahash;
                            div_youtubevideo.Visible=false;
                            div_wistia_player.Visible=true;
                        }
                        // The browser title uses the course title, not the lesson title.
                        this.Page.Title=coursetitle+" - Welbefen";
                    }
                    if(ds.Tables[1].Rows.Count>0) {
                        rptVideoLessonList.DataSource=ds.Tables[1].DefaultView;
                        rptVideoLessonList.DataBind();
                    }
                }
            }
        }
       #endregion

        #region " get video duration from ffmpeg "
        /// <summary>
        /// Works the same way as on the course page: the four-part Duration value from ffmpeg's
        /// standard error is returned as minutes and seconds only. For example, 00:12:09.50 gives
        /// 12:9, and an empty string is returned when no four-part value is found.
        /// </summary>
        private string video_duration(string filepath) {
            string ffmpegExe=Server.MapPath("/exe/ffmpeg.exe");
            Process objprocess=null;
            StreamReader objstreamreader=null;
            string vidLength="";
            string vidLength1=String.Empty;
            string argsri=string.Format("-i \"{0}\"",(filepath??string.Empty).Replace("\"",string.Empty));
            ProcessStartInfo objProcessStartInfo=null;
            Regex re=null;Match m=null;
            objProcessStartInfo=new ProcessStartInfo(ffmpegExe,argsri);
            objProcessStartInfo.CreateNoWindow=true;
            objProcessStartInfo.RedirectStandardError=true;
            objProcessStartInfo.WindowStyle=ProcessWindowStyle.Hidden;
            objProcessStartInfo.UseShellExecute=false;
            objprocess=Process.Start(objProcessStartInfo);
            objstreamreader=objprocess.StandardError;
            vidLength=objstreamreader.ReadToEnd();
            objprocess.WaitForExit();
            objprocess.Close();
            objprocess.Dispose();
            objstreamreader.Close();
            objstreamreader.Dispose();
            re=new Regex("[D|d]uration:.((\\d|:|\\.)*)");
            m=re.Match(vidLength);
            if(m.Success) {
                string Result=m.Groups[1].Value;
                string[] a1=Result.Split(':','.');
                if(a1.Length==4) {
                    TimeSpan ts=new TimeSpan(0,Convert.ToInt16(a1[0]),Convert.ToInt16(a1[1]),Convert.ToInt16(a1[2]),Convert.ToInt16(a1[3]));
                    if(ts.Minutes==0)
                        vidLength1=ts.Minutes+"0:"+ts.Seconds;
                    else
                        vidLength1=ts.Minutes+":"+ts.Seconds;
                }
            }
            return vidLength1;
        }
        #endregion

        #region " check page request "
        /// <summary>
        /// Requires only that lessonid is present; otherwise the request ends with a redirect to
        /// /404.
        /// </summary>
        private bool IsPageRequestValid() {
            if(Request.QueryString["lessonid"]!=null)
                return true;
            else {
                Response.Redirect("/404",true);
                return false;
            }
        }
        #endregion
    }
}
