/*
 * Product detail page. On first load it takes a product id from the pid or sid query value and
 * loads product, company and category data as one DataSet. It writes that data into page elements
 * as HTML, and sets the breadcrumb, title, meta tags and footer text on the master page. Which
 * query key is present also chooses the jQuery tab shown first. The send button fills an HTML mail
 * template and mails the supplier found by GetSupplierContactDetail. ToSeoFriendly and DoSubString
 * are string helpers used for link slugs and truncation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using B2BPropLayer.Classes;
using System.Data;
using B2BBLFE.Classes;
using System.Text;
using System.Net.Mail;
using System.Net.Mime;
using System.IO;
using System.Text.RegularExpressions;

namespace WebLayout
{
    public partial class productdetail : BasePage
    {
        /// <summary>
        /// Created anew in LoadDefaultData and in the send handler, since page instances do not
        /// survive between requests.
        /// </summary>
        BLProduct blProduct = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.LoadDefaultData();
            }
        }
        private void LoadDefaultData()
        {
            blProduct = new BLProduct();
            int RequestProductId = 0;
            // A missing or non-numeric id parses to 0. The check below then skips all loading, so
            // the page renders without product data.
            bool result = int.TryParse(GetRequestProductId(), out RequestProductId);
            if (RequestProductId > 0)
            {
                // Table 0 is the product with its company profile, table 1 is the category chain
                // used for the breadcrumb, and an optional table 2 holds the long description.
                DataSet ds = blProduct.GetProductDetailsWithCompanyProfile(RequestProductId);
                lblSupplierFromContactEmail.Text = HttpContext.Current.User.Identity.Name;
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // The product name is HTML-encoded, so characters such as < show as text.
                    divProductTitle.InnerHtml = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["ProductName"].ToString());
                    // Both URLs request the same file through ImageHandler.ashx and differ only in
                    // size: 200x200 for the visible image and 400x400 for data-zoom-image. For
                    // example, PrimaryPhoto "a.jpg" with RandomId "x7" gives
                    // /ImageHandler.ashx?file=a.jpg&file_location=/Uploads/x7/ProductImages&h=200&w=200.
                    String strThumbnailImagePath = "/ImageHandler.ashx?file=" + ds.Tables[0].Rows[0]["PrimaryPhoto"].ToString() + "&file_location=/Uploads/" + ds.Tables[0].Rows[0]["RandomId"].ToString() + "/ProductImages&h=200&w=200";
                    String strNormalImagePath = "/ImageHandler.ashx?file=" + ds.Tables[0].Rows[0]["PrimaryPhoto"].ToString() + "&file_location=/Uploads/" + ds.Tables[0].Rows[0]["RandomId"].ToString() + "/ProductImages&h=400&w=400";
                    divZoomBox.InnerHtml = "<img id=\"zoom_01\"  src=\"" + strThumbnailImagePath + "\" alt=\"\" data-zoom-image=\"" + strNormalImagePath + "\" />";
                    // The href is the slug of CompanyMiniWebName, so "Acme Tools" becomes
                    // "acme-tools", opened in a new tab.
                    divCompanyName.InnerHtml = "<a href='" + ToSeoFriendly(ds.Tables[0].Rows[0]["CompanyMiniWebName"].ToString(), 1000) + "' target='_blank'>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["CompanyName"].ToString()) + "</a>";
                    divCompanyIntroduction.InnerHtml = ds.Tables[0].Rows[0]["CompanyIntroduction"].ToString();                    
                    divCountry.InnerHtml = "[" + ds.Tables[0].Rows[0]["CityName"].ToString() + ", " + ds.Tables[0].Rows[0]["StateName"].ToString() + ", (" + ds.Tables[0].Rows[0]["CountryName"].ToString() + ")] <img src='/ImageHandler.ashx?file=" + ds.Tables[0].Rows[0]["Flagname"].ToString() + "&file_location=/countryflags&h=20&w=32' alt='" + ds.Tables[0].Rows[0]["countryName"].ToString() + "' title='" + ds.Tables[0].Rows[0]["countryName"].ToString() + "' idth='32px' height='20px' class='smallimg' />";
                    divOnlineShowroom.InnerHtml = ds.Tables[0].Rows[0]["TotalProductsCount"].ToString()+" Products";
                    divBusinessType.InnerHtml = ds.Tables[0].Rows[0]["BusinessTypeName"].ToString();
                    divToSupplierInfo.InnerHtml = "<img src='" + ds.Tables[0].Rows[0]["MyPhoto"].ToString() + "' height='70' width='70' style='float:left; padding:5px;border:1px solid #d5d5d5;background-color:#d2d2d2;' /> <div style='height:15px;margin-top:30px; text-align:left;width:500px;float:left;color:#32db2d;'>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["FullName"].ToString()) + "</div>";
                    // Tables[1] is passed without a count check, so it must exist whenever table 0
                    // has a row. Lower-case names such as "productname" still resolve, because a
                    // DataRow column lookup falls back to a case-insensitive match.
                    PageNavigationLinkBuild(ds.Tables[1], ds.Tables[0].Rows[0]["productname"].ToString(), ds.Tables[0].Rows[0]["cityName"].ToString(), ds.Tables[0].Rows[0]["StateName"].ToString(), ds.Tables[0].Rows[0]["countryName"].ToString());
                    if (ds.Tables.Count > 2)
                    {
                        if (ds.Tables[2].Rows.Count > 0)
                        {
                            divProductDetailDescription.InnerHtml = ds.Tables[2].Rows[0]["LongDescription"].ToString();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// pid takes priority over sid, and each registers a script that opens tab 0 or tab 1. When
        /// neither is present it returns "0". Both registrations share one type and empty key, so a
        /// second call in the same request adds nothing. The send handler calls this again because
        /// postbacks skip LoadDefaultData, which would otherwise register the tab script.
        /// </summary>
        private string GetRequestProductId()
        {
            if (Request.QueryString["pid"] != null)
            {
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script type='text/javascript'>  $(document).ready(function () { $(\"#tabs-product-detail\").tabs({ selected:0 });}); </script>");
                return Request.QueryString["pid"].ToString();
            }
            else
            {
                if (Request.QueryString["sid"] != null)
                {
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script type='text/javascript'> $(document).ready(function(){$(\"#tabs-product-detail\").tabs({ selected: 1 });}); </script>");
                    return Request.QueryString["sid"].ToString();
                }
                return "0";
            }
        }
        /// <summary>
        /// Builds title, keywords and description text from the product and location names, and a
        /// breadcrumb from row 0 of the category table. It writes these into master-page controls
        /// looked up by id; a control that is not found is skipped.
        /// </summary>
        private void PageNavigationLinkBuild(DataTable dataTable, string productname, String cityname, String statename, String countryname)
        {
            String strMetaTitle = "TalviVia.com";

            String strMetaTitleFinal = String.Empty;
            String strMetaKeywordsFinal = String.Empty;
            String strMetaDescriptionFinal = String.Empty;
            // For example, product "Valves" in Pune, Maharashtra, India gives a title starting
            // "Valves, Valves Products, Valves Manufactures" and ending "in Pune, Maharashtra,
            // India".
            strMetaTitleFinal = productname + ", "+productname+" Products, "+productname+" Manufactures, "+productname+" Suppliers and Exporters Directory in " + cityname + ", " + statename + ", " + countryname;
            strMetaKeywordsFinal = productname + ", " + productname + " Products, " + productname + " Manufactures, " + productname + " Suppliers, " + productname + " Exporters  in " + cityname + ", " + statename + ", " + countryname;
            strMetaDescriptionFinal = productname + ", Find Quality " + productname + " Products, " + productname + " Manufactures, " + productname + " in " + cityname + ", " + statename + ", " + countryname + " Suppliers and Exporters at " + strMetaTitle;
            List<ListItem> lstListItem = new List<ListItem>();
            // Levels are collected leaf first (node, up1, up2, up3), and a level whose name is
            // empty is left out.
            if (dataTable.Rows[0]["node_name"].ToString() != String.Empty)
            {
                lstListItem.Add(new ListItem(dataTable.Rows[0]["node_name"].ToString(), dataTable.Rows[0]["node_recID"].ToString()));
            }
            if (dataTable.Rows[0]["up1_name"].ToString() != String.Empty)
            {
                lstListItem.Add(new ListItem(dataTable.Rows[0]["up1_name"].ToString(), dataTable.Rows[0]["up1_recID"].ToString()));
            }
            if (dataTable.Rows[0]["up2_name"].ToString() != String.Empty)
            {
                lstListItem.Add(new ListItem(dataTable.Rows[0]["up2_name"].ToString(), dataTable.Rows[0]["up2_recID"].ToString()));
            }
            if (dataTable.Rows[0]["up3_name"].ToString() != String.Empty)
            {
                lstListItem.Add(new ListItem(dataTable.Rows[0]["up3_name"].ToString(), dataTable.Rows[0]["up3_recID"].ToString()));
            }
            string strCategoryLinkBuild = "";
            int i = 1;

            // The loop walks backwards, so the crumbs run from the top category down to the leaf.
            // For example, node "Pumps" (id 12) with up1 "Machinery" (id 3) gives
            // "machinery-rid1-3.html" and then "pumps-rid2-12.html", so rid counts depth from the
            // top.
            for (int startIndex = lstListItem.Count - 1; startIndex >= 0; startIndex--)
            {
                strCategoryLinkBuild = strCategoryLinkBuild + " <span class='page_nav_seperator'>&nbsp;&nbsp;</span> <a href='" + ToSeoFriendly(lstListItem[startIndex].Text + "-rid" + i + "-" + lstListItem[startIndex].Value, 1000) + ".html'>" + lstListItem[startIndex].Text + "</a>";
                i++;
            }
            HtmlGenericControl hyperLink = ((HtmlGenericControl)Page.Master.FindControl("span_navigation"));
            if (hyperLink != null)
                hyperLink.InnerHtml = "You're here : <a href='/'>Home</a> " + strCategoryLinkBuild + " <span class='page_nav_seperator'>&nbsp;&nbsp;</span> " + HttpUtility.HtmlEncode(DoSubString(productname, 93));
            Literal ltctrlMetaTags = ((Literal)Page.Master.FindControl("ltctrlMetaTags"));
            if (ltctrlMetaTags != null)
            {
                // The title is set only when the meta literal exists on the master.
                Page.Master.Page.Title = strMetaTitleFinal;
                // Tags are appended to the literal's existing text, so any meta tags it already
                // holds are kept.
                ltctrlMetaTags.Text = ltctrlMetaTags.Text + "<meta name ='keywords' content='" + HttpUtility.HtmlAttributeEncode(strMetaKeywordsFinal) + "' />";
                ltctrlMetaTags.Text = ltctrlMetaTags.Text + "<meta name ='description' content='" + HttpUtility.HtmlAttributeEncode(strMetaDescriptionFinal) + "' />";
            }
            // The marquee div sits inside the footer user control, so it is found through that
            // control. Its text is replaced with the keywords only when it is empty.
            Control c = Page.Master.FindControl("MasterFooter1");
            HtmlGenericControl divMarqueeText = null;
            if (c != null)
            {

                divMarqueeText = (HtmlGenericControl)c.FindControl("divMarqueeText");
            }
            if (divMarqueeText.InnerText.Length == 0)
                divMarqueeText.InnerHtml = strMetaKeywordsFinal;
        }
        /// <summary>
        /// Lower-cases the title, keeps only runs of word characters (letters, digits, underscore)
        /// and joins them with hyphens, stopping before the first word that would exceed maxLength.
        /// For example, "Steel Pipes &amp; Tubes" gives "steel-pipes-tubes" with 1000. With
        /// maxLength 8, "steel-" has length 6, and 6 + 5 &gt; 8 stops the loop, giving "steel".
        /// </summary>
        public string ToSeoFriendly(string title, int maxLength)
        {
            Match regExpMatches = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder sbTitle = new StringBuilder("");
            bool cut = false;

            while (regExpMatches.Success && !cut)
            {
                if (sbTitle.Length + regExpMatches.Value.Length <= maxLength)
                {
                    sbTitle.Append(regExpMatches.Value + "-");
                }
                else
                {
                    cut = true;

                    // When the very first word is already too long, it is cut to maxLength
                    // characters instead of returning an empty string.
                    if (sbTitle.Length == 0)
                        sbTitle.Append(regExpMatches.Value.Substring(0, maxLength));
                }
                // Get next
                regExpMatches = regExpMatches.NextMatch();
            }

            // Removes the hyphen left after the last appended word. A title with no word
            // characters returns an empty string.
            if (sbTitle.Length > 0 && sbTitle[sbTitle.Length - 1] == '-')
                sbTitle.Remove(sbTitle.Length - 1, 1);
            return sbTitle.ToString();
        }
        /// <summary>
        /// For example, a 100-character name with substringLength 93 becomes its first 93
        /// characters, with trailing spaces trimmed, plus "...". Names of 93 characters or fewer
        /// come back unchanged.
        /// </summary>
        public string DoSubString(string strFullName, int substringLength)
        {
            if (strFullName.Length > substringLength)
            {
                return strFullName.Substring(0, substringLength).Trim() + "...";
            }
            else
            {
                return strFullName;
            }
        }

        /// <summary>
        /// Reads the template from disk on each click and looks up the supplier by the same pid or
        /// sid value. Unlike LoadDefaultData, Convert.ToInt32 here throws on a non-numeric id
        /// instead of falling back to 0.
        /// </summary>
        protected void btnProductDetailSend_Click(object sender, EventArgs e)
        {
            string strBaseMail = "http://" + Request.Url.Authority;
            string strProductMessageTemplatePath = Server.MapPath("/MailTemplates/product-detail-send-message.htm");
            string strMessageTemplate = System.IO.File.ReadAllText(strProductMessageTemplatePath);
            int iProductRequestId = 0;
            if (Request.QueryString["pid"] != null)
            {
                iProductRequestId = Convert.ToInt32(Request.QueryString["pid"].ToString());
            }
            else if (Request.QueryString["sid"] != null)
            {
                iProductRequestId = Convert.ToInt32(Request.QueryString["sid"].ToString());
            }
            blProduct = new BLProduct();
            DataSet ds = blProduct.GetSupplierContactDetail(iProductRequestId);
            // An empty first table means no supplier was found, and then nothing is sent or shown.
            if (ds.Tables[0].Rows.Count > 0)
            {
                String fullName = ds.Tables[0].Rows[0]["Full_Name"].ToString();
                String toMailAddress = ds.Tables[0].Rows[0]["Email_Id"].ToString();
                // Replace swaps every occurrence of each token. Image URLs are made absolute with
                // the request's host so they resolve outside the site.
                strMessageTemplate = strMessageTemplate.Replace("@WEB_LOGO", strBaseMail + "/images/general/logo.png");
                strMessageTemplate = strMessageTemplate.Replace("@TOP_MENU_SEPERATOR", strBaseMail + "/MailTemplates/mailtemplate-images/circle.png");
                // The supplier name and the visitor's message are HTML-encoded because the mail
                // body is sent as HTML.
                strMessageTemplate = strMessageTemplate.Replace("@SUPPLIER_NAME", HttpUtility.HtmlEncode(fullName));
                strMessageTemplate = strMessageTemplate.Replace("@BOX_MESSAGE", HttpUtility.HtmlEncode(txtProductDetailMessageBody.Text));
                strMessageTemplate = strMessageTemplate.Replace("@FACEBOOK_ACCOUNT_ICON", strBaseMail + "/MailTemplates/mailtemplate-images/facebook.png");
                GetRequestProductId();
                try
                {
                    // The address the visitor typed becomes the From address. Only SmtpException
                    // is caught here; on failure the fields keep their text so the visitor can
                    // retry.
                    SendMessage(txtSupplierFromContactEmail.Text, toMailAddress, "Product Enquiry from TalviVia.com web site", strMessageTemplate);
                    divMailSuccess.InnerHtml = "Message has been sent.";
                    txtSupplierFromContactEmail.Text = string.Empty;
                    txtProductDetailMessageBody.Text = string.Empty;
                }
                catch (SmtpException)
                {
                    divMailSuccess.InnerHtml = "Message could not be sent. Please try again later.";
                }
            }
        }
        /// <summary>
        /// Builds a UTF-8 HTML message to the given recipient with a fixed Bcc, and sends it with
        /// SMTP settings set here and then passed through MailSettings.Apply. The fixed account
        /// only signs in to the server; From is the caller's address.
        /// </summary>
        private void SendMessage(string _fromMailAddress, string _toMailAddress, string _subjectText, string _mailBodyMessage)
        {
            String strFromMailAddress = "info@mailhost.example";
            String strToMailAddress = _toMailAddress;
            MailMessage mMailMessage = new MailMessage();
            mMailMessage.To.Add(strToMailAddress);
            mMailMessage.Bcc.Add("archive@mailhost.example");
            mMailMessage.From = new System.Net.Mail.MailAddress(_fromMailAddress, "", System.Text.Encoding.UTF8);
            mMailMessage.Subject = _subjectText;
            mMailMessage.SubjectEncoding = System.Text.Encoding.UTF8;
            mMailMessage.Body = _mailBodyMessage;
            mMailMessage.BodyEncoding = System.Text.Encoding.UTF8;
            mMailMessage.IsBodyHtml = true;
            mMailMessage.Priority = MailPriority.Normal;
            SmtpClient smtp = new SmtpClient();
            smtp.Credentials = new System.Net.NetworkCredential(strFromMailAddress, "<SMTP_PASSWORD>");
            smtp.Port = 25;
            smtp.Host = "mail.mailhost.example";
            smtp.EnableSsl = false;
            MailSettings.Apply(smtp);
            try
            {
                smtp.Send(mMailMessage);
            }
            catch (System.Exception ex)
            {
                System.Exception eMail = ex;
                // The bare throw rethrows the original exception with its stack, so the caller's
                // SmtpException handler still receives it.
                throw;
            }
        }
    }
}
