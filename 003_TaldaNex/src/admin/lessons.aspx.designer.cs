namespace TaldaNex.admin
{
    public partial class lessons
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_video_title;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_wistia_player;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_youtubevideo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl iframe_youtubelink;
        protected global::System.Web.UI.WebControls.Repeater rptVideoLessonList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl resourceUrl;
        protected global::System.Web.UI.WebControls.Repeater rptattachments;
        protected global::System.Web.UI.WebControls.HiddenField hdn_videoid;
        protected global::System.Web.UI.WebControls.HiddenField hdn_courseId;
    }
}
