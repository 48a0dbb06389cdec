/*
 * Exercises the public b2b site's member pages end to end over HTTP: each test drives its own
 * SiteClient through forms the way a browser would, and reads sent mail through SiteClient.Mails.
 * The helpers form a chain: Register submits the registration form, VerificationLinks pulls the
 * link out of the mailed text, and VerifiedMember follows that link to produce a signed-in client.
 * Posts reuse the state of the page fetched just before, so tests fetch a page before posting to
 * it. The category and email checks go straight to the business layer, so the tests need both the
 * running site and its database. Random 8-character tags keep emails, categories and names apart
 * between runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The public site's member jobs (W2, W8 to W16) through the served b2b host: register, verify by the
    /// mailed link, sign in and out, personal details, the profile wizard, posting a product and the
    /// account pages.
    /// </summary>
    public class WebLayoutMemberTests
    {
        /// <summary>
        /// The b2b host the tests expect to be serving locally; every URL below is a path under it.
        /// </summary>
        const string Site = "http://127.0.0.1:8081";
        /// <summary>
        /// Every member registers with this password, so SignIn can use it without knowing how the
        /// account was made.
        /// </summary>
        const string Password = "Secret#1";

        /// <summary>
        /// The same PNG bytes the administrator tests use, so uploaded photos and logos can be
        /// compared byte for byte.
        /// </summary>
        static readonly byte[] Png = WebAdministratorSiteTests.Png;

        static string Unique() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>Registers a member on the registration page; returns the page it ends on.</summary>
        static string Register(SiteClient site, string email, string firstName = "Rita")
        {
            // Fetching the page first gives the following Post a form to post back.
            site.Get("/registration.aspx");
            return site.Post("txtFirstName=" + firstName, "txtLastName=Member", "txtEmailId=" + email,
                "txtPassword=" + Password, "txtConfirmPassword=" + Password, "rdbtnMemberRole=3", "btnSubmit=Register").Html;
        }

        /// <summary>The verification links of the mails sent to email, as paths of the site.</summary>
        static List<string> VerificationLinks(string email)
        {
            // Each mail to the address gives one entry. The regex accepts the query separator raw
            // or HTML-encoded as &amp;, and the Replace turns the match into a plain path such as
            // /?processId=abc&type=email.
            return SiteClient.Mails("b2b", "To: " + email)
                .Select(mail => Regex.Match(mail, @"/\?processId=[0-9a-zA-Z]+&(amp;)?type=email").Value.Replace("&amp;", "&")).ToList();
        }

        /// <summary>
        /// Single throws unless exactly one mail went to the address, so this is only for freshly
        /// registered members; the resend test uses VerificationLinks instead.
        /// </summary>
        static string VerificationLink(string email) { return VerificationLinks(email).Single(); }

        /// <summary>Signs in at /signin.html as a browser does (its User-Agent, so the page renders __PREVIOUSPAGE).</summary>
        static string SignIn(SiteClient site, string email, string password)
        {
            site.UserAgent = SiteClient.Chrome;
            site.Get("/signin.html");
            return site.Post("txtEmailId=" + email, "txtPassword=" + password, "btnSubmit=Sign in").Html;
        }

        /// <summary>A registered member who followed the verification link (and so is signed in).</summary>
        static SiteClient VerifiedMember(out string email, string firstName = "Rita")
        {
            email = "member" + Unique() + "@example.org";
            // A fresh client per member keeps its session apart from every other client in the
            // test.
            SiteClient site = new SiteClient(Site, true);
            Register(site, email, firstName);
            // Following the link is what verifies and signs in; the page it returns is not checked
            // here.
            site.Get(VerificationLink(email));
            return site;
        }

        [Fact]
        public void RegisteringMailsAVerificationLinkAndRefusesAUsedEmailOrAnEmptyField()
        {
            string email = "member" + Unique() + "@example.org";
            string page = Register(new SiteClient(Site, true), email);
            Assert.Contains(email + " successfully registered. Please check your email inbox", page);
            // The mailed processId must be 32 lowercase hex digits, and Single asserts that
            // registering sent exactly one mail.
            Assert.Matches(@"processId=[0-9a-f]{32}&(amp;)?type=email", SiteClient.Mails("b2b", "To: " + email).Single());

            // A second registration with the same address, from a new client, must be refused.
            Assert.Contains(email + " already exists. Try another one.", Register(new SiteClient(Site, true), email));
            // Checked again through the business layer: availability comes back as 1 for an
            // address already taken.
            Assert.Equal(1, new B2BBLFE.Classes.BLFEUser().CheckEmailAvailability(new B2BPLFE.Classes.PLFEUser { Email = email }));

            // The required check on the first name is tested from a separate, fresh client.
            Assert.True(new SiteClient(Site, true).BrowserRequires("/registration.aspx", "txtFirstName", "First name is required."));

            // registration offers the member types, never the administrator's role
            string form = new SiteClient(Site, true).Get("/registration.aspx").Html;
            // Matching on ">Supplier</label>" ties the check to the radio-button labels, not to
            // text anywhere on the page.
            Assert.Contains(">Supplier</label>", form);
            Assert.DoesNotContain(">Administrator</label>", form);
        }

        [Fact]
        public void TheVerificationLinkSignsTheMemberInAndOpensPersonalDetails()
        {
            string email = "member" + Unique() + "@example.org";
            SiteClient site = new SiteClient(Site, true);
            Register(site, email);
            // The link is read from the mail before it is used, so the same link can be tried
            // again below.
            string link = VerificationLink(email);

            // The registering client follows its own link, so the welcome shows the name given at
            // registration.
            string page = site.Get(link).Html;
            Assert.Contains("<h1>Personal details</h1>", page);
            Assert.Contains(email, page);
            Assert.Contains("Welcome Rita Member", page);
            // The wizard opens on step 1 only because the link left this client signed in.
            Assert.Contains("Step 1: personal profile", site.Get("/profiles.aspx").Html);

            // the link is spent
            Assert.DoesNotContain("Welcome Rita", new SiteClient(Site, true).Get(link).Html);
        }

        [Fact]
        public void SignInLetsAVerifiedMemberInAndRefusesAWrongPasswordOrAnUnverifiedAccount()
        {
            string email;
            // Only the verified account is needed; its client is discarded and sign-in is tried
            // from a clean one.
            VerifiedMember(out email);

            SiteClient site = new SiteClient(Site, true);
            // A wrong password comes first, so the refusal is seen before any session exists.
            Assert.Contains("Invalid email or password.", SignIn(site, email, "wrong"));
            // site.Html still holds the refused sign-in page; the escaped quotes are how the page
            // writes the default-button call.
            Assert.Contains("WebForm_FireDefaultButton(event, &#39;ctl00_placeholder_content_SignInControl1_btnSubmit&#39;)", site.Html); // Enter signs in
            // The same client can still sign in after a failure.
            Assert.Contains("Welcome Rita Member", SignIn(site, email, Password));
            Assert.Contains("Step 1: personal profile", site.Get("/profiles.aspx").Html);

            string unverified = "member" + Unique() + "@example.org";
            SiteClient other = new SiteClient(Site, true);
            Register(other, unverified);
            // This account never followed its link, so the right password is refused with the
            // unverified message.
            Assert.Contains("Your e-mail address is not verified yet.", SignIn(other, unverified, Password));
            // The refused member is not signed in: the profile page shows the sign-in form
            // instead.
            Assert.Contains("<h1>Sign in</h1>", other.Get("/profiles.aspx").Html);
        }

        [Fact]
        public void TheHeaderGreetsTheMemberAndSignsOut()
        {
            string email;
            // A distinct first name shows that the greeting comes from this member's own record.
            SiteClient site = VerifiedMember(out email, "Hedda");
            string page = site.Get("/contactus.aspx").Html;
            Assert.Contains("Welcome Hedda Member", page);
            // a plain button, so that Enter in a text box does not press it
            Assert.Matches("<input type=\"button\" name=\"[^\"]*\\$btnLogout\"", page);

            // Sign-out is posted back from the contact page fetched at 124.
            page = site.Post("btnLogout=Sign out").Html;
            Assert.Contains("Welcome Guest", page);
            // After sign-out, a page that needs a member sends the client to sign-in.
            Assert.Contains("<h1>Sign in</h1>", site.Get("/product.aspx").Html);
        }

        [Fact]
        public void AnUnverifiedMemberHasTheVerificationMailSentAgain()
        {
            string email = "member" + Unique() + "@example.org";
            SiteClient site = new SiteClient(Site, true);
            Register(site, email);
            // The first link is recorded before the resend so that the new mail can be told apart
            // from it.
            string first = VerificationLink(email);
            // Signing in as unverified sets up the session that the unverified-account page and
            // its resend button use.
            SignIn(site, email, Password);

            site.Get("/account-unverified.html");
            string page = site.Post("btnResendVerifyLink=Resend the verification mail").Html;
            Assert.Contains(email + " successfully registered. Please check your email inbox", page);
            // Single with the filter requires exactly one link other than the first, so the resend
            // added one new mail.
            string again = VerificationLinks(email).Single(link => link != first);

            Assert.Contains("<h1>Personal details</h1>", site.Get(again).Html);
            // Once verified through the second link, a fresh client can sign in with the password.
            Assert.Contains("Welcome Rita Member", SignIn(new SiteClient(Site, true), email, Password));
        }

        [Fact]
        public void TheCheckYourInboxPageNamesTheAddressEncoded()
        {
            // UrlEncode keeps the & from splitting the query; the page must then HTML-encode it
            // back as &amp;.
            string page = new SiteClient(Site, true).Get("/UIMessage.aspx?reg=1&emailId=" + WebUtility.UrlEncode("x&y@example.org")).Html;
            Assert.Contains("Congratulations! x&amp;y@example.org successfully registered. Please check your email inbox to verify your account.", page);
        }

        [Fact]
        public void PersonalDetailsAreSavedWithAPhotoAndShownAgain()
        {
            string email;
            SiteClient site = VerifiedMember(out email);
            // no photo yet: the default picture is shown and served
            string none = Regex.Match(site.Get("/my-personal-detail.html").Html, "<img src=\"([^\"]+)\" id=\"[^\"]*imgMyPhoto\"").Groups[1].Value;
            // 0x89 followed by P, N and G opens every PNG file, so the default picture must really
            // be served as a PNG.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new WebClient().DownloadData(Site + none).Take(4).ToArray());
            byte[] png = Png;

            // no photo (a browser sends the upload field empty)
            Assert.Contains("User successfully updated.", site.Post(new Dictionary<string, byte[]>(), "txtFirstName=Gret", "txtLastName=G",
                "rdbtnGender=1", "txtDateOfBirth=01/02/1980", "btnSavePersonalInfo=Save").Html);
            // The page is fetched again so that the next save posts back a fresh form.
            site.Get("/my-personal-detail.html");
            // The file key is written as field name, a bar, then file name.
            string page = site.Post(new Dictionary<string, byte[]> { { "FUPhoto|me.png", png } }, "txtFirstName=Greta", "txtLastName=Garbo", "rdbtnGender=0",
                "txtDateOfBirth=18/09/1985", "btnSavePersonalInfo=Save").Html;
            Assert.Contains("User successfully updated.", page);

            page = site.Get("/my-personal-detail.html").Html;
            Assert.Contains("Welcome Greta Garbo", page);
            // Dates are day first: 18/09/1985 is the 18th of September and must come back in the
            // same form.
            Assert.Contains("value=\"18/09/1985\"", page);
            // Gender 0 was posted, so the radio with value 0 is the one checked.
            Assert.Matches("value=\"0\" checked=\"checked\"", page);
            // A saved photo is served from a MyPhotos folder under /Uploads with its .png
            // extension.
            string photo = Regex.Match(page, "src=\"(/Uploads/[^\"]+/MyPhotos/[^\"]+\\.png)\"").Groups[1].Value;
            Assert.NotEmpty(photo);
            // The served file must equal the uploaded bytes exactly.
            Assert.Equal(png, new WebClient().DownloadData(Site + photo));

            // an empty date of birth keeps the one saved
            Assert.Contains("User successfully updated.", site.Post(new Dictionary<string, byte[]>(), "txtFirstName=Greta", "txtLastName=Garbo",
                "rdbtnGender=0", "txtDateOfBirth=", "btnSavePersonalInfo=Save").Html);
            // The save with an empty date left 18/09/1985 in place.
            Assert.Contains("value=\"18/09/1985\"", site.Get("/my-personal-detail.html").Html);
        }

        [Fact]
        public void TheProfileWizardSavesThePersonalAndTheCompanyProfile()
        {
            string email;
            SiteClient site = VerifiedMember(out email);
            string page = site.Get("/profiles.aspx").Html;
            Assert.Contains(">United Kingdom</option>", page);
            // Until a country is chosen, the country list stands on -Select- (value -1).
            Assert.Contains("<option selected=\"selected\" value=\"-1\">-Select-</option>", page);

            // Posting only the country is a postback that fills the state and city lists;
            // Manchester then appears.
            page = site.Post("ddlCountry=3").Html;
            Assert.Contains(">Manchester</option>", page);
            // States 50 and city 16 exist only after country 3 has been posted, as done at 200.
            page = site.Post("txtFirstName=Petra", "txtLastName=Profile", "ddlGender=0", "txtTelephone=0161 1",
                "txtMobile=07700 1", "txtZipcode=M1 1AA", "ddlCountry=3", "ddlState=50", "ddlCity=16", "btnNext=Next").Html;
            Assert.Contains("Step 2: company profile", page);
            Assert.Contains(">Manufacturer</option>", page);
            // the header and the personal details form (which a save posts back) take the new names
            string details = site.Fetch("/my-personal-detail.html").Html;
            Assert.Contains("Welcome Petra Profile", details);
            Assert.Contains("value=\"Petra\"", details);

            string company = "Mills " + Unique();
            // As at 200, the country is posted again on step 2 before its save uses state 50 and
            // city 16.
            site.Post("ddlCountry=3");
            page = site.Post(new Dictionary<string, byte[]> { { "fuCompanyLogo|logo.png", Png } }, "txtCompanyName=" + company, "txtIntroduction=We mill.", "ddlBusinessType=2", "ddlContactType=3",
                "txtAddress1=1 Mill Lane", "txtTelephone=0161 2", "txtMobile=07700 2", "txtZipcode=M2 2BB",
                "ddlCountry=3", "ddlState=50", "ddlCity=16", "btnNext=Save").Html;
            // The success message names the company, so the tag shows this member's save.
            Assert.Contains(company + " successfully updated.", page);

            page = site.Get("/profiles.aspx").Html;
            Assert.Contains("value=\"Petra\"", page);
            // The saved gender 0 shows as Female in the list.
            Assert.Contains("<option selected=\"selected\" value=\"0\">Female</option>", page);
            Assert.Contains("value=\"1 Mill Lane\"", page);
            Assert.Contains("value=\"07700 2\"", page);
            Assert.Contains("<option selected=\"selected\" value=\"16\">Manchester</option>", page);
            page = site.Get("/usercompanydetail.aspx").Html;
            Assert.Contains("value=\"" + company + "\"", page);
            // The logo link sits in single quotes and refers to a CompanyLogo path through the
            // image handler.
            string logo = Regex.Match(page, "/ImageHandler\\.ashx\\?file=[^']+/CompanyLogo[^']*").Value;
            Assert.NotEmpty(logo);
            // HtmlDecode turns the &amp; of the page into & before the request.
            site.Get(WebUtility.HtmlDecode(logo));
            Assert.Equal(HttpStatusCode.OK, site.Status);
        }

        static int Category(string name, int parentId)
        {
            // Each level is created as a child of parentId, and 0 makes a top-level category.
            BLAdminCategory categories = new BLAdminCategory();
            // InsertCategory must report a positive result or the test stops here.
            Assert.True(categories.InsertCategory(new PLAdminCategory { CategoryName = name, Parent_Id = parentId, Position = 0, IsActive = true }) > 0);
            // The new id is found by name among the children of parentId; First throws if no row
            // matches, and the tagged name keeps earlier runs from matching.
            return categories.SelectCategoryByParent(parentId).Tables[0].AsEnumerable().First(r => (string)r["CategoryName"] == name).Field<int>("Category_Id");
        }

        [Fact]
        public void AMemberPostsAProductInAFourLevelCategoryAndItIsListed()
        {
            string tag = Unique();
            // Each level is a child of the one before, giving a chain four levels deep.
            int level1 = Category("Machines " + tag, 0), level2 = Category("Pumps " + tag, level1);
            int level3 = Category("Water pumps " + tag, level2), level4 = Category("Well pumps " + tag, level3);
            string email;
            SiteClient site = VerifiedMember(out email);

            site.Get("/product.aspx");
            // Each postback sends the levels already chosen plus one more, so the page fills the
            // next list down.
            site.Post("lbCategoryLevel1=" + level1);
            site.Post("lbCategoryLevel1=" + level1, "lbCategoryLevel2=" + level2);
            string page = site.Post("lbCategoryLevel1=" + level1, "lbCategoryLevel2=" + level2,
                "lbCategoryLevel3=" + level3).Html;
            Assert.Contains(">Well pumps " + tag + "</option>", page);
            page = site.Post("lbCategoryLevel1=" + level1, "lbCategoryLevel2=" + level2,
                "lbCategoryLevel3=" + level3, "lbCategoryLevel4=" + level4, "btnCategoryNext=Next").Html;
            Assert.Contains("Well pumps " + tag, page);

            string product = "Deep well pump " + tag;
            // The same fields are posted twice below, so the second post repeats the product name
            // exactly.
            string[] posted = { "lbCategoryLevel1=" + level1, "lbCategoryLevel2=" + level2, "lbCategoryLevel3=" + level3, "lbCategoryLevel4=" + level4,
                "txtProductName=" + product, "txtMinOrderQuantity=5", "txtFOBPriceStarts=100", "txtFOBPriceEnds=150", "txtDeliveryTime=2 weeks", "btnSubmit=Submit" };
            var files = new Dictionary<string, byte[]> { { "FUProductPhoto|pump.png", Png } };
            page = site.Post(files, posted).Html;
            // The message panel is shown after a successful submit.
            Assert.Matches("divMessage\" style=\"display:block;\"", page);
            // the same name again is refused
            Assert.Contains("Product Name already exists", site.Post(files, posted).Html);

            SiteClient visitor = new SiteClient(Site, true);
            // A visitor who is not signed in sees the product under its top-level category.
            Assert.Contains(">" + product + "</a>", visitor.Get("/products.aspx?rid1=" + level1).Html);
            page = visitor.Get("/products.aspx?rid4=" + level4).Html;
            // The detail page link ends in -pid- and a number, and sits in single quotes just
            // before the product name.
            string detail = Regex.Match(page, "href='(/[^']+-pid-\\d+\\.html)'>" + product + "<").Groups[1].Value;
            // The detail page shows the uploaded photo through the image handler under its file
            // name pump.png.
            string photo = Regex.Match(visitor.Get(detail).Html, "/ImageHandler\\.ashx\\?file=pump\\.png[^\"']*").Value;
            Assert.NotEmpty(photo);
            visitor.Get(WebUtility.HtmlDecode(photo));
            Assert.Equal(HttpStatusCode.OK, visitor.Status);
        }

        [Fact]
        public void TheAccountPagesOpenForAMemberAndTheCompanyDetailsSave()
        {
            string email;
            SiteClient site = VerifiedMember(out email);
            Assert.Contains("<h1>Upgrade membership</h1>", site.Get("/usermembership.aspx").Html);
            Assert.Contains("<h1>Settings</h1>", site.Get("/usersettings.aspx").Html);
            // Fetching the company details page also readies its form for the post that follows.
            Assert.Contains(">Manufacturer</option>", site.Get("/usercompanydetail.aspx").Html);

            string tag = Unique();
            // The mini web name gets the tag too, so it is new on each run.
            site.Post("txtCompanyName=Forge " + tag, "txtCompanyIntroduction=We forge.",
                "ddlBusinessType=4", "txtMiniWebName=forge" + tag, "btnSavePersonalInfo=Save");

            string page = site.Get("/usercompanydetail.aspx").Html;
            Assert.Contains("value=\"Forge " + tag + "\"", page);
            Assert.Contains("value=\"forge" + tag + "\"", page);
            // Business type 4 was posted, so its option is the selected one.
            Assert.Contains("<option selected=\"selected\" value=\"4\">", page);
        }
    }
}
