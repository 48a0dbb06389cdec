namespace WebAdministrator.Authenticated.Accounts
{
    public partial class ManageUsers
    {
        protected global::System.Web.UI.WebControls.Label lblShowingRecords;
        protected global::System.Web.UI.WebControls.DropDownList ddlPaging;
        protected global::System.Web.UI.WebControls.Repeater rptPager;
        protected global::System.Web.UI.WebControls.Repeater rptUsers;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNoList;
    }
}
