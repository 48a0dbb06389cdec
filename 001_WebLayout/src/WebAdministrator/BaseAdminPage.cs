/*
 * Gives administration pages a common base: before the page builds, it appends three stylesheet
 * links to a literal named "HeaderFiles" in the master page, and on a first (non-postback) load it
 * adds keywords and description meta tags to the header from two settable properties. Stylesheet
 * paths gain an extra "../" when the request path contains "accounts". Derived pages should set
 * the meta properties before OnLoad adds the tags.
 */
namespace WebAdministrator
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// This will be the base page for every
    /// administration page
    /// </summary>
    public class BaseAdminPage : System.Web.UI.Page
    {
        private string _sMetaDescription;
        private string _sMetaKeywords;

        private void Page_PreInit(object sender, EventArgs e)
        {
            PreRequisitesFiles();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Calling the base first raises Load, so a derived page's Load handlers can still set
            // the meta properties before the tags are built.
            base.OnLoad(e);
            if (!IsPostBack)
            {
                PageHeaderTags();
            }
        }

        private void PageHeaderTags()
        {
            HtmlMeta meta;

            // Each tag is added only when its property is not null or empty.
            if (!string.IsNullOrEmpty(BaseMetaKeywords))
            {
                meta = new HtmlMeta();
                meta.Name = "keywords";
                meta.Content = BaseMetaKeywords;
                this.Header.Controls.Add(meta);
            }
            if (!string.IsNullOrEmpty(BaseMetaDescription))
            {
                meta = new HtmlMeta();
                meta.Name = "description";
                meta.Content = BaseMetaDescription;
                this.Header.Controls.Add(meta);
            }
        }

        private void PreRequisitesFiles()
        {

            Literal l;
            // Needs a master page, and the cast needs HeaderFiles to be a Literal if it exists.
            l = (Literal)(this.Page.Master.FindControl("HeaderFiles"));
            if (l != null)
            {
                Literal l1 = l;
                // Appends to the existing text, keeping whatever the master already put there.
                l1.Text = l1.Text + @"<link rel='stylesheet' href='" + GetCurrentPath() + @"../css/960.css' type='text/css' media='screen' charset='utf-8' />
                            <link rel='stylesheet' href='" + GetCurrentPath() + @"../css/template.css' type='text/css' media='screen' charset='utf-8' />
                            <link rel='stylesheet' href='" + GetCurrentPath() + @"../css/colour.css' type='text/css' media='screen' charset='utf-8' />
                            ";
            }
        }

        public string GetCurrentPath()
        {
            // Case-insensitive substring match: "/Admin/Accounts/Edit.aspx" gives "../", making
            // links "../../css/960.css"; other paths give "../css/960.css".
            string currentPath = Request.Url.AbsolutePath.ToLower().Contains("accounts") ? "../" : "";
            return currentPath;
        }

        public string BaseMetaDescription
        {
            get
            {
                return _sMetaDescription;
            }
            set
            {
                _sMetaDescription = value;
            }
        }

        public string BaseMetaKeywords
        {
            get
            {
                return _sMetaKeywords;
            }
            set
            {
                _sMetaKeywords = value;
            }
        }
    }
}
