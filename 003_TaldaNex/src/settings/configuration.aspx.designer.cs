namespace TaldaNex.settings
{
    public partial class configuration
    {
        protected global::System.Web.UI.WebControls.TextBox txtoldpassword;
        protected global::System.Web.UI.WebControls.Label lbloldpassword;
        protected global::System.Web.UI.WebControls.TextBox txtpassword;
        protected global::System.Web.UI.WebControls.Label lblpassword;
        protected global::System.Web.UI.WebControls.TextBox txtcnfmpassword;
        protected global::System.Web.UI.WebControls.Label lblcnfmpassword;
        protected global::System.Web.UI.WebControls.Button btnchangepassword;
        protected global::System.Web.UI.WebControls.Label lblsucess;
        protected global::System.Web.UI.WebControls.Image imguser;
        protected global::System.Web.UI.WebControls.HiddenField hdnemail;
        protected global::System.Web.UI.WebControls.Label lblprofileusername;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl facebookdiv;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor facebook;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl twitterdiv;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor Twitter;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl linkedindiv;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor linkedin;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor paymet;
        protected global::System.Web.UI.WebControls.Label lbluser;
        protected global::System.Web.UI.WebControls.Label lbltitle;
        protected global::System.Web.UI.WebControls.Label lbldesc;
    }
}
