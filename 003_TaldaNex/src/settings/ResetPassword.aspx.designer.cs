namespace TaldaNex.settings
{
    public partial class ResetPassword
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnUserIdValue;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divresetpasswd;

        protected global::System.Web.UI.WebControls.TextBox txt_restpasswrd;

        protected global::System.Web.UI.WebControls.Label lblpassworderror;

        protected global::System.Web.UI.WebControls.TextBox txt_Newrestpasswrd;

        protected global::System.Web.UI.WebControls.Label lblconfirmpassworderror;

        protected global::System.Web.UI.WebControls.Button btnSubmitProposal;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlinkexpired;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divsuccesupdated;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl passwordchange;

        protected global::System.Web.UI.WebControls.HiddenField hdnMinHeight;
    }
}
