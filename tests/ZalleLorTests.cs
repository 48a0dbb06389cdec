/*
 * End-to-end checks drive the running ZalleLor site over HTTP, each through its own SiteClient,
 * which keeps one browser's sign-in between calls. Most jobs first register a new user under a
 * fresh address, then post forms and check either the redirect target or text in the returned
 * HTML. Mail-based flows read the message from the pickup folder, pull a link or password out with
 * a regex, and follow it with another client. The helpers Register, SignIn and Location turn a
 * response into the one value each assertion needs.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// ZalleLor (002) as a user meets it: the site that `bash scripts/start.sh zallelor` serves on port 8086,
    /// its MariaDB database zallelor and its mail pickup folder (.run/mail/zallelor).
    /// </summary>
    public partial class ZalleLorTests
    {
        /// <summary>
        /// Base address of every request. Links in mails are absolute, so the tests cut off
        /// Site.Length characters to get the path that SiteClient expects.
        /// </summary>
        const string Site = "http://127.0.0.1:8086";
        static string NewEmail() { return "zl" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@example.com"; }

        /// <summary>
        /// Accepts only a redirect: any other status fails the test here, so callers can compare
        /// the target directly.
        /// </summary>
        static string Location(SiteClient r)
        {
            // HttpStatusCode.Found is 302, the redirect the site sends after a successful form
            // post or a refused page.
            Assert.Equal(HttpStatusCode.Found, r.Status);
            return r.Location;
        }

        /// <summary>Registers a user and returns its id (from the landing address) with its browser signed in.</summary>
        static int Register(SiteClient b, string email, string password)
        {
            // Registration posts the five fields; a good post redirects, so Location also fails
            // the test if validation rejects the form.
            string to = Location(b.Send("/Account/Registration", "User.Email=" + email, "User.Password=" + password, "ConfirmPassword=" + password,
                "User.FirstName=Ann", "User.LastName=Lee"));
            // The landing address ends in the new user's id, e.g.
            // /Reader/ClassSubscription/57?PublisherUserid=0 gives 57; the $ anchor refuses any
            // trailing text.
            Match m = Regex.Match(to, @"/Reader/ClassSubscription/(\d+)\?PublisherUserid=0$");
            Assert.True(m.Success, to);
            return int.Parse(m.Groups[1].Value);
        }

        /// <summary>
        /// Returns the redirect target on success and the page HTML on failure, so one call serves
        /// both the "invalid" and the "/Reader/Dashboard" checks.
        /// </summary>
        static string SignIn(SiteClient b, string email, string password, bool rememberMe = false)
        {
            // RememberMe=on is sent only when asked, because an unchecked checkbox posts no field
            // at all.
            var r = rememberMe ? b.Send("/Account/SignIn", "Email=" + email, "Password=" + password, "RememberMe=on")
                               : b.Send("/Account/SignIn", "Email=" + email, "Password=" + password);
            return r.Status == HttpStatusCode.Found ? r.Location : r.Html;
        }

        [Fact]
        public void Job1_HomePages()
        {
            SiteClient b = new SiteClient(Site);
            // Each page is checked by its exact title tag, which shows the right view was
            // rendered.
            Assert.Contains("<title>ZalleLor - Home</title>", b.Get("/").Html);
            Assert.Contains("<title>ZalleLor - About us</title>", b.Get("/Home/About").Html);
            Assert.Contains("<title>ZalleLor - How it works</title>", b.Get("/Home/Howitworks").Html);
            // Only the status is checked for the review page.
            Assert.Equal(HttpStatusCode.OK, b.Get("/Home/Review").Status);
        }

        [Fact]
        public void Job2_SignUpBoxCarriesEmailToRegistration()
        {
            SiteClient b = new SiteClient(Site);
            string email = NewEmail();
            // Posting the home sign-up box redirects to registration and carries the address over
            // for the next page.
            Assert.EndsWith("/Account/Registration", Location(b.Send("/", "btnSignup=signup", "home_signup_textbox=" + email)));
            // The first visit shows the address filled into the User.Email input.
            Assert.Contains("name=\"User.Email\" value=\"" + email + "\"", b.Get("/Account/Registration").Html);
            // the address is handed on once
            Assert.DoesNotContain(email, b.Get("/Account/Registration").Html);
        }

        [Fact]
        public void Job3_RegisterChecksFieldsAndLandsSignedIn()
        {
            SiteClient b = new SiteClient(Site);
            string email = NewEmail();
            // Mismatched confirmation is rejected before any account is made, so the same address
            // can still be registered below.
            Assert.Contains("* Password doesn't match.", b.Send("/Account/Registration", "User.Email=" + email, "User.Password=secret1",
                "ConfirmPassword=secret2", "User.FirstName=Ann", "User.LastName=Lee").Html);
            // All fields empty shows each required-field message on one page.
            string empty = b.Send("/Account/Registration", "User.Email=", "User.Password=", "ConfirmPassword=", "User.FirstName=", "User.LastName=").Html;
            Assert.Contains("* Email is required.", empty);
            Assert.Contains("* Password is required.", empty);
            Assert.Contains("* First name is required.", empty);

            Register(b, email, "secret1");
            // After Register the same client is signed in, so the profile shows the new address.
            Assert.Contains("<span id=\"email\">" + email + "</span>", b.Get("/Account/MyProfile").Html);
            // A fresh client has no session, and posting the same address is refused as a
            // duplicate.
            Assert.Contains(email + " already exists.", new SiteClient(Site).Send("/Account/Registration", "User.Email=" + email, "User.Password=secret1",
                "ConfirmPassword=secret1", "User.FirstName=Ann", "User.LastName=Lee").Html);
        }

        [Fact]
        public void Job4_SignInAndOutWrongPasswordRememberMe()
        {
            string email = NewEmail();
            // Registration uses a throwaway client so b starts signed out.
            Register(new SiteClient(Site), email, "secret1");

            SiteClient b = new SiteClient(Site);
            Assert.Contains("User name and Password invalid", SignIn(b, email, "wrong12"));
            // A failed sign-in leaves no session: the profile page redirects back to sign-in.
            Assert.EndsWith("/Account/SignIn", Location(b.Get("/Account/MyProfile")));

            Assert.EndsWith("/Reader/Dashboard", SignIn(b, email, "secret1", rememberMe: true));
            Assert.Contains("<span id=\"email\">" + email + "</span>", b.Get("/Account/MyProfile").Html);
            // With RememberMe the sign-in page fills in the address and ticks the box, but must
            // not echo the password.
            string signInPage = b.Get("/Account/SignIn").Html;
            Assert.Contains("name=\"Email\" value=\"" + email + "\"", signInPage);
            Assert.Contains("checked", signInPage);
            Assert.DoesNotContain("secret1", signInPage);

            // Sign-out redirects to the site root, after which the profile again needs sign-in.
            Assert.EndsWith("/", Location(b.Get("/Publisher/SignOut")));
            Assert.EndsWith("/Account/SignIn", Location(b.Get("/Account/MyProfile")));
        }

        [Fact]
        public void Job5_ForgotPasswordMailsResetLink()
        {
            string email = NewEmail();
            Register(new SiteClient(Site), email, "secret1");
            SiteClient b = new SiteClient(Site);
            // An unknown address gets its own message and no mail.
            Assert.Contains("No Account Found with that Email", b.Send("/Account/ForgotPassword", "Email=" + NewEmail()).Html);
            Assert.Contains("A link to reset your password has been sent", b.Send("/Account/ForgotPassword", "Email=" + email).Html);

            string mail = MailTo(email);
            // The reset link is taken from the single-quoted href in the mail body; the token is
            // everything up to the closing quote.
            string link = Regex.Match(mail, @"href='(http://[^']+/Account/ResetPassword\?token=[^']+)'").Groups[1].Value;
            Assert.StartsWith(Site + "/Account/ResetPassword?token=", link);

            SiteClient reader = new SiteClient(Site);
            // Opening the link with a new client shows the reset form, whose hidden field carries
            // the user id posted back below.
            string form = reader.Get(link.Substring(Site.Length)).Html;
            string userId = Regex.Match(form, "name=\"UserForm.UserId\" value=\"(\\d+)\"").Groups[1].Value;
            // "abc" has 3 characters, below the 6-character minimum, so nothing changes.
            Assert.Contains("Password At Least 6 Characters", reader.Send("/Account/ResetPassword", "UserForm.UserId=" + userId, "UserForm.Password=abc", "ConfirmPassword=abc").Html);
            Assert.Contains("Your password has been reset", reader.Send("/Account/ResetPassword", "UserForm.UserId=" + userId, "UserForm.Password=newpass1", "ConfirmPassword=newpass1").Html);

            // Fresh clients prove the old password no longer works and the new one does.
            Assert.Contains("User name and Password invalid", SignIn(new SiteClient(Site), email, "secret1"));
            Assert.EndsWith("/Reader/Dashboard", SignIn(new SiteClient(Site), email, "newpass1"));
            // the link serves one reset only
            Assert.Contains("This reset link has expired", reader.Send("/Account/ResetPassword", "UserForm.UserId=" + userId, "UserForm.Password=again12", "ConfirmPassword=again12").Html);
        }

        [Fact]
        public void Job6_MyProfileEditedWithCompanyLogo()
        {
            SiteClient b = new SiteClient(Site);
            string email = NewEmail();
            Register(b, email, "secret1");
            // Posting btnsave=edit switches the profile into edit mode, which adds the ModifyLogo
            // file input.
            Assert.Contains("name=\"ModifyLogo\"", b.Send("/Account/MyProfile", "btnsave=edit").Html);

            // Builds the multipart edit form with a logo of the given content type and posts it
            // with b, so the signed-in session is used.
            Func<string, byte[], SiteClient> save = (type, logo) =>
            {
                var content = new MultipartFormDataContent();
                content.Add(new StringContent("save"), "btnsave");
                content.Add(new StringContent(email), "User.Email");
                content.Add(new StringContent("Annie"), "User.FirstName");
                content.Add(new StringContent("Lee"), "User.LastName");
                content.Add(new StringContent("Acme"), "User.CompanyName");
                var file = new ByteArrayContent(logo);
                file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(type);
                // The file name follows the type: image/png gets logo.png, anything else logo.gif.
                content.Add(file, "ModifyLogo", "logo" + (type == "image/png" ? ".png" : ".gif"));
                return b.Send("/Account/MyProfile", content);
            };
            // The bytes are a valid PNG, so this refusal comes from the declared type or file name
            // rather than the content.
            Assert.Contains("* Company logo must be in png format.", save("image/gif", SiteClient.Png(1, 1)).Html);
            // A saved profile redirects back to itself.
            Assert.EndsWith("/Account/MyProfile", Location(save("image/png", SiteClient.Png(1, 1))));

            string profile = b.Get("/Account/MyProfile").Html;
            Assert.Contains("<span id=\"name\">Annie Lee</span>", profile);
            Assert.Contains("<span id=\"company\">Acme</span>", profile);
            // The stored logo is served under /CompanyLogos/ with a .png name.
            string logoUrl = Regex.Match(profile, "<img id=\"logo\" src=\"(/CompanyLogos/[^\"]+\\.png)\"").Groups[1].Value;
            // The served file must match the uploaded bytes exactly, byte for byte.
            Assert.Equal(SiteClient.Png(1, 1), b.Get(logoUrl).Body);
        }

        [Fact]
        public void Job7_ChangePassword()
        {
            SiteClient b = new SiteClient(Site);
            string email = NewEmail();
            Register(b, email, "secret1");
            // A wrong old password is refused before the new pair is compared.
            Assert.Contains("Invalid old password.", b.Send("/Account/ChangePassword", "OldPassword=wrong12", "NewPassword=chg12345", "ReTypePassword=chg12345").Html);
            Assert.Contains("* New password and Retype New password doesn", b.Send("/Account/ChangePassword", "OldPassword=secret1", "NewPassword=chg12345", "ReTypePassword=chg99999").Html);
            // Only this third post changes the password; the two above leave secret1 in place.
            Assert.Contains("Password has been changed", b.Send("/Account/ChangePassword", "OldPassword=secret1", "NewPassword=chg12345", "ReTypePassword=chg12345").Html);
            Assert.Contains("User name and Password invalid", SignIn(new SiteClient(Site), email, "secret1"));
            Assert.EndsWith("/Reader/Dashboard", SignIn(new SiteClient(Site), email, "chg12345"));
        }

        /// <summary>The mail the stand-in SMTP server has put in the pickup folder for this address (the newest one).</summary>
        static string MailTo(string email) { return SiteClient.Mails("zallelor", "To: " + email).Last(); }

        [Fact]
        public void Job8_SignInWithClassRequestAccessCode()
        {
            SiteClient publisher = new SiteClient(Site);
            Register(publisher, NewEmail(), "secret1");
            string invited = NewEmail();
            Register(new SiteClient(Site), invited, "secret1");
            // ClassId=0 asks for a new class; send_request stores it and mails the invited address
            // in one post.
            string page = publisher.Send("/Publisher/BuildClass", "ClassModel.ClassId=0", "ClassModel.ClassName=Requested class", "ClassModel.ClassType=false",
                "IsRequestMailEnabled=true", "RequestMail=" + invited, "btnSubmit=send_request").Html;
            Assert.Contains("Request has been sent to " + invited, page);
            // The returned form holds the id the new class was given, used to check the redirect
            // later.
            string classId = Regex.Match(page, "name=\"ClassModel.ClassId\" value=\"(\\d+)\"").Groups[1].Value;

            string mail = MailTo(invited);
            string link = Regex.Match(mail, @"href='(http://[^']+/Access/\?accessRequest=[A-Za-z0-9]+)'").Groups[1].Value;
            // The code is the text after the first '=', the accessRequest value.
            string code = link.Substring(link.IndexOf('=') + 1);
            // The mail carries a separate access password that must be posted with the code.
            string password = Regex.Match(mail, @"Access Password : ([A-Za-z0-9]+)").Groups[1].Value;
            Assert.StartsWith(Site + "/Access/", link);

            SiteClient b = new SiteClient(Site);
            // Without a request code the access page sends the visitor to sign-in.
            Assert.EndsWith("/Account/SignIn", Location(b.Get("/Access/Index")));
            // The link's page posts back to the same code, so the code travels in the query
            // string, not the form.
            Assert.Contains("action=\"/Access/Index?accessRequest=" + code + "\"", b.Get(link.Substring(Site.Length)).Html);
            Assert.Contains("Invalid Access Code/ Password.", b.Send("/Access/Index?accessRequest=" + code, "AccessCodePwd=wrong").Html);
            // Code and password together open the requested class directly, with no account
            // sign-in.
            Assert.EndsWith("/Publisher/BuildClass/" + classId, Location(b.Send("/Access/Index?accessRequest=" + code, "AccessCodePwd=" + password)));
            Assert.Contains("name=\"ClassModel.ClassName\" value=\"Requested class\"", b.Get("/Publisher/BuildClass/" + classId).Html);
            // three sign-ins per request
            for (int attempt = 1; attempt < 3; attempt++)
                Location(new SiteClient(Site).Send("/Access/Index?accessRequest=" + code, "AccessCodePwd=" + password));
            // The first success above and the two in the loop make three, so this fourth try with
            // the right password is refused.
            Assert.Contains("Invalid Access Code/ Password.", new SiteClient(Site).Send("/Access/Index?accessRequest=" + code, "AccessCodePwd=" + password).Html);
        }

        [Fact]
        public void Job9_ActForPublisherInRole()
        {
            SiteClient publisher = new SiteClient(Site);
            string publisherEmail = NewEmail();
            // The publisher's id comes from the landing address and is needed for the role link
            // below.
            int publisherId = Register(publisher, publisherEmail, "secret1");
            var content = new MultipartFormDataContent();
            content.Add(new StringContent("save"), "btnsave");
            content.Add(new StringContent(publisherEmail), "User.Email");
            content.Add(new StringContent("Pat"), "User.FirstName");
            content.Add(new StringContent("Lee"), "User.LastName");
            var file = new ByteArrayContent(SiteClient.Png(1, 1));
            file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/png");
            content.Add(file, "ModifyLogo", "logo.png");
            // Location makes sure the profile save succeeded before the logo address is read.
            Location(publisher.Send("/Account/MyProfile", content));
            string logo = Regex.Match(publisher.Get("/Account/MyProfile").Html, "<img id=\"logo\" src=\"([^\"]+)\"").Groups[1].Value;
            Assert.StartsWith("/CompanyLogos/", logo);

            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            // A second user's own profile does not show the publisher's logo.
            Assert.DoesNotContain(logo, b.Get("/Account/MyProfile").Html);
            // Following the role link with the publisher's id switches b's session and redirects
            // to the publisher dashboard.
            Assert.EndsWith("/Publisher/Dashboard", Location(b.Get("/Access/Role?publisherId=" + publisherId + "&roleId=5")));
            // the session now acts for the publisher: the pages carry the publisher's logo
            Assert.Contains("<img id=\"companylogo\" src=\"" + logo + "\"", b.Get("/Account/MyProfile").Html);
        }
    }
}
