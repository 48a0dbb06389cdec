namespace TaldaNex
{
    public partial class login
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aRegisterLink;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txt_chldsinginemail;

        protected global::System.Web.UI.WebControls.TextBox txt_chldsiginpwd;

        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox txt_chldsiginCheckbox;

        protected global::System.Web.UI.WebControls.Label lbl_loginerror;
    }
}
