namespace WebAdministrator.Authenticated
{
    public partial class ManageCategories
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel upPartialPost;

        protected global::System.Web.UI.WebControls.Label lblShowingRecords;

        protected global::System.Web.UI.WebControls.DropDownList ddlPaging;

        protected global::System.Web.UI.WebControls.DropDownList ddlCategory1;

        protected global::System.Web.UI.WebControls.DropDownList ddlCategory2;

        protected global::System.Web.UI.WebControls.DropDownList ddlCategory3;

        protected global::System.Web.UI.WebControls.Repeater rptCategories;

        protected global::System.Web.UI.WebControls.Repeater rptPager;
    }
}
