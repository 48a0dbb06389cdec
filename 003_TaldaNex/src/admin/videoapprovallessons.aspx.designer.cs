namespace TaldaNex.admin
{
    public partial class videoapprovallessons
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spn_coursetitle;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Rrepvideo;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_wistia_player;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divpromocontent;

        protected global::System.Web.UI.WebControls.Repeater rptPendingPromoVideosLessons;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlessonscontent;

        protected global::System.Web.UI.WebControls.Repeater rptPendingVideosLessons;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl resourceUrl;

        protected global::System.Web.UI.WebControls.Repeater rptattachments;

        protected global::System.Web.UI.WebControls.HiddenField hdn_defaulthashvideoId;

        protected global::System.Web.UI.WebControls.HiddenField hdn_defaultvideo;

        protected global::System.Web.UI.WebControls.HiddenField hf_course_id;
    }
}
