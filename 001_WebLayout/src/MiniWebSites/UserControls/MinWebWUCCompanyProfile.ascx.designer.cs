namespace MiniWebSites.UserControls
{
    public partial class MinWebWUCCompanyProfile
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divIntroduction;
    }
}
