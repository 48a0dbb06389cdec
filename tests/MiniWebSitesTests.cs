/*
 * Checks the company mini-sites end to end. NewCompany writes a supplier, its company, contact and
 * product straight through the business layer and puts the product photo on disk, and each test
 * then fetches the site's pages over HTTP with SiteClient. A nine-character tag from a GUID runs
 * through every name, so each test has its own company, and its text can be searched in pages and
 * mail without clashing with other runs.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The company mini-sites as served by `bash scripts/start.sh minisites` on
    /// http://127.0.0.1:8082, one test per job (M1 to M4, W19). The company, its contact and product
    /// are made through the 011 business layer; the photos go to WebLayout's /Uploads.
    /// </summary>
    public class MiniWebSitesTests
    {
        const string Sites = "http://127.0.0.1:8082";
        /// <summary>
        /// The product photo is written into WebLayout's Uploads folder under the repository root,
        /// where the image handler is expected to find it by file_location.
        /// </summary>
        static readonly string Uploads = Path.Combine(SiteClient.RepoRoot(), "001_WebLayout", "src", "WebLayout", "Uploads");

        class Company
        {
            public string Name, MiniWeb, RandomId, Email, Product, Slug;
        }

        /// <summary>A supplier with a company, a contact, a logo and one product with a photo.</summary>
        static Company NewCompany()
        {
            // All of Company's fields derive from this tag: with tag a1b2c3d4e the mini-site is
            // pumpsa1b2c3d4e and the product page is /pumpsa1b2c3d4e/big-pump-a1b2c3d4e.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 9);
            Company c = new Company { Name = "Pumps " + tag, MiniWeb = "pumps" + tag, RandomId = tag, Email = "owner" + tag + "@example.org",
                Product = "Big Pump " + tag, Slug = "big-pump-" + tag };
            // The Supplier role id is looked up by name rather than assumed; First throws if no
            // such role exists.
            int roleId = new BLAdminUser().GetRoles().Tables[0].AsEnumerable().First(r => (string)r["RoleName"] == "Supplier").Field<int>("Id");
            int userId = 0;
            // InsertUser fills userId through ref, and the company, contact and product below all
            // hang off that id.
            Assert.True(new BLAdminUser().InsertUser(new PLAdminUser { RandomId = c.RandomId, Email_Id = c.Email, hashedPassword = "1",
                First_Name = "Olga", Last_Name = "Owner", IsActive = true, RoleId = roleId, MyPhoto = "" }, ref userId) > 0);
            // The photo folder below is keyed by the user's RandomId; the folder value handed back
            // through ref is not used.
            string folder = null;
            Assert.True(new BLAdminCompany().CompanyDetailSaveChanges(new PLAdminCompany { UserId = userId, CompanyName = c.Name,
                CompanyIntroduction = "<p>We make pumps " + tag + ".</p>", Companyminiwebname = c.MiniWeb, BusinessTypeId = 1, CompanyLogo = "logo.png" }, ref folder) > 0);
            Assert.Equal(1, new BLAdminContact().SaveContact(new PLAdminContact { User_Id = userId, Address1 = "1 Pump Road " + tag,
                Country_Id = 1, State_Id = 31, City_Id = 1, ContactType_Id = 1, TelephoneNo = "555-" + tag }));
            int productId = 0;
            Assert.True(new BLAdminProduct().InsertProduct(new PLAdminProduct { ProductName = c.Product, User_Id = userId, IsActive = true,
                PrimaryPhoto = "pump.png", LongDescription = "<p>Moves water " + tag + ".</p>", Date_Created = DateTime.Now }, ref productId) > 0);
            // The path Uploads/<RandomId>/ProductImages/pump.png matches the product's
            // PrimaryPhoto and the file_location the pages build for it.
            Directory.CreateDirectory(Path.Combine(Uploads, c.RandomId, "ProductImages"));
            File.WriteAllBytes(Path.Combine(Uploads, c.RandomId, "ProductImages", "pump.png"), SiteClient.Png(300, 200));
            return c;
        }

        [Fact] // M1
        public void Home_ShowsTheCompanyAndItsProducts_AndAnUnknownNameGoesBackToTheRoot()
        {
            Company c = NewCompany();
            SiteClient b = new SiteClient(Sites);
            string page = b.Get("/" + c.MiniWeb).Html;
            Assert.Contains("Welcome to " + c.Name, page);
            Assert.Contains("We make pumps " + c.RandomId, page);
            // The product link is built from the mini-site name and the slug, with the product
            // name as its text.
            Assert.Contains("<a href='/" + c.MiniWeb + "/" + c.Slug + "'>" + c.Product + "</a>", page);
            Assert.Contains("href=\"/" + c.MiniWeb + "/contact-us.html\"", page);

            // An unknown mini-site name answers 302 to the root, whose page is the mini-site
            // index.
            b.Get("/nosuchcompany" + c.RandomId);
            Assert.Equal(HttpStatusCode.Found, b.Status);
            Assert.Equal("/", b.Location);
            Assert.Contains("Company mini-sites", b.Get("/").Html);
        }

        [Fact] // M2
        public void AboutUs_ShowsTheCompanyIntroduction()
        {
            Company c = NewCompany();
            string page = new SiteClient(Sites).Get("/" + c.MiniWeb + "/about-us.html").Html;
            Assert.Contains(c.Name + " - Profile", page);
            Assert.Contains("<p>We make pumps " + c.RandomId + ".</p>", page);
        }

        [Fact] // M3
        public void ContactUs_ShowsTheContactsAndMailsAMessageToTheCompany()
        {
            Company c = NewCompany();
            SiteClient b = new SiteClient(Sites);
            string page = b.Get("/" + c.MiniWeb + "/contact-us.html").Html;
            Assert.Contains("1 Pump Road " + c.RandomId, page);
            // Lucknow is expected on the page as part of the contact's address, alongside the
            // street line saved with the tag.
            Assert.Contains("Lucknow", page);

            // The message text carries the tag, so the mail lookup below matches only this test's
            // message.
            page = b.Post("txtSupplierFromContactEmail=visitor@example.org", "txtProductDetailMessageBody=Price of pumps " + c.RandomId + "?", "btnProductDetailSend=x").Html;
            Assert.Contains("Message has been sent.", page);
            string mail = Assert.Single(SiteClient.Mails("minisites", "Price of pumps " + c.RandomId));
            Assert.Contains("From: visitor@example.org", mail);
            Assert.Contains("To: " + c.Email, mail);
            // The greeting uses the first and last names given to InsertUser, and the mail goes to
            // the user's Email_Id.
            Assert.Contains("Dear Olga Owner,", mail);
        }

        [Fact] // M3: empty fields
        public void ContactUs_AsksForTheEmptyFieldsInTheBrowser()
        {
            Company c = NewCompany();
            SiteClient site = new SiteClient(Sites, true);
            // Each field is checked on its own, with the prompt the browser should show when it is
            // left empty.
            Assert.True(site.BrowserRequires("/" + c.MiniWeb + "/contact-us.html", "txtSupplierFromContactEmail", "Enter your e-mail address."));
            Assert.True(site.BrowserRequires("/" + c.MiniWeb + "/contact-us.html", "txtProductDetailMessageBody", "Enter your message."));
        }

        [Fact] // M4
        public void Products_ShowsTheGalleryWithPhotos()
        {
            Company c = NewCompany();
            SiteClient b = new SiteClient(Sites);
            string page = b.Get("/" + c.MiniWeb + "/products.html").Html;
            Assert.Contains(c.Name + " - Products", page);
            // The src is taken from the img whose alt is the product name; HtmlDecode turns the
            // page's &amp; back into & before comparing.
            string src = WebUtility.HtmlDecode(Regex.Match(page, "<img src='(/ImageHandler.ashx[^']+)' alt='" + c.Product + "'").Groups[1].Value);
            Assert.Equal("/ImageHandler.ashx?file=pump.png&file_location=/Uploads/" + c.RandomId + "/ProductImages&h=120&w=120", src);
            byte[] image = b.Get(src).Body;
            Assert.Equal("image/png", b.ContentType);
            // The first four bytes are the PNG signature, so the handler must have served image
            // data, not an error page.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Take(4).ToArray());
        }

        [Fact] // W19
        public void ProductPage_ShowsOneOfTheCompanysProducts()
        {
            Company c = NewCompany();
            SiteClient b = new SiteClient(Sites);
            string page = b.Get("/" + c.MiniWeb + "/" + c.Slug).Html;
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.Contains(">" + c.Product + "</h2>", page);
            Assert.Contains("<p>Moves water " + c.RandomId + ".</p>", page);
            // The product page asks for a 180 by 180 image where the gallery asks for 120 by 120.
            Assert.Contains("src=\"/ImageHandler.ashx?file=pump.png&file_location=/Uploads/" + c.RandomId + "/ProductImages&h=180&w=180\"", page);
            Assert.Contains(c.Name, page);

            b.Get("/" + c.MiniWeb + "/no-such-product");
            // An unknown product under a known company answers 404, unlike an unknown company,
            // which redirects.
            Assert.Equal(HttpStatusCode.NotFound, b.Status);
        }
    }
}
