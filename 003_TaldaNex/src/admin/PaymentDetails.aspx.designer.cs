namespace TaldaNex.admin
{
    public partial class paymentdetails
    {
        protected global::System.Web.UI.WebControls.Button btn_exportreportrevenue;

        protected global::System.Web.UI.WebControls.HiddenField hdn_filtertype;

        protected global::System.Web.UI.WebControls.HiddenField hdn_idvalue;
    }
}
