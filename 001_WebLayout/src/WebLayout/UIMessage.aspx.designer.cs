namespace WebLayout
{
    public partial class UIMessage
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_pageMessage;
    }
}
