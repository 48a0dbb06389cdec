namespace WebLayout.MasterPages
{
    public partial class MainPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Literal ltctrlMetaTags;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::WebLayout.usercontrols.WUCMasterHeader MasterHeader1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_navigation;
        protected global::WebLayout.usercontrols.WUCCategoryMenu CategoryMenu1;
        protected global::System.Web.UI.WebControls.Repeater rptSponsoredProducts;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder placeholder_content;
        protected global::WebLayout.usercontrols.WUCMasterFooter MasterFooter1;
    }
}
