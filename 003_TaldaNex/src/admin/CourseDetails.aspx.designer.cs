namespace TaldaNex.admin
{
    public partial class coursedetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_course_title;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_wistia_player;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divhidden_videohashId;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_youtubevideo;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl iframe_youtubelink;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_default;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_default;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_categorylogo;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spn_categoryname;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_videocount;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spn_videoscount;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spn_studentcount;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_course_description;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_profile;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spn_createdby;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spn_headtitle;

        protected global::System.Web.UI.WebControls.Repeater rptVideosList;

        protected global::System.Web.UI.WebControls.HiddenField hdncourse_Id;

        protected global::System.Web.UI.WebControls.HiddenField hdncourse_userId;

        protected global::System.Web.UI.WebControls.HiddenField hdn_coursetitle_url;

        protected global::System.Web.UI.WebControls.HiddenField hdn_permission;

        protected global::System.Web.UI.WebControls.HiddenField hdn_defaultvideoId;
    }
}
