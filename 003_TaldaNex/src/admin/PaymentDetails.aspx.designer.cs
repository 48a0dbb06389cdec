namespace TaldaNex.admin
{
    public partial class paymentdetails
    {
        protected global::System.Web.UI.WebControls.Button btn_exportreportrevenue;

        protected global::System.Web.UI.WebControls.HiddenField hdn_filtertype;

        protected global::System.Web.UI.WebControls.HiddenField hdn_idvalue;

        protected global::System.Web.UI.WebControls.DropDownList ddlfiltertype;

        protected global::System.Web.UI.WebControls.DropDownList ddlfilterid;

        protected global::System.Web.UI.WebControls.Repeater rptrevenue;

        protected global::System.Web.UI.WebControls.Label lbl_totalamount;

        protected global::System.Web.UI.WebControls.Label lbl_totalcommission;
    }
}
