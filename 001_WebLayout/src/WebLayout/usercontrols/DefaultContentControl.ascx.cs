/*
 * Fills the home page from one BLPage.GetPage call for "homepage", reading the DataSet by table
 * position. Tables 0 to 6 hold the category menu, suppliers, buyers, hot, featured, spotlight and
 * sponsored products. Each loader checks the table count first, so a shorter DataSet leaves the
 * later repeaters unbound. The menu and sponsored repeaters are found above this control through
 * Parent.Parent. SetupSEO then writes the title, meta tags and footer marquee through the master
 * page. ToSeoFriendly and DoSubString are public text helpers.
 */
using B2BBLFE.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WebLayout.usercontrols
{
    public class DefaultContentControl : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Repeater rptSuppliers;
        protected System.Web.UI.WebControls.Repeater rptBuyers;
        protected System.Web.UI.WebControls.Repeater rptHotProducts;
        protected System.Web.UI.WebControls.Repeater rptFeaturedProducts;
        protected System.Web.UI.WebControls.Repeater rptSpotlightsProducts;

        #region Global Variables

        BLPage blPage = null;
        /// <summary>
        /// Page key passed to GetPage to fetch the home page content.
        /// </summary>
        string pagename = "homepage";

        #endregion

        #region Life Cycle Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadData();
            }
        }

        #endregion

        #region User Defined Function

        /// <summary>
        /// Load HomePage content
        /// </summary>
        private void LoadData()
        {
            blPage = new BLPage();
            DataSet ds = blPage.GetPage(pagename);
            LoadMenuCategories(ds);
            LoadHotProducts(ds);
            LoadFeaturedProducts(ds);
            LoadSpotlightProducts(ds);
            LoadSponsoredProducts(ds);
            LoadBuyers(ds);
            LoadSuppliers(ds);
            
            //===========SEO===========
            SetupSEO();
        }

        private void SetupSEO()
        {
            string pageTitle = string.Empty;
            string metaDesc = string.Empty;
            string metaKeyWord = string.Empty;
            pageTitle = "TalviVia - Manufactures | Suppliers | Exporters | Importers Online Business Directory.";
            metaKeyWord = "exporters, importers, exporters directory, manufacturers directory, b2b portal, talvivia, online b2b marketplace, export import, market, b2b, online guide, b2b directory, yellow pages, free buyers suppliers directory, importers, buyers, business 2 business marketplace, textiles, free b2b marketplace, b2b website, b2b e-commerce, electronic trade & commerce, b2b e marketplace, business people, manufacturers in world wide, business to business website, e-commerce website, electronic trade and commerce, service providers, directory, free suppliers & manufacturers directory";
            metaDesc = "Find here quality products, trade leads, manufacturers, suppliers, exporters & international buyers. Largest free online B2B business directory & yellow page with listing Indian & International companies. Trade with reliable suppliers, buyers, exporters, importers and get assist from experience business people.";

            //========Home Page Meta=========
            Literal ltctrlMetaTags;
            // The title and meta texts are fixed strings appended to the master page's literal as
            // they are, so tags already in it stay. Nothing is written when the literal is
            // missing.
            ltctrlMetaTags = (Literal)this.Page.Master.FindControl("ltctrlMetaTags");
            if (ltctrlMetaTags != null)
            {
                this.Page.Master.Page.Title = pageTitle;
                ltctrlMetaTags.Text = ltctrlMetaTags.Text + "<meta name ='keywords' content='" + metaKeyWord + "' />";
                ltctrlMetaTags.Text = ltctrlMetaTags.Text + "<meta name ='description' content='" + metaDesc + "' />";
            }
            //===========Footer Modify==========
            Control MasterFooter1;
            HtmlGenericControl divMarqueeText = null;
            MasterFooter1 = this.Page.Master.FindControl("MasterFooter1");
            if (MasterFooter1 != null)
            {
                divMarqueeText = (HtmlGenericControl)MasterFooter1.FindControl("divMarqueeText");
            }
            // The default marquee text is written only when the footer's text is empty, so text
            // set elsewhere is kept.
            if (divMarqueeText.InnerText.Length == 0)
                divMarqueeText.InnerHtml = "Welcome to TALVIVIA - Find Manufacturers, Suppliers, Exporters Directory of India, China, Japan, South Korea, USA, UK, Australia, Germany, France, Italy, Netherlands, Russia, Canada and all other Countries.";

        }

        private void LoadSuppliers(DataSet ds)
        {
            if (ds.Tables.Count > 1)
            {
                rptSuppliers.DataSource = ds.Tables[1].DefaultView;
                rptSuppliers.DataBind();
            }
        }

        private void LoadBuyers(DataSet ds)
        {
            if (ds.Tables.Count > 2)
            {
                rptBuyers.DataSource = ds.Tables[2].DefaultView;
                rptBuyers.DataBind();
            }
        }

        private void LoadHotProducts(DataSet ds)
        {
            if (ds.Tables.Count > 3)
            {
                rptHotProducts.DataSource = ds.Tables[3].DefaultView;
                rptHotProducts.DataBind();
            }
        }

        private void LoadFeaturedProducts(DataSet ds)
        {
            if (ds.Tables.Count > 4)
            {
                rptFeaturedProducts.DataSource = ds.Tables[4].DefaultView;
                rptFeaturedProducts.DataBind();
            }
        }

        private void LoadSpotlightProducts(DataSet ds)
        {
            if (ds.Tables.Count > 5)
            {
                rptSpotlightsProducts.DataSource = ds.Tables[5].DefaultView;
                rptSpotlightsProducts.DataBind();
            }
        }

        private void LoadSponsoredProducts(DataSet ds)
        {
            if (ds.Tables.Count > 6)
            {
                // This repeater lives outside this control; if it is not found, table 6 is
                // ignored.
                Repeater rptSponsoredProducts = (Repeater)this.Parent.Parent.FindControl("rptSponsoredProducts");
                if (rptSponsoredProducts != null)
                {
                    rptSponsoredProducts.DataSource = ds.Tables[6].DefaultView;
                    rptSponsoredProducts.DataBind();
                }
            }
        }

        private void LoadMenuCategories(DataSet ds)
        {
            //============LOAD MAIN CATEGORY MENU============
            Control ctlHomeMenu = (Control)this.Parent.Parent.FindControl("CategoryMenu1");
            // CategoryMenu1 is found two levels up and rptMenu inside it. Table 0 is bound only
            // when it exists.
            if (ctlHomeMenu != null)
            {
                Repeater rptMenu = (Repeater)ctlHomeMenu.FindControl("rptMenu");
                if (ds.Tables.Count > 0)
                {
                    rptMenu.DataSource = ds.Tables[0].DefaultView;
                    rptMenu.DataBind();
                }
            }
        }

        /// <summary>
        /// Builds a URL slug: lowercased runs of word characters joined by hyphens, stopping at the
        /// first word that would push the length past maxLength. A first word longer than maxLength
        /// is cut to it. For "Red Cotton Shirts" and 12: red- (4), then 4+6=10 fits and gives
        /// red-cotton- (11). Then 11+6 is over 12, so the result is red-cotton.
        /// </summary>
        public string ToSeoFriendly(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder sb = new StringBuilder("");
            bool skip = false;

            while (m.Success && !skip)
            {
                if ((sb.Length + m.Value.Length) > maxLength)
                {
                    skip = true;
                    if (sb.Length == 0) sb.Append(m.Value.Substring(0, maxLength));
                }
                else sb.Append(m.Value + "-");
                m = m.NextMatch();
            }
            // Every appended word carries a hyphen, so the last one is dropped here; a lone cut
            // first word has none.
            if (sb.Length > 0 && sb[sb.Length - 1] == '-') sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

        /// <summary>
        /// Strings at or under substringLength come back unchanged. Longer ones are cut to that
        /// length, trimmed and given "...", then cut again at the last space when there is one. For
        /// example, ("hello world", 8) gives "hello wo..." and then "hello".
        /// </summary>
        public string DoSubString(string strFullName, int substringLength)
        {
            if (strFullName.Length > substringLength)
            {
                string retVal = strFullName.Substring(0, substringLength).Trim() + "...";
                if (retVal.LastIndexOf(" ") < 0) return retVal;
                return retVal.Substring(0, retVal.LastIndexOf(" "));
            }
            return strFullName;
        }
        #endregion
    }
}
