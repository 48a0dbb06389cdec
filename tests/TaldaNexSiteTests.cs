/*
 * Tests sign-up, sign-in, remember-me, password reset, admin sign-in, the contact form and static
 * pages against the running site through SiteClient. Forms are always fetched before they are
 * posted, so their ViewState goes back with them. Fresh addresses from NewEmail keep repeated runs
 * from hitting the rule against a used e-mail. Mail is read through SiteClient.Mails. Results the
 * pages cannot show are read or changed directly in MySQL, using the connection string from the
 * configuration file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The Welbefen site (003_TaldaNex) as a visitor uses it, served at http://127.0.0.1:8084 by
    /// `bash scripts/start.sh welbefen`. Forms go through their ViewState round trip.
    /// </summary>
    public class TaldaNexSiteTests
    {
        const string Site = "http://127.0.0.1:8084";
        static readonly string WelbefenDB = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString;

        static string NewEmail(string who)
        {
            // The who prefix tells the tests' addresses apart, and twelve hex characters make each
            // call unique.
            return who + "-" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@example.org";
        }

        static SiteClient SignUp(string email, string password)
        {
            SiteClient v = new SiteClient(Site).Get("/signup").Post("txt_chldSingupFirstName=Ana", "txt_chldSingupLastName=Pérez",
                "txt_chldSingupEmail=" + email, "txt_chldSingupPwd=" + password, "btnSignup=Regístrate");
            // 302 Found means the account was made and the visitor signed in; a refused sign-up
            // re-renders the form instead.
            Assert.Equal(HttpStatusCode.Found, v.Status);
            return v;
        }

        /// <summary>
        /// The page parameter lets a test sign in on a login URL that carries ?redirect=.
        /// </summary>
        static SiteClient SignIn(SiteClient v, string email, string password, string page = "/login")
        {
            return v.Get(page).Post("txt_chldsinginemail=" + email, "txt_chldsiginpwd=" + password, "btn=Ingresar");
        }

        static string PathOf(string location)
        {
            // Resolves a relative or absolute Location against Site and keeps only the path, so
            // comparisons ignore the host.
            return new Uri(new Uri(Site), location).AbsolutePath;
        }

        [Fact]
        public void SignUpRefusesAUsedEmailAndAnEmptyField()
        {
            string email = NewEmail("alta");
            SiteClient member = SignUp(email, "secreto1");
            Assert.Equal("/panel/aprendo", PathOf(member.Location));
            // A new member without a picture gets the default profile image.
            Assert.Contains("src=\"/img/profileimage.jpg\"", member.Get("/community/1").Tag("imgProfile"));

            SiteClient again = new SiteClient(Site).Get("/signup").Post("txt_chldSingupFirstName=Otra", "txt_chldSingupLastName=Vez",
                "txt_chldSingupEmail=" + email, "txt_chldSingupPwd=otra1", "btnSignup=Regístrate");
            // A second sign-up with the same e-mail is refused, and so is one with an empty first
            // name.
            Assert.Equal("Este correo electrónico ya está registrado.", again.Text("lbl_signuperror"));

            SiteClient empty = new SiteClient(Site).Get("/signup").Post("txt_chldSingupFirstName=", "txt_chldSingupLastName=Vez",
                "txt_chldSingupEmail=" + NewEmail("vacio"), "txt_chldSingupPwd=otra1", "btnSignup=Regístrate");
            Assert.Equal("Todos los campos son obligatorios.", empty.Text("lbl_signuperror"));
        }

        [Fact]
        public void SignInRefusesAWrongPasswordOpensTheRedirectAndSignsOut()
        {
            string email = NewEmail("entra");
            SignUp(email, "secreto1");
            SiteClient v = new SiteClient(Site);
            // A wrong password keeps the visitor on the form with an error, and the header's login
            // box stays visible.
            Assert.Equal("El correo electrónico o la contraseña no son correctos.", SignIn(v, email, "otra").Text("lbl_loginerror"));
            Assert.Contains("display:block", v.Get("/about").Tag("toploginbox"));

            // With ?redirect=/about, a correct sign-in goes to /about and hides the header box;
            // signing out redirects to the root.
            SignIn(v, email, "secreto1", "/login?redirect=/about");
            Assert.Equal(HttpStatusCode.Found, v.Status);
            Assert.Equal("/about", PathOf(v.Location));
            Assert.Contains("display:none", v.Get("/about").Tag("toploginbox"));

            Assert.Equal("/", PathOf(v.Get("/signout").Location));
            Assert.Contains("display:block", v.Get("/about").Tag("toploginbox"));

            // The header's own sign-in form works from any page and has its own error label.
            SiteClient top = new SiteClient(Site).Get("/about").Post("txt_siginemail=" + email, "txt_siginpwd=otra", "btnTopSignIn=Ingresar");
            Assert.Equal("El correo electrónico o la contraseña no son correctos.", top.Text("lbl_toploginerror"));
            Assert.Equal("/panel/aprendo", PathOf(top.Get("/about").Post("txt_siginemail=" + email, "txt_siginpwd=secreto1", "btnTopSignIn=Ingresar").Location));
        }

        [Fact]
        public void RememberMePrefillsTheSignInForm()
        {
            string email = NewEmail("recuerda");
            SignUp(email, "secreto1");
            SiteClient v = new SiteClient(Site);
            v.Get("/login").Post("txt_chldsinginemail=" + email, "txt_chldsiginpwd=secreto1", "txt_chldsiginCheckbox=on", "btn=Ingresar");
            Assert.Equal(HttpStatusCode.Found, v.Status);
            // The remembered sign-in must not put the password text into any cookie.
            Assert.DoesNotContain("secreto1", v.Cookies.GetCookieHeader(new Uri(Site)));
            // After signing out, the form is prefilled from this client's cookies with the e-mail
            // and the ticked box, never the password; a fresh client gets no prefill.
            v.Get("/signout").Get("/login");
            Assert.Contains("value=\"" + email + "\"", v.Tag("txt_chldsinginemail"));
            Assert.DoesNotContain("value=", v.Tag("txt_chldsiginpwd"));
            Assert.Contains("checked", v.Tag("txt_chldsiginCheckbox"));
            Assert.Contains("value=\"" + email + "\"", v.Get("/about").Tag("txt_siginemail")); // the header's box too
            Assert.DoesNotContain("value=", v.Tag("txt_siginpwd"));

            Assert.DoesNotContain("value=", new SiteClient(Site).Get("/login").Tag("txt_chldsiginpwd"));
        }

        [Fact]
        public void ForgotPasswordMailsALinkThatSetsANewPassword()
        {
            SiteClient unknown = new SiteClient(Site).Get("/settings/forgotpassword").Post("txt_forgotemail=" + NewEmail("nadie"), "btnForgot=Enviar");
            Assert.Equal("Este correo electrónico no está registrado.", unknown.Text("lbl_forgotmessage"));

            string email = NewEmail("olvida");
            SignUp(email, "secreto1");
            new SiteClient(Site).Get("/settings/forgotpassword").Post("txt_forgotemail=" + email, "btnForgot=Enviar");
            // Exactly one mail must have gone to this address; the link's host is ignored and only
            // the path with its hex token is kept.
            string mail = Assert.Single(SiteClient.Mails("welbefen", "^To: .*" + Regex.Escape(email)));
            string link = Regex.Match(mail, "href=\"http://[^/\"]+(/settings/ResetPassword\\?token=[0-9a-f]+)\"").Groups[1].Value;
            Assert.NotEqual("", link);

            // The reset succeeds, and opening the same link again shows it as expired, so a token
            // works only once.
            SiteClient reset = new SiteClient(Site).Get(link).Post("txt_restpasswrd=nueva22", "txt_Newrestpasswrd=nueva22", "btnSubmitProposal=Guardar");
            Assert.Contains("display:block", reset.Tag("divsuccesupdated"));
            Assert.Contains("display:block", new SiteClient(Site).Get(link).Tag("divlinkexpired"));

            // The old password re-renders the form (200); the new one signs in (302).
            Assert.Equal(HttpStatusCode.OK, SignIn(new SiteClient(Site), email, "secreto1").Status);
            Assert.Equal(HttpStatusCode.Found, SignIn(new SiteClient(Site), email, "nueva22").Status);

            // A link past its expiry date (a day after the mail) is refused.
            new SiteClient(Site).Get("/settings/forgotpassword").Post("txt_forgotemail=" + email, "btnForgot=Enviar");
            // The second mail for this address holds a token different from the first link's.
            string late = SiteClient.Mails("welbefen", "^To: .*" + Regex.Escape(email)).Select(m => Regex.Match(m, "/settings/ResetPassword\\?token=[0-9a-f]+").Value)
                .Single(l => l.Length > 0 && l != link);
            using (MySqlConnection db = new MySqlConnection(WelbefenDB))
            {
                db.Open();
                // Moves that token's expiry an hour into the past directly in the database, since
                // the site offers no way to age a link.
                MySqlCommand expire = new MySqlCommand("UPDATE PasswordTokens SET ExpiryDate = NOW() - INTERVAL 1 HOUR WHERE TokenData = @token", db);
                // The token is the text after the '=' in the link.
                expire.Parameters.AddWithValue("@token", late.Substring(late.IndexOf('=') + 1));
                expire.ExecuteNonQuery();
            }
            Assert.Contains("display:block", new SiteClient(Site).Get(late).Tag("divlinkexpired"));
        }

        [Fact]
        public void AdminSignsInAndTheAdminSiteOpens()
        {
            SiteClient v = new SiteClient(Site);
            // Opening an admin page without signing in redirects to the admin login.
            Assert.Equal("/adminlogin", PathOf(v.Get("/newcourses").Location));
            v.Get("/adminlogin").Post("txt_adminemail=admin@welbefen.local", "txt_adminpwd=otra", "btnAdminLogin=Ingresar");
            Assert.Equal("El correo electrónico o la contraseña no son correctos.", v.Text("lbl_adminerror"));

            v.Get("/adminlogin").Post("txt_adminemail=admin@welbefen.local", "txt_adminpwd=Admin#Welbefen1", "btnAdminLogin=Ingresar");
            // Correct admin credentials land on the new-courses page, which shows the admin header
            // box.
            Assert.Equal("/newcourses", PathOf(v.Location));
            v.Get("/newcourses");
            Assert.Equal(HttpStatusCode.OK, v.Status);
            Assert.Contains("<h1>Cursos nuevos</h1>", v.Html);
            Assert.Contains("display:block", v.Tag("topadminbox"));
        }

        [Fact]
        public void ContactStoresTheMessageAndMailsTheAdministrator()
        {
            string email = NewEmail("contacto");
            string subject = "Consulta " + Guid.NewGuid().ToString("N");
            SiteClient v = new SiteClient(Site).Get("/contacts").Post("txtName=Ana", "txtEmail=" + email, "txtPhone=600100200",
                "txtSubject=" + subject, "txtMessage=¿Hay cursos de cocina?", "btnSave=Enviar");
            Assert.StartsWith("Gracias", v.Text("lblSuccessMessage"));

            // Exactly one mail to the administrator carries this unique subject, and its From line
            // is the visitor's address.
            string mail = Assert.Single(SiteClient.Mails("welbefen", "^To: .*admin@welbefen.local"), m => m.Contains(subject));
            Assert.Contains("From: " + email, mail);
            Assert.Contains("¿Hay cursos de cocina?", mail);

            using (MySqlConnection db = new MySqlConnection(WelbefenDB))
            {
                db.Open();
                // The message must also be stored in the Contacts table under that subject.
                MySqlCommand select = new MySqlCommand("SELECT Email, Message FROM Contacts WHERE Subject = @subject", db);
                select.Parameters.AddWithValue("@subject", subject);
                using (MySqlDataReader row = select.ExecuteReader())
                {
                    Assert.True(row.Read());
                    Assert.Equal(email, row.GetString(0));
                    Assert.Equal("¿Hay cursos de cocina?", row.GetString(1));
                }
            }
        }

        [Fact]
        public void StaticPagesOpenAtTheirUrls()
        {
            // Each path maps to the heading its page must show; an unknown path renders the 404
            // page with status 200.
            var pages = new Dictionary<string, string>
            {
                { "/about", "Acerca de Welbefen" }, { "/privacypolicy", "Política de privacidad" },
                { "/termsandconditions", "Términos y condiciones" }, { "/team", "Nuestro equipo" },
                { "/teach", "Enseña con Welbefen" }, { "/404", "Página no encontrada (404)" },
                { "/502", "Se ha producido un error (502)" }, { "/no/such/page", "Página no encontrada (404)" },
            };
            foreach (var page in pages)
            {
                SiteClient v = new SiteClient(Site).Get(page.Key);
                Assert.Equal(HttpStatusCode.OK, v.Status);
                Assert.Contains("<h1>" + page.Value + "</h1>", v.Html);
            }
            // Asking for the .aspx address directly redirects to /404, while static images are
            // served as they are.
            Assert.Equal("/404", PathOf(new SiteClient(Site).Get("/about.aspx").Location));
            Assert.Equal(HttpStatusCode.OK, new SiteClient(Site).Get("/img/trash.png").Status);
        }
    }
}
