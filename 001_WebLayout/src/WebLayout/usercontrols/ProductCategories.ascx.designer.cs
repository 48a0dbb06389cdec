namespace WebLayout.usercontrols
{
    public partial class ProductCategories
    {
        protected global::System.Web.UI.HtmlControls.HtmlImage imgCategoryBanner;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProductListing;

        protected global::System.Web.UI.WebControls.Label lblTopShowingRecords;

        protected global::System.Web.UI.WebControls.Repeater rptTopPaging;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_productcount;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;

        protected global::System.Web.UI.WebControls.Repeater listproducts;

        protected global::System.Web.UI.WebControls.Label lblBottomShowingRecords;

        protected global::System.Web.UI.WebControls.Repeater rptBottomPaging;
    }
}
