/*
 * Base page for the admin screens that adds shared stylesheet links and meta tags. In PreInit it
 * appends three stylesheet links to a "HeaderFiles" Literal on the master page, if one exists. In
 * Load, on the first request only, it turns BaseMetaKeywords and BaseMetaDescription into meta
 * tags in the page head. Derived pages set those properties in their own Page_Load.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WebAdministrator
{
    /// <summary>
    /// BaseAdminPage is the base class for the .Net Web Form pages of the administration section.
    /// It adds the meta tags and the shared stylesheet links to the page.
    /// </summary>
    public class BaseAdminPage : System.Web.UI.Page
    {

        public string BaseMetaDescription { get { return _baseMetaDescription; } set { _baseMetaDescription = value; } }
        public string BaseMetaKeywords { get { return _baseMetaKeywords; } set { _baseMetaKeywords = value; } }

        private string _baseMetaDescription;
        private string _baseMetaKeywords;
        private void Page_PreInit(object sender, EventArgs e)
        {
            PreRequisitesFiles();
        }
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises the Load event, so a derived Page_Load runs first and the meta
            // properties it sets are ready for PageHeaderTags.
            base.OnLoad(e);
            if (!IsPostBack)
            {
                PageHeaderTags();
            }
        }

        private void PageHeaderTags()
        {
            HtmlMeta meta;
            // A null or empty value adds no tag.
            if (!String.IsNullOrEmpty(BaseMetaKeywords))
            {
                meta = new HtmlMeta();
                meta.Name = "keywords";
                meta.Content = BaseMetaKeywords;
                Header.Controls.Add(meta);
            }

            if (!String.IsNullOrEmpty(BaseMetaDescription))
            {
                meta = new HtmlMeta();
                meta.Name = "description";
                meta.Content = BaseMetaDescription;
                Header.Controls.Add(meta);
            }
        }

        #region METHODS
        private void PreRequisitesFiles()
        {
            // If the master page has no "HeaderFiles" control, FindControl returns null and no
            // links are added. The links are appended, so any existing text stays in place.
            Literal lit = (Literal)this.Page.Master.FindControl("HeaderFiles");
            if (lit != null)
            {
                Literal litAs = (Literal)lit;
                litAs.Text = litAs.Text + @"<link rel='stylesheet' href='" + GetCurrentPath() + @"../css/960.css' type='text/css' media='screen' charset='utf-8' />
                            <link rel='stylesheet' href='" + GetCurrentPath() + @"../css/template.css' type='text/css' media='screen' charset='utf-8' />
                            <link rel='stylesheet' href='" + GetCurrentPath() + @"../css/colour.css' type='text/css' media='screen' charset='utf-8' />
                            ";
            }
        }

        public string GetCurrentPath()
        {
            // A path containing "accounts", in any case, gets an extra "../". The links then
            // become "../../css/960.css" on those pages and "../css/960.css" everywhere else.
            String currentpath = (Request.Url.AbsolutePath.ToLower().Contains("accounts") ? "../" : "");
            return currentpath;
        }

        #endregion METHODS

    }
}
