namespace TaldaNex.profile
{
    public partial class viewprofile
    {
        protected global::System.Web.UI.WebControls.Repeater rpt_viewmorefollowers;
        protected global::System.Web.UI.WebControls.TextBox txtoldpassword;
        protected global::System.Web.UI.WebControls.Label lbloldpassword;
        protected global::System.Web.UI.WebControls.TextBox txtpassword;
        protected global::System.Web.UI.WebControls.Label lblpassword;
        protected global::System.Web.UI.WebControls.TextBox txtcnfmpassword;
        protected global::System.Web.UI.WebControls.Label lblcnfmpassword;
        protected global::System.Web.UI.WebControls.Button btnchangepassword;
        protected global::System.Web.UI.WebControls.Image imguser;
        protected global::System.Web.UI.WebControls.HiddenField hdnuserid;
        protected global::System.Web.UI.WebControls.HiddenField hdnfollowerid;
        protected global::System.Web.UI.WebControls.HiddenField hdnfollowtext;
        protected global::System.Web.UI.WebControls.HiddenField hdnemail;
        protected global::System.Web.UI.WebControls.Label lbllocation;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl editdiv;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor lnkedit;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl followdiv;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl securitydiv;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor paymet;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor facebook;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor Twitter;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor linkedin;
        protected global::System.Web.UI.WebControls.Label lblfollowtext;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl follow;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl followerscount;
        protected global::System.Web.UI.WebControls.Repeater rptfollowers;
        protected global::System.Web.UI.WebControls.Label lblnofollowers;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spn_viewmore;
        protected global::System.Web.UI.WebControls.Label lbluser;
        protected global::System.Web.UI.WebControls.Label lbltitle;
        protected global::System.Web.UI.WebControls.Label lbldesc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLearningWhole;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLearningEmpty;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLearning;
        protected global::System.Web.UI.WebControls.Repeater rptLearning;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divTeachingTitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divTeachingEmpty;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divTeaching;
        protected global::System.Web.UI.WebControls.Repeater rptTeaching;
        protected global::System.Web.UI.WebControls.HiddenField hdnquery_userId;
    }
}
