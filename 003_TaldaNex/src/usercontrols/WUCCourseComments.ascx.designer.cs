namespace TaldaNex.usercontrols
{
    public partial class WUCCourseComments
    {
        protected global::System.Web.UI.WebControls.Repeater rptCourseComments;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivNoComments;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl btnViewMore;
        protected global::System.Web.UI.WebControls.Button btnViewMoreCourseReviews;
    }
}
