namespace TaldaNex.admin
{
    public partial class CourseReviewAprrovalDetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor courseref;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CourseNamehead;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CourseName;
        protected global::System.Web.UI.WebControls.Label lbl_description;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Ratings;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CommentedBy;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
    }
}
