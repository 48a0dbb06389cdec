namespace TaldaNex
{
    public partial class courseslist
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TODOS;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl FOTOGRAFIA;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MUSICA;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl COCINA;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl NEGOCIOS;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aFilterByMostViewed;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aFilterByPopular;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aFilterByNew;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewtop12courseslistnone;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewtop12courseslist;
        protected global::System.Web.UI.WebControls.Repeater rpt_viewtop12courseslist;
        protected global::System.Web.UI.WebControls.HiddenField hfcategory;
        protected global::System.Web.UI.WebControls.HiddenField hfsorting;
        protected global::System.Web.UI.WebControls.HiddenField hfcolor;
    }
}
