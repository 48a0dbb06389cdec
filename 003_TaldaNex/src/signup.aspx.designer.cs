namespace TaldaNex
{
    public partial class signup
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aSignInLink;
        protected global::System.Web.UI.WebControls.TextBox txt_chldSingupEmail;
    }
}
