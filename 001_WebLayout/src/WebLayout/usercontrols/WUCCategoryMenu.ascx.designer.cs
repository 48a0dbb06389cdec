namespace WebLayout.usercontrols
{
    public partial class WUCCategoryMenu
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCategoryMenuTitle;
        protected global::System.Web.UI.WebControls.Repeater rptMenu;
    }
}
