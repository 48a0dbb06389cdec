namespace TaldaNex
{
    public partial class Default1
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewtop6courseslist;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewtop6courseslistnone;
        protected global::System.Web.UI.WebControls.Repeater rpt_viewtopcourseslist;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl first_disc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl first_tutor_name;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl first_city;
        protected global::System.Web.UI.HtmlControls.HtmlImage first_tutor_img;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl second_disc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl second_tutor_name;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl second_city;
        protected global::System.Web.UI.HtmlControls.HtmlImage second_tutor_img;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl third_disc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl third_tutor_name;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl third_city;
        protected global::System.Web.UI.HtmlControls.HtmlImage third_tutor_img;
    }
}
