namespace DotNetVersion
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPopup;
    }
}
