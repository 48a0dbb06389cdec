namespace TaldaNex.courses
{
    public partial class CoursesList
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_video_title;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl a_createdby;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl star_rating;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor communidad;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lidownload_attachment;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl linotepad;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_wistia_player;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_youtubevideo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl c;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCurrentLessonId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCurrentVideoProgressingTitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCurrentVideoProgressPercentage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl button_forwardonestep;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNoteId;
        protected global::System.Web.UI.WebControls.Repeater rptVideoLessonList;
        protected global::System.Web.UI.WebControls.HiddenField hdn_videoid;
        protected global::System.Web.UI.WebControls.HiddenField hdn_courseId;
        protected global::System.Web.UI.WebControls.HiddenField hdn_loggeduserId;
        protected global::System.Web.UI.WebControls.HiddenField hdn_coursecreateduser_Id;
        protected global::System.Web.UI.WebControls.HiddenField hdn_coursetitleurl;
        protected global::System.Web.UI.WebControls.HiddenField hdn_coursetitle;
        protected global::System.Web.UI.WebControls.HiddenField hdn_coursedesc;
        protected global::System.Web.UI.WebControls.HiddenField hdn_courseimgpath;
        protected global::System.Web.UI.WebControls.HiddenField hdn_teachername;
        protected global::TaldaNex.usercontrols.WUCAddCourseComment AddCourseComment;
    }
}
