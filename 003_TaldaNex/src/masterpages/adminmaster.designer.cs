namespace TaldaNex.masterpages
{
    public partial class adminmaster
    {
        protected global::System.Web.UI.HtmlControls.HtmlLink lnkfavicon;
        protected global::System.Web.UI.HtmlControls.HtmlLink lnkficon;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtoldpassword;
        protected global::System.Web.UI.WebControls.Label lbloldpassword;
        protected global::System.Web.UI.WebControls.TextBox txtpassword;
        protected global::System.Web.UI.WebControls.Label lblpassword;
        protected global::System.Web.UI.WebControls.TextBox txtcnfmpassword;
        protected global::System.Web.UI.WebControls.Label lblcnfmpassword;
        protected global::System.Web.UI.WebControls.Button btnAdminchangepassword;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor imgLogo_Clck;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl topadminbox;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnSignOut;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tabl_leftdiv;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl aCoursesLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl aLessonLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl aCourseListLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li6;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl aPaymentDetailLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li5;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl aFeedbackLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li7;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl aPaymentSettingsLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lne_div;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected global::System.Web.UI.WebControls.HiddenField hdnadminemail;
    }
}
