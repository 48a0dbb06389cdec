// Stand-in for CKEditor.NET's CKEditorControl (a third-party WYSIWYG server control that is not on
// NuGet). It keeps only the members the WebAdministrator pages call: it is a TextBox (the pages cast
// it to one), rendered as a multi-line text area whose text posts back, and it carries a `config`
// whose toolbar the pages set. No editor script is emitted: the text area is edited as plain text.
namespace CKEditor.NET
{
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class CKEditorConfig
    {
        public object[] toolbar { get; set; }
    }

    [ToolboxData("<{0}:CKEditorControl runat=server></{0}:CKEditorControl>")]
    public class CKEditorControl : TextBox
    {
        private readonly CKEditorConfig _config = new CKEditorConfig();

        public CKEditorControl()
        {
            this.TextMode = TextBoxMode.MultiLine;
            this.Rows = 10;
            this.Columns = 80;
        }

        public CKEditorConfig config
        {
            get { return _config; }
        }
    }
}
