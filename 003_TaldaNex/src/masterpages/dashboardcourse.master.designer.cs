namespace TaldaNex.masterpages
{
    public partial class dashboardcourse
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink lnkfavicon;
        protected global::System.Web.UI.HtmlControls.HtmlLink lnkficon;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txt_siginemail;
        protected global::System.Web.UI.WebControls.TextBox txt_siginpwd;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox txt_siginCheckbox;
        protected global::System.Web.UI.WebControls.Label lbl_toploginerror;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor imgLogo_Clck;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rd_course;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rd_profile;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl show_chat;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl toploginbox;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl topprofile;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor a3;
        protected global::System.Web.UI.WebControls.Image imgProfilepic;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor a1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aViewProfile;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor imglocateprofile;
        protected global::System.Web.UI.WebControls.Image imguser;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor imglocate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl editdiv;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor lnkedit;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl followdiv;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor facebook;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor twitter;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor youtube;
    }
}
