namespace TaldaNex.dashboard
{
    public partial class taking
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl aprendediv;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMyLearningCourses;
        protected global::System.Web.UI.WebControls.Repeater rptMyLearningCourses;
    }
}
