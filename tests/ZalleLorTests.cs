using System;
using System.Configuration;
using System.IO;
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
        const string Site = "http://127.0.0.1:8086";
        static readonly string RepoRoot = FindRepoRoot();

        static string FindRepoRoot()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (d != null && !File.Exists(Path.Combine(d.FullName, "Program.sln"))) d = d.Parent;
            return d.FullName;
        }

        /// <summary>One browser: its own cookies, redirects not followed so that each one can be checked.</summary>
        class Browser
        {
            public readonly CookieContainer Cookies = new CookieContainer();
            readonly HttpClient client;

            public Browser()
            {
                client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Site), Timeout = TimeSpan.FromSeconds(120) };
            }

            public HttpResponseMessage Get(string path) { return client.GetAsync(path).Result; }
            public string GetText(string path) { return Read(Get(path)); }
            public HttpResponseMessage Post(string path, params string[] fields)
            {
                var pairs = Enumerable.Range(0, fields.Length / 2).Select(i => new System.Collections.Generic.KeyValuePair<string, string>(fields[2 * i], fields[2 * i + 1]));
                return client.PostAsync(path, new FormUrlEncodedContent(pairs)).Result;
            }
            public HttpResponseMessage Post(string path, HttpContent content) { return client.PostAsync(path, content).Result; }
            public string PostText(string path, params string[] fields) { return Read(Post(path, fields)); }

            public static string Read(HttpResponseMessage r) { return r.Content.ReadAsStringAsync().Result; }
        }

        static string NewEmail() { return "zl" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@example.com"; }

        static string Location(HttpResponseMessage r)
        {
            Assert.Equal(HttpStatusCode.Found, r.StatusCode);
            return r.Headers.Location.ToString();
        }

        /// <summary>Registers a user and returns its id (from the landing address) with its browser signed in.</summary>
        static int Register(Browser b, string email, string password)
        {
            string to = Location(b.Post("/Account/Registration", "User.Email", email, "User.Password", password, "ConfirmPassword", password,
                "User.FirstName", "Ann", "User.LastName", "Lee"));
            Match m = Regex.Match(to, @"/Reader/ClassSubscription/(\d+)\?PublisherUserid=0$");
            Assert.True(m.Success, to);
            return int.Parse(m.Groups[1].Value);
        }

        static string SignIn(Browser b, string email, string password, bool rememberMe = false)
        {
            var r = rememberMe ? b.Post("/Account/SignIn", "Email", email, "Password", password, "RememberMe", "on")
                               : b.Post("/Account/SignIn", "Email", email, "Password", password);
            return r.StatusCode == HttpStatusCode.Found ? r.Headers.Location.ToString() : Browser.Read(r);
        }

        static byte[] Png()
        {
            // 1x1 red PNG
            return Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");
        }

        [Fact]
        public void Job1_HomePages()
        {
            Browser b = new Browser();
            Assert.Contains("<title>ZalleLor - Home</title>", b.GetText("/"));
            Assert.Contains("<title>ZalleLor - About us</title>", b.GetText("/Home/About"));
            Assert.Contains("<title>ZalleLor - How it works</title>", b.GetText("/Home/Howitworks"));
            Assert.Equal(HttpStatusCode.OK, b.Get("/Home/Review").StatusCode);
        }

        [Fact]
        public void Job2_SignUpBoxCarriesEmailToRegistration()
        {
            Browser b = new Browser();
            string email = NewEmail();
            Assert.EndsWith("/Account/Registration", Location(b.Post("/", "btnSignup", "signup", "home_signup_textbox", email)));
            Assert.Contains("name=\"User.Email\" value=\"" + email + "\"", b.GetText("/Account/Registration"));
            // the address is handed on once
            Assert.DoesNotContain(email, b.GetText("/Account/Registration"));
        }

        [Fact]
        public void Job3_RegisterChecksFieldsAndLandsSignedIn()
        {
            Browser b = new Browser();
            string email = NewEmail();
            Assert.Contains("* Password doesn't match.", b.PostText("/Account/Registration", "User.Email", email, "User.Password", "secret1",
                "ConfirmPassword", "secret2", "User.FirstName", "Ann", "User.LastName", "Lee"));
            string empty = b.PostText("/Account/Registration", "User.Email", "", "User.Password", "", "ConfirmPassword", "", "User.FirstName", "", "User.LastName", "");
            Assert.Contains("* Email is required.", empty);
            Assert.Contains("* Password is required.", empty);
            Assert.Contains("* First name is required.", empty);

            Register(b, email, "secret1");
            Assert.Contains("<span id=\"email\">" + email + "</span>", b.GetText("/Account/MyProfile"));
            Assert.Contains(email + " already exists.", new Browser().PostText("/Account/Registration", "User.Email", email, "User.Password", "secret1",
                "ConfirmPassword", "secret1", "User.FirstName", "Ann", "User.LastName", "Lee"));
        }

        [Fact]
        public void Job4_SignInAndOutWrongPasswordRememberMe()
        {
            string email = NewEmail();
            Register(new Browser(), email, "secret1");

            Browser b = new Browser();
            Assert.Contains("User name and Password invalid", SignIn(b, email, "wrong12"));
            Assert.EndsWith("/Account/SignIn", Location(b.Get("/Account/MyProfile")));

            Assert.EndsWith("/Reader/Dashboard", SignIn(b, email, "secret1", rememberMe: true));
            Assert.Contains("<span id=\"email\">" + email + "</span>", b.GetText("/Account/MyProfile"));
            string signInPage = b.GetText("/Account/SignIn");
            Assert.Contains("name=\"Email\" value=\"" + email + "\"", signInPage);
            Assert.Contains("checked", signInPage);

            Assert.EndsWith("/", Location(b.Get("/Publisher/SignOut")));
            Assert.EndsWith("/Account/SignIn", Location(b.Get("/Account/MyProfile")));
        }

        [Fact]
        public void Job5_ForgotPasswordMailsResetLink()
        {
            string email = NewEmail();
            Register(new Browser(), email, "secret1");
            Browser b = new Browser();
            Assert.Contains("No Account Found with that Email", b.PostText("/Account/ForgotPassword", "Email", NewEmail()));
            Assert.Contains("A link to reset your password has been sent", b.PostText("/Account/ForgotPassword", "Email", email));

            string mail = MailTo(email);
            string link = Regex.Match(mail, @"href='(http://[^']+/Account/ResetPassword\?token=[^']+)'").Groups[1].Value;
            Assert.StartsWith(Site + "/Account/ResetPassword?token=", link);

            Browser reader = new Browser();
            string form = reader.GetText(link.Substring(Site.Length));
            string userId = Regex.Match(form, "name=\"UserForm.UserId\" value=\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("Password At Least 6 Characters", reader.PostText("/Account/ResetPassword", "UserForm.UserId", userId, "UserForm.Password", "abc", "ConfirmPassword", "abc"));
            Assert.Contains("Your password has been reset", reader.PostText("/Account/ResetPassword", "UserForm.UserId", userId, "UserForm.Password", "newpass1", "ConfirmPassword", "newpass1"));

            Assert.Contains("User name and Password invalid", SignIn(new Browser(), email, "secret1"));
            Assert.EndsWith("/Reader/Dashboard", SignIn(new Browser(), email, "newpass1"));
            // the link serves one reset only
            Assert.Contains("This reset link has expired", reader.PostText("/Account/ResetPassword", "UserForm.UserId", userId, "UserForm.Password", "again12", "ConfirmPassword", "again12"));
        }

        [Fact]
        public void Job6_MyProfileEditedWithCompanyLogo()
        {
            Browser b = new Browser();
            string email = NewEmail();
            Register(b, email, "secret1");
            Assert.Contains("name=\"ModifyLogo\"", b.PostText("/Account/MyProfile", "btnsave", "edit"));

            Func<string, byte[], HttpResponseMessage> save = (type, logo) =>
            {
                var content = new MultipartFormDataContent();
                content.Add(new StringContent("save"), "btnsave");
                content.Add(new StringContent(email), "User.Email");
                content.Add(new StringContent("Annie"), "User.FirstName");
                content.Add(new StringContent("Lee"), "User.LastName");
                content.Add(new StringContent("Acme"), "User.CompanyName");
                var file = new ByteArrayContent(logo);
                file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(type);
                content.Add(file, "ModifyLogo", "logo" + (type == "image/png" ? ".png" : ".gif"));
                return b.Post("/Account/MyProfile", content);
            };
            Assert.Contains("* Company logo must be in png format.", Browser.Read(save("image/gif", Png())));
            Assert.EndsWith("/Account/MyProfile", Location(save("image/png", Png())));

            string profile = b.GetText("/Account/MyProfile");
            Assert.Contains("<span id=\"name\">Annie Lee</span>", profile);
            Assert.Contains("<span id=\"company\">Acme</span>", profile);
            string logoUrl = Regex.Match(profile, "<img id=\"logo\" src=\"(/CompanyLogos/[^\"]+\\.png)\"").Groups[1].Value;
            Assert.Equal(Png(), b.Get(logoUrl).Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void Job7_ChangePassword()
        {
            Browser b = new Browser();
            string email = NewEmail();
            Register(b, email, "secret1");
            Assert.Contains("Invalid old password.", b.PostText("/Account/ChangePassword", "OldPassword", "wrong12", "NewPassword", "chg12345", "ReTypePassword", "chg12345"));
            Assert.Contains("* New password and Retype New password doesn", b.PostText("/Account/ChangePassword", "OldPassword", "secret1", "NewPassword", "chg12345", "ReTypePassword", "chg99999"));
            Assert.Contains("Password has been changed", b.PostText("/Account/ChangePassword", "OldPassword", "secret1", "NewPassword", "chg12345", "ReTypePassword", "chg12345"));
            Assert.Contains("User name and Password invalid", SignIn(new Browser(), email, "secret1"));
            Assert.EndsWith("/Reader/Dashboard", SignIn(new Browser(), email, "chg12345"));
        }

        /// <summary>The mail the stand-in SMTP server has put in the pickup folder for this address (the newest one).</summary>
        static string MailTo(string email)
        {
            string folder = Path.Combine(RepoRoot, ".run", "mail", "zallelor");
            return Directory.GetFiles(folder, "*.eml").OrderBy(f => f).Select(File.ReadAllText).Last(t => t.Contains("To: " + email));
        }

        [Fact]
        public void Job8_SignInWithClassRequestAccessCode()
        {
            Browser publisher = new Browser();
            Register(publisher, NewEmail(), "secret1");
            string invited = NewEmail();
            Register(new Browser(), invited, "secret1");
            string page = publisher.PostText("/Publisher/BuildClass", "ClassModel.ClassId", "0", "ClassModel.ClassName", "Requested class", "ClassModel.ClassType", "false",
                "IsRequestMailEnabled", "true", "RequestMail", invited, "btnSubmit", "send_request");
            Assert.Contains("Request has been sent to " + invited, page);
            string classId = Regex.Match(page, "name=\"ClassModel.ClassId\" value=\"(\\d+)\"").Groups[1].Value;

            string mail = MailTo(invited);
            string link = Regex.Match(mail, @"href='(http://[^']+/Access/\?accessRequest=[A-Za-z0-9]+)'").Groups[1].Value;
            string code = link.Substring(link.IndexOf('=') + 1);
            string password = Regex.Match(mail, @"Access Password : ([A-Za-z0-9]+)").Groups[1].Value;
            Assert.StartsWith(Site + "/Access/", link);

            Browser b = new Browser();
            Assert.EndsWith("/Account/SignIn", Location(b.Get("/Access/Index")));
            Assert.Contains("action=\"/Access/Index?accessRequest=" + code + "\"", b.GetText(link.Substring(Site.Length)));
            Assert.Contains("Invalid Access Code/ Password.", b.PostText("/Access/Index?accessRequest=" + code, "AccessCodePwd", "wrong"));
            Assert.EndsWith("/Publisher/BuildClass/" + classId, Location(b.Post("/Access/Index?accessRequest=" + code, "AccessCodePwd", password)));
            Assert.Contains("name=\"ClassModel.ClassName\" value=\"Requested class\"", b.GetText("/Publisher/BuildClass/" + classId));
            // three sign-ins per request
            for (int attempt = 1; attempt < 3; attempt++)
                Location(new Browser().Post("/Access/Index?accessRequest=" + code, "AccessCodePwd", password));
            Assert.Contains("Invalid Access Code/ Password.", new Browser().PostText("/Access/Index?accessRequest=" + code, "AccessCodePwd", password));
        }

        [Fact]
        public void Job9_ActForPublisherInRole()
        {
            Browser publisher = new Browser();
            string publisherEmail = NewEmail();
            int publisherId = Register(publisher, publisherEmail, "secret1");
            var content = new MultipartFormDataContent();
            content.Add(new StringContent("save"), "btnsave");
            content.Add(new StringContent(publisherEmail), "User.Email");
            content.Add(new StringContent("Pat"), "User.FirstName");
            content.Add(new StringContent("Lee"), "User.LastName");
            var file = new ByteArrayContent(Png());
            file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/png");
            content.Add(file, "ModifyLogo", "logo.png");
            Location(publisher.Post("/Account/MyProfile", content));
            string logo = Regex.Match(publisher.GetText("/Account/MyProfile"), "<img id=\"logo\" src=\"([^\"]+)\"").Groups[1].Value;
            Assert.StartsWith("/CompanyLogos/", logo);

            Browser b = new Browser();
            Register(b, NewEmail(), "secret1");
            Assert.DoesNotContain(logo, b.GetText("/Account/MyProfile"));
            Assert.EndsWith("/Publisher/Dashboard", Location(b.Get("/Access/Role?publisherId=" + publisherId + "&roleId=5")));
            // the session now acts for the publisher: the pages carry the publisher's logo
            Assert.Contains("<img id=\"companylogo\" src=\"" + logo + "\"", b.GetText("/Account/MyProfile"));
        }
    }
}
