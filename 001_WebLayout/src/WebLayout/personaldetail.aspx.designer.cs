namespace WebLayout
{
    public partial class userpersonaldetail
    {
        protected global::WebLayout.usercontrols.FEMyProfileMenu Menu1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmailAddress;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LabelMessage;

        protected global::System.Web.UI.WebControls.TextBox txtFirstName;

        protected global::System.Web.UI.WebControls.TextBox txtLastName;

        protected global::System.Web.UI.WebControls.RadioButtonList rdbtnGender;

        protected global::System.Web.UI.WebControls.TextBox txtDateOfBirth;

        protected global::System.Web.UI.HtmlControls.HtmlImage imgMyPhoto;

        protected global::System.Web.UI.WebControls.FileUpload FUPhoto;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor aMyPhoto;

        protected global::System.Web.UI.WebControls.Button btnSavePersonalInfo;
    }
}
