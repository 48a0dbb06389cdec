namespace MiniWebSites.UserControls
{
    public partial class MiniWebWUCProductsGallery
    {
        protected global::System.Web.UI.WebControls.Repeater rptProductGallery;
    }
}
