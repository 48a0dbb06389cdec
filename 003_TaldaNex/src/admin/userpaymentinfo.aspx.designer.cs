namespace TaldaNex.admin
{
    public partial class paymentsettings
    {
        protected global::System.Web.UI.WebControls.HiddenField hdn_AdminUserId;
        protected global::System.Web.UI.WebControls.TextBox txt_paypalemail;
        protected global::System.Web.UI.WebControls.TextBox txt_commpercourse;
        protected global::System.Web.UI.WebControls.Button btn_savepaymentsettings;
        protected global::System.Web.UI.WebControls.Label lbl_paymentsettings;
    }
}
