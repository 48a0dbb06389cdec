namespace Shopping
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::Shopping.usercontrols.CategoryMenu STPCategory1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
