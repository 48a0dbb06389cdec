namespace TaldaNex.courses
{
    public partial class checkoutresponse
    {
        protected global::System.Web.UI.WebControls.Repeater rptCourses;
        protected global::System.Web.UI.WebControls.HiddenField hdn_paymentresponse;
    }
}
