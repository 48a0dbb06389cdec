namespace TaldaNex.dashboard
{
    public partial class whislist
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl aprendediv;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMyWhishlistCourses;
        protected global::System.Web.UI.WebControls.Repeater rptMyWishlist;
    }
}
