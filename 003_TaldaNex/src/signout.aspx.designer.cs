namespace TaldaNex
{
    public partial class signout
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
