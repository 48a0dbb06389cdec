namespace WebLayout.usercontrols
{
    public partial class WUCMasterFooter
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMarqueeText;
    }
}
