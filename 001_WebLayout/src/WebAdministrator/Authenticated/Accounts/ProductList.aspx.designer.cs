namespace WebAdministrator.Authenticated.Accounts
{
    public partial class ProductList
    {
        protected global::System.Web.UI.WebControls.Label lblShowingRecords;
        protected global::System.Web.UI.WebControls.DropDownList ddlPaging;
        protected global::System.Web.UI.WebControls.Repeater rptProducts;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNoList;
        protected global::System.Web.UI.WebControls.Repeater rptPager;
    }
}
