namespace TaldaNex.courses
{
    public partial class forumindetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnBackToCommunityList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtDiscussionTopicTitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtDiscussionTopicDescription;
        protected global::System.Web.UI.HtmlControls.HtmlImage imgDiscussionTopicOwnerProfile;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblDiscussionTopicOwnerProfileName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblDiscussionTopicOwnerProfileDesignation;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblDiscussionTopicCommentsCount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblDiscussionTopicPublishedDate;
        protected global::System.Web.UI.HtmlControls.HtmlImage imglLoggedProfile_Discussion;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtComment;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl btnAddComment;
        protected global::System.Web.UI.WebControls.Repeater rptDiscussionComments;
        protected global::TaldaNex.usercontrols.WUCAddCourseComment AddCourseComment;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDummyResponse;
        protected global::System.Web.UI.WebControls.HiddenField hfcourseid;
        protected global::System.Web.UI.WebControls.HiddenField hfuserid;
        protected global::System.Web.UI.WebControls.HiddenField hfreceiverid;
    }
}
