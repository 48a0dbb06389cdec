namespace MiniWebSites
{
    public partial class MiniWebMaster
    {
        protected global::System.Web.UI.WebControls.Literal ltctrlMetaTags;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlImage imgCompanyLogo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCompanyName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MembershipYear_Div;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aHome;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aProducts;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCompanyProfile;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aContact;
        protected global::System.Web.UI.WebControls.Repeater rptShowCase;
        protected global::System.Web.UI.WebControls.Repeater rptProducts;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
