/*
 * Renders the contact page of a member's mini website and sends a visitor's message to that
 * member. On first load, LoadData reads the member key from the miniwebname query value and
 * fetches a data set: table 0 is the profile row, table 1 the products and table 2 the contacts.
 * It writes these into this control and into controls of the hosting page found two parents up.
 * PageNavigationLinkBuild sets the page title and meta tags from the same profile row. The send
 * button fills an HTML mail template and hands it to SendMessage, which throws on failure so the
 * handler can report it.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.IO;
namespace MiniWebSites.UserControls
{
    public partial class MiniWebWUContactus : System.Web.UI.UserControl
    {
        /// <summary>
        /// Created anew in LoadData and in the send handler, so nothing carries over between
        /// requests.
        /// </summary>
        private B2BBLFE.Classes.BLMiniWebPage blMiniWebPage = null;

        /// <summary>
        /// Data is loaded only on the first request, not on postbacks such as the send click.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadData();
            }
        }
        private void LoadData()
        {
          
            // Without a miniwebname query value nothing is loaded and the page keeps its markup
            // defaults.
            if (Request.QueryString["miniwebname"] != null)
            {
                #region Mini Website Profile

                blMiniWebPage = new B2BBLFE.Classes.BLMiniWebPage();

                string emailId = Request.QueryString["miniwebname"].ToString();
                // The query value is the lookup key; each of the three tables is used only when it
                // is present.
                DataSet dsminiWebsitePage = blMiniWebPage.GetPage(emailId, "contactus");
                if (dsminiWebsitePage.Tables.Count > 0)
                {
                    if (dsminiWebsitePage.Tables[0].Rows.Count > 0)
                    {
                        // These controls belong to the hosting page two levels above this control;
                        // each as-cast gives null when the control is missing or of another type.
                        HtmlImage img = this.Parent.Parent.FindControl("imgCompanyLogo") as HtmlImage;
                        HtmlGenericControl divcompanyname = this.Parent.Parent.FindControl("divCompanyName") as HtmlGenericControl;
                        HtmlGenericControl MembershipYear_Div = this.Parent.Parent.FindControl("MembershipYear_Div") as HtmlGenericControl;

                        // The supplier photo and name box is filled only when the logo image is
                        // found.
                        if (img != null)
                        {
                            img.Src = "/Uploads/" + dsminiWebsitePage.Tables[0].Rows[0]["RandomId"].ToString() + "/CompanyLogo/" + dsminiWebsitePage.Tables[0].Rows[0]["CompanyLogo"].ToString();


                            // The photo URL and the trimmed full name are HTML-encoded before they
                            // are placed inside the markup.
                            divToSupplierInfo.InnerHtml= "<img src='" + HttpUtility.HtmlEncode(dsminiWebsitePage.Tables[0].Rows[0]["MyPhoto"].ToString()) + "' height='70' width='70' class='minweb-fieldset-sendmessage-div-right-logo' /><span style='height:15px;margin-top:30px; margin-left:5px;width:200px;text-indent:0px; float:left; color:#32db2d; '>" + HttpUtility.HtmlEncode(dsminiWebsitePage.Tables[0].Rows[0]["FullName"].ToString().Trim())+"</span>";


                            
                        }

                        if (MembershipYear_Div != null)
                        {
                            // The Years column becomes ordinal text, for example "3" gives "3rd
                            // Year".
                            MembershipYear_Div.InnerHtml = GetMembershipYearInFormat(dsminiWebsitePage.Tables[0].Rows[0]["Years"].ToString());
                        }


                        // The company name is HTML-encoded, so any markup in the stored name shows
                        // as text.
                        divcompanyname.InnerHtml = HttpUtility.HtmlEncode(dsminiWebsitePage.Tables[0].Rows[0]["CompanyName"].ToString());

                        // Number of product rows, or 0 when there is no product table.
                        int totalProductCounts = dsminiWebsitePage.Tables.Count > 1 ? dsminiWebsitePage.Tables[1].Rows.Count : 0;

                        PageNavigationLinkBuild(dsminiWebsitePage.Tables[0], totalProductCounts);

                    }
                }
                // The product list is bound whenever a second table exists, even if the profile
                // table has no row.
                if (dsminiWebsitePage.Tables.Count > 1)
                {
                    Repeater rptProducts = this.Parent.Parent.FindControl("rptProducts") as Repeater;
                    if (rptProducts != null)
                    {
                        rptProducts.DataSource = dsminiWebsitePage.Tables[1].DefaultView;
                        rptProducts.DataBind();
                    }

                }

                #endregion
                // Contacts from the third table feed this control's own repeater.
                if (dsminiWebsitePage.Tables.Count > 2)
                {
                    if (rptUserContacts != null)
                    {
                        rptUserContacts.DataSource = dsminiWebsitePage.Tables[2].DefaultView;
                        rptUserContacts.DataBind();
                    }
                }
            }             
        }
        /// <summary>
        /// Turns a year count into ordinal text. Text that does not parse becomes 0, and 0 or any
        /// negative value falls to "1st Year". Values above 4 take "th", so 7 gives "7th Year".
        /// </summary>
        private string GetMembershipYearInFormat(string year)
        {
            int _year = 0;
            int.TryParse(year, out _year);
            switch (_year)
            {
                case 1:
                    return _year + "st Year";
                case 2:
                    return _year + "nd Year";
                case 3:
                    return _year + "rd Year";
                case 4:
                    return _year + "th Year";
                default:
                    return _year > 4 ? _year + "th Year" : "1st Year";
            }
        }

        /// <summary>
        /// Sets the browser title to "&lt;CompanyName&gt; - Contact us " and appends keywords and
        /// description meta tags to the master page literal. Nothing happens when the table is
        /// empty or the master page has no such literal.
        /// </summary>
        private void PageNavigationLinkBuild(DataTable dt, int totalproductcounts)
        {

            if (dt.Rows.Count > 0)
            {
                string pagetitle = string.Empty, pagedescription = string.Empty, keywords = string.Empty,
                    cpjobtitle = string.Empty, cpkeyskill = string.Empty;


                
                pagetitle = dt.Rows[0]["CompanyName"].ToString() + " - Contact us ";
                keywords = dt.Rows[0]["CompanyName"].ToString() + "- Contact us" ;
                pagedescription = dt.Rows[0]["CompanyName"].ToString() + " - Contact us " ;
                Literal ltctrlMetaTags = this.Page.Master.FindControl("ltctrlMetaTags") as Literal;
                if (ltctrlMetaTags != null)
                {
                    this.Page.Master.Page.Title = pagetitle;
                    // HTML-encoding stops quotes in the company name from closing the content
                    // attribute.
                    ltctrlMetaTags.Text += "<meta name ='keywords' content='" + HttpUtility.HtmlEncode(keywords) + "' />";
                    ltctrlMetaTags.Text += "<meta name ='description' content='" + HttpUtility.HtmlEncode(pagedescription) + "' />";

                }
            }
        }

        /// <summary>
        /// Sends a UTF-8 HTML message to the given address with a fixed blind copy, using the
        /// address the visitor typed as From. The client is configured inline and
        /// WebLayout.MailSettings.Apply runs last, so any value it sets replaces the ones above.
        /// Send errors propagate to the caller.
        /// </summary>
        private void SendMessage(string _fromMailAddress, string _toMailAddress, string _subjectText, string _mailBodyMessage)
        {
            string fromMailAdmin = "info@portal.example";
            string toSupplierAddrress = _toMailAddress;
            MailMessage supplierMailMsgObj = new MailMessage();
            supplierMailMsgObj.To.Add(toSupplierAddrress);

            supplierMailMsgObj.Bcc.Add("archive@portal.example");

            supplierMailMsgObj.From = new MailAddress(_fromMailAddress,"", System.Text.Encoding.UTF8);
            supplierMailMsgObj.Subject = _subjectText;
            supplierMailMsgObj.SubjectEncoding = System.Text.Encoding.UTF8;
            supplierMailMsgObj.Body = _mailBodyMessage;
            supplierMailMsgObj.BodyEncoding = System.Text.Encoding.UTF8;
            supplierMailMsgObj.IsBodyHtml = true;
            supplierMailMsgObj.Priority = MailPriority.Normal;

            SmtpClient supplierSMTPmailobj = new SmtpClient();
            supplierSMTPmailobj.Credentials = new System.Net.NetworkCredential(fromMailAdmin, "<smtp-password>");
            supplierSMTPmailobj.Port = 25;
            supplierSMTPmailobj.Host = "mail.portal.example";
            supplierSMTPmailobj.EnableSsl = false;
            WebLayout.MailSettings.Apply(supplierSMTPmailobj);
            try
            {
                supplierSMTPmailobj.Send(supplierMailMsgObj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected void btnProductDetailSend_Click(object sender, EventArgs e)
        {
            // The absolute site root is used for image links in the mail, because mail clients
            // cannot resolve paths relative to this site.
            string root_URL = "http://" + Request.Url.Authority;
            string filePath1 = Server.MapPath("/MailTemplates/product-detail-send-message.htm");
            // The template is read from disk on each click, and a missing file throws here, before
            // the send try block.
            string readEmailTemplateContent1 = File.ReadAllText(filePath1);
            // Stays empty when the query value is absent, and the empty value is still passed to
            // GetContactDetail.
            string miniwebname = "";
            if (Request.QueryString["miniwebname"] != null)
            {
                miniwebname = Request.QueryString["miniwebname"].ToString();
            }
            blMiniWebPage = new B2BBLFE.Classes.BLMiniWebPage();
            DataSet dtcontact = blMiniWebPage.GetContactDetail(miniwebname);
            // Row 0 gives the recipient's name and address; with no row nothing is sent and no
            // status is shown.
            if (dtcontact.Tables[0].Rows.Count > 0)
            {
                string profilename = dtcontact.Tables[0].Rows[0]["Full_Name"].ToString();
                string emailid = dtcontact.Tables[0].Rows[0]["Email_Id"].ToString();
                readEmailTemplateContent1 = readEmailTemplateContent1.Replace("@WEB_LOGO", root_URL + "/images/general/logo.png");
                readEmailTemplateContent1 = readEmailTemplateContent1.Replace("@TOP_MENU_SEPERATOR", root_URL + "/MailTemplates/mailtemplate-images/circle.png");
                // The name and the typed message are HTML-encoded because the template is sent as
                // an HTML body.
                readEmailTemplateContent1 = readEmailTemplateContent1.Replace("@SUPPLIER_NAME", HttpUtility.HtmlEncode(profilename));
                readEmailTemplateContent1 = readEmailTemplateContent1.Replace("@BOX_MESSAGE", HttpUtility.HtmlEncode(txtProductDetailMessageBody.Text));
                readEmailTemplateContent1 = readEmailTemplateContent1.Replace("@FACEBOOK_ACCOUNT_ICON", root_URL + "/MailTemplates/mailtemplate-images/facebook.png");
                try
                {
                    SendMessage(txtSupplierFromContactEmail.Text, emailid, "Product Enquiry from TalviVia.com web site", readEmailTemplateContent1);
                }
                catch (Exception)
                {
                    // On failure the typed text stays in the boxes so the visitor can try again.
                    divMailSuccess.InnerHtml = "Message could not be sent.";
                    return;
                }

                divMailSuccess.InnerHtml = "Message has been sent." ;
                // The boxes are cleared only after a successful send.
                txtSupplierFromContactEmail.Text = string.Empty;
                txtProductDetailMessageBody.Text = string.Empty;
	        }
        }
    }
}
