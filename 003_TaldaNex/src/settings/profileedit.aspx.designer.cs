namespace TaldaNex.settings
{
    public partial class profileedit
    {
        protected global::System.Web.UI.WebControls.TextBox txtoldpassword;
        protected global::System.Web.UI.WebControls.Label lbloldpassword;
        protected global::System.Web.UI.WebControls.TextBox txtpassword;
        protected global::System.Web.UI.WebControls.Label lblpassword;
        protected global::System.Web.UI.WebControls.TextBox txtcnfmpassword;
        protected global::System.Web.UI.WebControls.Label lblcnfmpassword;
        protected global::System.Web.UI.WebControls.Button btnchangepassword;
        protected global::System.Web.UI.WebControls.HiddenField hdnuserid;
        protected global::System.Web.UI.WebControls.HiddenField hdnemail;
        protected global::System.Web.UI.WebControls.Label lblsucessmessage;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor imglocate;
        protected global::System.Web.UI.WebControls.Image profileimage;
        protected global::System.Web.UI.WebControls.FileUpload ProfilePicture;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aViewProfile;
        protected global::System.Web.UI.WebControls.TextBox txtfirstname;
        protected global::System.Web.UI.WebControls.Label lbltxtfirstname;
        protected global::System.Web.UI.WebControls.TextBox txtlastname;
        protected global::System.Web.UI.WebControls.Label lbltxtlastname;
        protected global::System.Web.UI.WebControls.Label txtemail;
        protected global::System.Web.UI.WebControls.TextBox txttitle;
        protected global::System.Web.UI.WebControls.Label lbltxttitle;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtdesc;
        protected global::System.Web.UI.WebControls.Label lblwordcountlabel;
        protected global::System.Web.UI.WebControls.Label dynamiccount;
        protected global::System.Web.UI.WebControls.Label lbldescerror;
        protected global::System.Web.UI.WebControls.DropDownList ddlcountries;
        protected global::System.Web.UI.WebControls.Label lblcountry;
        protected global::System.Web.UI.WebControls.DropDownList ddllanguage;
        protected global::System.Web.UI.WebControls.Label lbllanguage;
        protected global::System.Web.UI.WebControls.TextBox txtcity;
        protected global::System.Web.UI.WebControls.Label lblcity;
        protected global::System.Web.UI.WebControls.TextBox txtfacebook;
        protected global::System.Web.UI.WebControls.TextBox txttwitter;
        protected global::System.Web.UI.WebControls.TextBox txtlinkedin;
        protected global::System.Web.UI.WebControls.Button btnsave;
    }
}
