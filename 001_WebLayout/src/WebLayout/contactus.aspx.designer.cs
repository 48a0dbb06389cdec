namespace WebLayout
{
    public partial class contactus
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divContactForm;
        protected global::System.Web.UI.WebControls.TextBox txtSubject;
        protected global::System.Web.UI.WebControls.TextBox txtRequirement;
        protected global::System.Web.UI.WebControls.TextBox txtFirstName;
        protected global::System.Web.UI.WebControls.TextBox txtLastName;
        protected global::System.Web.UI.WebControls.TextBox txtCity;
        protected global::System.Web.UI.WebControls.TextBox txtState;
        protected global::System.Web.UI.WebControls.TextBox txtCountry;
        protected global::System.Web.UI.WebControls.TextBox txtEmailAddress;
        protected global::System.Web.UI.WebControls.TextBox txtZipCode;
        protected global::System.Web.UI.WebControls.TextBox txtPhoneNo;
        protected global::System.Web.UI.WebControls.TextBox txtGraduationYear;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnReset;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divContactFormThankyou;
    }
}
