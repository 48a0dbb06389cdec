namespace TaldaNex.settings
{
    public partial class payment
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor imglocate;
        protected global::System.Web.UI.WebControls.Image imguser;
        protected global::System.Web.UI.WebControls.HiddenField hdnemail;
        protected global::System.Web.UI.WebControls.Label lbllocation;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor facebook;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor Twitter;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor linkedin;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aViewProfile;
        protected global::System.Web.UI.WebControls.HiddenField hdnuserid;
    }
}
