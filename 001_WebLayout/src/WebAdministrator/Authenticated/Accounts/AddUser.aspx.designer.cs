namespace WebAdministrator.Authenticated.Accounts
{
    public partial class AddUser
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel upPartialPost;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LabelMessage;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqEmail;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator regxEmail;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPassword;
        protected global::System.Web.UI.WebControls.TextBox txtConfirmPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvConfirmPassword;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtFirstName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtLastName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMyPhotoUpload;
        protected global::System.Web.UI.WebControls.FileUpload FUPhoto;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMyPhotoPreview;
        protected global::System.Web.UI.WebControls.Image imgLogo;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnRemovePhoto;
        protected global::System.Web.UI.WebControls.CheckBox chkbxActive;
        protected global::System.Web.UI.WebControls.CheckBox chkbxAnonymous;
        protected global::System.Web.UI.WebControls.DropDownList ddlRoleName;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
