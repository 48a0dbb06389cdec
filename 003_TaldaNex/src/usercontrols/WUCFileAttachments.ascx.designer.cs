namespace TaldaNex.usercontrols
{
    public partial class WUCFileAttachments
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl AttachmentFiles;

        protected global::System.Web.UI.WebControls.Repeater rptLessonManageResource;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divdatacount;

        protected global::System.Web.UI.WebControls.Repeater rptLessonResource;
    }
}
