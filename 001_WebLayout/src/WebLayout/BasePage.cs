/*
 * Base page that adds meta keyword and description tags to the page head from its properties and
 * exposes the site name from appSettings.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;


namespace WebLayout
{
    public class BasePage : System.Web.UI.Page
    {
        string _metakeywords;
        string _metadescription;
        string _pageTitle;

        /// <summary>
        /// This property will return Page title
        /// </summary>
        public string PageTitle
        {
            get { return _pageTitle; }
            set { _pageTitle = value; }
        }

        /// <summary>
        /// This property will return Page tags
        /// </summary>
        public string PageMetaKeywords
        {
            get { return _metakeywords; }
            set { _metakeywords = value; }
        }

        /// <summary>
        /// This property will return Page tags
        /// </summary>
        public string PageMetaDescription
        {
            get { return _metadescription; }
            set { _metadescription = value; }
        }

        /// <summary>
        /// This property will return web site name
        /// </summary>
        public string WebsiteName
        {
            // The "websitename" key must exist in appSettings, or ToString on the missing value
            // throws.
            get { return ConfigurationManager.AppSettings["websitename"].ToString(); }
        }

        /// <summary>
        /// The tag checks run before base.OnLoad, and the page's Load handlers run inside
        /// base.OnLoad, so the values must be set earlier, e.g. in OnInit; an empty value adds no
        /// tag. Header needs a head element with runat="server".
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!string.IsNullOrEmpty(PageMetaKeywords))
            {
                HtmlMeta meta = new HtmlMeta();
                meta.Name = "hellow keywords";
                meta.Content = PageMetaKeywords;
                Header.Controls.Add(meta);
            }
            if (!string.IsNullOrEmpty(PageMetaDescription))
            {
                HtmlMeta meta = new HtmlMeta();
                meta.Name = "hool description";
                meta.Content = PageMetaDescription;
                Header.Controls.Add(meta);
            }

            base.OnLoad(e);
        }
    }
}
