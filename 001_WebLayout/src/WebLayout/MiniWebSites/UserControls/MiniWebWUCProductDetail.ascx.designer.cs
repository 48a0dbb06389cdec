namespace WebLayout.MiniWebSites.UserControls
{
    public partial class MiniWebWUCProductDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divZoomBox;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProductTitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProductDescription;
    }
}
