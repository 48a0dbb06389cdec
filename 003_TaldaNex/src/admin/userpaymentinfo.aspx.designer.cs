namespace TaldaNex.admin
{
    public partial class paymentsettings
    {
        protected global::System.Web.UI.WebControls.HiddenField hdn_AdminUserId;
    }
}
