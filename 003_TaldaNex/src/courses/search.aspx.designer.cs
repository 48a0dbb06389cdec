namespace TaldaNex.courses
{
    public partial class search
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SearchResultsnone;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SearchResults;
        protected global::System.Web.UI.WebControls.Repeater rpt_searchList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SearchResultsProfile;
        protected global::System.Web.UI.WebControls.Repeater rpt_profilesearchList;
        protected global::System.Web.UI.WebControls.HiddenField hf_searchtext;
        protected global::System.Web.UI.WebControls.HiddenField hdnMinHeight;
    }
}
