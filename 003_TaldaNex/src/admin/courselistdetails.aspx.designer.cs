namespace TaldaNex.admin
{
    public partial class courselistdetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnCourse_Id;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor courseref;
        protected global::System.Web.UI.WebControls.Label lblsucessmessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divheight;
        protected global::System.Web.UI.WebControls.TextBox txt_Coursetilte;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCourseName;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
        protected global::System.Web.UI.WebControls.CompareValidator cvCategory;
        protected global::System.Web.UI.WebControls.DropDownList ddlLanguage;
        protected global::System.Web.UI.WebControls.TextBox txt_Price;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPrice;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txt_description;
        protected global::System.Web.UI.WebControls.Label lblwordcountlabel;
        protected global::System.Web.UI.WebControls.Label dynamiccount;
        protected global::System.Web.UI.WebControls.Label lbldescription;
        protected global::System.Web.UI.WebControls.Button btn_Coursedetals_Update;
    }
}
