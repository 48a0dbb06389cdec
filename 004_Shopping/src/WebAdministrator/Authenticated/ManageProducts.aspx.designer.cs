namespace WebAdministrator.Authenticated
{
    public partial class ManageProducts
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel upPartialPost;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl selected_ProductId;

        protected global::System.Web.UI.WebControls.Label lblShowingRecords;

        protected global::System.Web.UI.WebControls.DropDownList ddlPaging;

        protected global::System.Web.UI.WebControls.Repeater rptProducts;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNoList;

        protected global::System.Web.UI.WebControls.Repeater rptPager;
    }
}
