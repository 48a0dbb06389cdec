/*
 * Checks the public site's browsing pages as an anonymous visitor, on data written straight
 * through the business-layer classes or through the administrator site's helpers. Every test first
 * builds its own supplier, category and products, named with Unique so that the markup it looks
 * for belongs to no other test. Only then does it request the page and match its markup, because
 * the page reads whatever rows exist at that moment. Mails the site sends are read back through
 * SiteClient.Mails, and images are fetched through the handler and checked by status, content type
 * or PNG header.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The public site's browsing jobs (W1, W3 to W5, W7, W17, W18, W20) through the served b2b host, on a
    /// supplier, categories and products added through the administration site and its business layer.
    /// </summary>
    public class WebLayoutSiteTests
    {
        const string Site = "http://127.0.0.1:8081";

        static string Unique() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>A supplier with a company; returns its user id.</summary>
        static int Supplier(string tag, out string email)
        {
            email = "supplier" + tag + "@example.org";
            // The role id is looked up by name rather than assumed, so the supplier gets whatever
            // id the roles table gives Supplier.
            int roleId = new BLAdminUser().GetRoles().Tables[0].AsEnumerable().First(r => (string)r["RoleName"] == "Supplier").Field<int>("Id");
            int userId = 0;
            // RandomId is the 8-character tag followed by s; InsertUser fills userId through ref
            // with the new row's id.
            Assert.True(new BLAdminUser().InsertUser(new PLAdminUser { RandomId = tag.Substring(0, 8) + "s", Email_Id = email, hashedPassword = "x",
                First_Name = "Sam", Last_Name = "Supplier" + tag, IsActive = true, RoleId = roleId, MyPhoto = "" }, ref userId) > 0);
            string randomId = "";
            // The company name and mini-web name both carry the tag, which the page checks below
            // look for.
            Assert.True(new BLAdminCompany().CompanyDetailSaveChanges(new PLAdminCompany { CompanyName = "Pumps " + tag, CompanyIntroduction = "We make pumps.",
                BusinessTypeId = 1, Companyminiwebname = "pumps" + tag, UserId = userId }, ref randomId) > 0);
            return userId;
        }

        /// <summary>
        /// Top-level only (parent 0); the new row is found again by name among the top-level
        /// categories.
        /// </summary>
        static int Category(string name)
        {
            BLAdminCategory categories = new BLAdminCategory();
            Assert.True(categories.InsertCategory(new PLAdminCategory { CategoryName = name, Parent_Id = 0, Position = 0, IsActive = true }) > 0);
            return categories.SelectCategoryByParent(0).Tables[0].AsEnumerable().First(r => (string)r["CategoryName"] == name).Field<int>("Category_Id");
        }

        static int Product(string name, int categoryId, int userId)
        {
            int productId = 0;
            // InsertProduct fills productId through ref; the tests build their page links from it.
            Assert.True(new BLAdminProduct().InsertProduct(new PLAdminProduct { ProductName = name, Category_Id = categoryId, User_Id = userId,
                IsActive = true, Date_Created = DateTime.Now }, ref productId) > 0);
            return productId;
        }

        [Fact]
        public void HomePageShowsTheCategoryMenuAndTheProducts()
        {
            string tag = Unique();
            string email;
            int category = Category("Valves " + tag);
            int product = Product("Gate valve " + tag, category, Supplier(tag, out email));

            // Fetched on a new client, so the page is the one an anonymous visitor sees.
            SiteClient b = new SiteClient(Site, true).Get("/");
            // Category links are the lower-cased name with dashes for spaces, then -rid1- and the
            // id; for example, "Valves 3f2a9c1b" with id 40 gives /valves-3f2a9c1b-rid1-40.html.
            Assert.Contains("href='/valves-" + tag + "-rid1-" + category + ".html'", b.Html);
            Assert.Contains("href='/gate-valve-" + tag + "-pid-" + product + ".html'", b.Html);
            // The supplier's company name is shown along with the product.
            Assert.Contains("Pumps " + tag, b.Html);
        }

        [Fact]
        public void CategoryPageShowsBannerBreadcrumbAndPagesThroughProducts()
        {
            string tag = Unique();
            string email;
            // The category is added through the administrator site, whose category carries the
            // banner checked at the end.
            SiteClient admin = WebAdministratorSiteTests.Admin();
            string category = WebAdministratorSiteTests.AddCategory(admin, "Hoses " + tag);
            int supplier = Supplier(tag, out email);
            // 26 products, one more than the 25 a page shows, so the second page holds exactly
            // one.
            for (int i = 1; i <= 26; i++) Product("Hose " + i + " " + tag, int.Parse(category), supplier);

            SiteClient b = new SiteClient(Site, true).Get("/hoses-" + tag + "-rid1-" + category + ".html");
            Assert.Contains("You're here : <a href='/'>Home</a>", b.Html);
            Assert.Contains("Hoses " + tag + " (<a>26 products</a>)", b.Html);
            Assert.Equal("Showing 1 to 25 of 26", b.Text("lblTopShowingRecords"));
            Assert.Equal(25, Regex.Matches(b.Html, "-pid-\\d+\\.html'>Hose ").Count);

            // Posting the bottom pager's first link control back to the page moves to page two.
            b.Post("rptBottomPaging$ctl01$lnkPage");
            Assert.Equal("Showing 26 to 26 of 26", b.Text("lblTopShowingRecords"));
            Assert.Equal(1, Regex.Matches(b.Html, "-pid-\\d+\\.html'>Hose ").Count);

            // the banner, resized by the image handler into its 634 x 120 box
            string banner = WebUtility.HtmlDecode(Regex.Match(b.Html, "src=\"(/ImageHandler.ashx[^\"]*Banners[^\"]*)\"").Groups[1].Value);
            // Rewriting the size parameters asks the handler for a 60 x 30 image, which the check
            // below can tell apart from the default 634 x 120.
            SiteClient image = b.Fetch(banner.Replace("h=120&w=634", "h=30&w=60"));
            Assert.Equal("image/png", image.ContentType);
            byte[] png = image.Body;
            // In a PNG, bytes 16 to 19 hold the width and bytes 20 to 23 the height, big-endian,
            // from the IHDR chunk; here they must read 60 and 30.
            Assert.Equal(new[] { 60, 30 }, new[] { png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] });
        }

        [Fact]
        public void ProductListShowsACategorysProducts()
        {
            string tag = Unique();
            string email;
            int category = Category("Seals " + tag);
            int supplier = Supplier(tag, out email);
            Product("O-ring " + tag, category, supplier);
            Product("Gasket " + tag, category, supplier);

            // Requested without .html; the page still answers with the category's products.
            SiteClient b = new SiteClient(Site, true).Get("/seals-" + tag + "-rid1-" + category);
            // span_productcount shows the count in parentheses.
            Assert.Equal("(2)", b.Text("span_productcount"));
            Assert.Contains(">O-ring " + tag + "</a>", b.Html);
            Assert.Contains(">Gasket " + tag + "</a>", b.Html);
        }

        [Fact]
        public void ProductDetailShowsTheSupplierAndMailsAnEnquiry()
        {
            string tag = Unique();
            string email;
            int category = Category("Motors " + tag);
            int supplier = Supplier(tag, out email);
            // A contact row gives the supplier an address; the country, state and city ids set
            // here are what the bracketed place on the page is checked against.
            Assert.True(new BLAdminContact().SaveContact(new PLAdminContact { User_Id = supplier, Address1 = "1 Mill Rd", Address2 = "-",
                Country_Id = 1, State_Id = 31, City_Id = 1, ContactType_Id = 1 }) > 0);
            int product = Product("Motor " + tag, category, supplier);

            SiteClient b = new SiteClient(Site, true).Get("/motor-" + tag + "-pid-" + product + ".html");
            Assert.Equal("Motor " + tag, b.Text("divProductTitle"));
            // Both the supplier's company and the category appear as links on the product page.
            Assert.Contains(">Pumps " + tag + "</a>", b.Html);
            Assert.Contains("Motors " + tag + "</a>", b.Html);
            Assert.Contains("[Lucknow, Uttar Pradesh, (India)]", b.Html);
            Assert.Contains("<div id=\"tabs-product-detail\">", b.Html);
            WebAdministratorSiteTests.LoadsJQueryUI(b);
            // the supplier's link opens its mini-site on the b2b address
            SiteClient miniSite = new SiteClient(Site, true).Get("/" + Regex.Match(b.Html, "<a href='([^']+)' target='_blank'>Pumps " + tag + "</a>").Groups[1].Value);
            Assert.Contains("Welcome to Pumps " + tag, miniSite.Html);
            // A country flag from the countryflags folder, scaled by the handler to 32 x 20.
            SiteClient flag = b.Fetch("/ImageHandler.ashx?file=in.png&file_location=/countryflags&h=20&w=32");
            Assert.Equal(HttpStatusCode.OK, flag.Status);
            Assert.Equal("image/png", flag.ContentType);

            Assert.Contains("WebForm_FireDefaultButton(event, &#39;ctl00_placeholder_content_btnProductDetailSend&#39;)", b.Html); // Enter in the enquiry sends it
            // A fresh client, so the required check sees the form as first rendered.
            Assert.True(new SiteClient(Site, true).BrowserRequires("/motor-" + tag + "-pid-" + product + ".html", "txtSupplierFromContactEmail", "Your e-mail is required."));

            // The same client posts the enquiry back to the product page it loaded last.
            b.Post("txtSupplierFromContactEmail=buyer" + tag + "@example.org", "txtProductDetailMessageBody=Price for 100 motors?", "btnProductDetailSend=x");
            Assert.Equal("Message has been sent.", b.Text("divMailSuccess"));
            // The enquiry is mailed to the supplier's address, with the buyer's address as the
            // sender.
            string mail = SiteClient.Mails("b2b", "To: " + email).FirstOrDefault();
            Assert.NotNull(mail);
            Assert.Contains("From: buyer" + tag + "@example.org", mail);
        }

        [Fact]
        public void AutocompleteAnswersForATypedPrefix()
        {
            string tag = Unique();
            string email;
            int category = Category("Auto " + tag), supplier = Supplier(tag, out email);
            // Both names start with Zq plus the tag, a prefix no other product shares, so the
            // answer holds exactly these two.
            int product = Product("Zq" + tag + " pump", category, supplier), valve = Product("Zq" + tag + " valve", category, supplier);
            // the header's search box asks this service
            Assert.Contains("request.open(\"POST\", \"/Webservices/DBService.asmx/GetCustomers\")", new SiteClient(Site, true).Get("/").Html);
            using (HttpClient http = new HttpClient())
            {
                // Posted as JSON straight to the service, with the prefix and the search type in
                // the body.
                HttpResponseMessage r = http.PostAsync(Site + "/Webservices/DBService.asmx/GetCustomers",
                    new StringContent("{\"prefix\":\"Zq" + tag + "\",\"searchtype\":\"Product\"}", Encoding.UTF8, "application/json")).Result;
                // The list comes wrapped in d, each entry being name|id|type; the assertion
                // expects the pump before the valve.
                Assert.Equal("{\"d\":[\"Zq" + tag + " pump|" + product + "|Product\",\"Zq" + tag + " valve|" + valve + "|Product\"]}", r.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void ContactFormMailsTheSiteOwner()
        {
            string tag = Unique();
            // Get and then Post on the same client send the form back to the contact page.
            SiteClient b = new SiteClient(Site, true).Get("/contactus.aspx").Post("txtSubject=Listing " + tag, "txtRequirement=Please list us.", "txtFirstName=Ann",
                "txtEmailAddress=ann" + tag + "@example.org", "txtPhoneNo=555-0100", "btnSubmit=x");
            Assert.Contains("Thank you, your enquiry has been sent.", b.Html);
            // The mail is found by a subject that puts a fixed prefix before the subject that was
            // posted.
            string mail = SiteClient.Mails("b2b", "Subject: DirectoryPortal - Listing " + tag).FirstOrDefault();
            Assert.NotNull(mail);
            Assert.Contains("To: consultant@directory-portal.example", mail);
            Assert.Contains("Please list us.", mail);
        }

        [Fact]
        public void StaticPagesOpen()
        {
            SiteClient b = new SiteClient(Site, true);
            // Each entry is path|heading; Split('|') separates them, so neither part may contain a
            // |.
            foreach (string page in new[] { "siteinfo/aboutus.aspx|About us", "siteinfo/disclaimer.aspx|Disclaimer", "siteinfo/termsandconditions.aspx|Terms and conditions",
                "welcome.aspx|Welcome", "supplierpage.aspx|Supplier page", "_404.aspx|Page not found" })
            {
                Assert.Contains("<h1>" + page.Split('|')[1] + "</h1>", b.Get("/" + page.Split('|')[0]).Html);
            }
        }
    }
}
