namespace DotNetVersion
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder CPChildContentRightSide;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCurrentPage;
    }
}
