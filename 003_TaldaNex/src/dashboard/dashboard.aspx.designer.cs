namespace TaldaNex.dashboard
{
    public partial class accountdashboard
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMyLearningCourses;

        protected global::System.Web.UI.WebControls.Repeater rptMyLearningCourses;
    }
}
