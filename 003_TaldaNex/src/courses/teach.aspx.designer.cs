namespace TaldaNex.courses
{
    public partial class teach
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl first_disc;
        protected global::System.Web.UI.HtmlControls.HtmlImage first_tutor_img;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl first_tutor_name;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl first_city;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl second_disc;
        protected global::System.Web.UI.HtmlControls.HtmlImage second_tutor_img;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl second_tutor_name;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl second_city;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl third_disc;
        protected global::System.Web.UI.HtmlControls.HtmlImage third_tutor_img;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl third_tutor_name;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl third_city;
    }
}
