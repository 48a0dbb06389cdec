namespace TaldaNex.dashboard
{
    public partial class teaching
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divTeachingCourses;
        protected global::System.Web.UI.WebControls.Repeater rptMyTeachingCourses;
    }
}
