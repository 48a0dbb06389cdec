namespace WebLayout
{
    public partial class AccountNotifications
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Account_Resend_EmailVerification;
        protected global::System.Web.UI.WebControls.Button btnResendVerifyLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Account_Verified;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl label_UserName;
    }
}
