namespace TaldaNex.courses
{
    public partial class courseproposal
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPageMessage;
        protected global::System.Web.UI.WebControls.TextBox txtCourseName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCourseName;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
        protected global::System.Web.UI.WebControls.CompareValidator cvCategory;
        protected global::System.Web.UI.WebControls.DropDownList ddlLanguage;
        protected global::System.Web.UI.WebControls.TextBox txtPrice;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPrice;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected global::System.Web.UI.WebControls.Label lblwordcountlabel;
        protected global::System.Web.UI.WebControls.Label dynamiccount;
        protected global::System.Web.UI.WebControls.Button btnSubmitProposal;
    }
}
