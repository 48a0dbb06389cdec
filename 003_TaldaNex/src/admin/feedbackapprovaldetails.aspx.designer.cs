namespace TaldaNex.admin
{
    public partial class feedbackapprovaldetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor feedbackprev;
        protected global::System.Web.UI.WebControls.Image imguser;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CommentedBy;
        protected global::System.Web.UI.WebControls.Label lblfeddbacktype;
        protected global::System.Web.UI.WebControls.Label feedbacktype;
        protected global::System.Web.UI.WebControls.Label lbldescription;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ApproveReject;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
    }
}
