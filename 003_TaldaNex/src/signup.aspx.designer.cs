namespace TaldaNex
{
    public partial class signup
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aSignInLink;
        protected global::System.Web.UI.WebControls.TextBox txt_chldSingupEmail;
        protected global::System.Web.UI.WebControls.TextBox txt_chldSingupFirstName;
        protected global::System.Web.UI.WebControls.TextBox txt_chldSingupLastName;
        protected global::System.Web.UI.WebControls.TextBox txt_chldSingupPwd;
        protected global::System.Web.UI.WebControls.Label lbl_signuperror;
    }
}
