namespace WebAdministrator.Authenticated
{
    public partial class ProductLongDesc
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLongDescription;
        protected global::System.Web.UI.WebControls.Label lblMessage_LongDesc;
        protected global::CKEditor.NET.CKEditorControl txtLongDescription;
        protected global::System.Web.UI.WebControls.Button btnSubmitLongDesc;
    }
}
