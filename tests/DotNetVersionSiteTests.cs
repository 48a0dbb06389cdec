/*
 * Drives the running DotNetVersion site over HTTP with SiteClient and checks what it renders and
 * mails. Each test makes its own client, and each piece of form data carries a fresh GUID so
 * SiteClient.Mails can pick out that test's mail among all the site has sent. The contact tests
 * share the Enquiry form builder, and the registration test also follows the STP cookie back to
 * the home page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Xunit;

namespace Program.Tests
{
    /// <summary>The DotNetVersion site (005) as started by `bash scripts/start.sh dotnetversion`.</summary>
    public class DotNetVersionSiteTests
    {
        const string Site = "http://127.0.0.1:8085";
        const string Thanks = "Thank you for your enquiry";

        [Fact]
        public void EveryPageOpensAndTheMasterMarksItCurrent()
        {
            var client = new SiteClient(Site, true);
            // Each path maps to the text the master page should put inside divCurrentPage; Gallery
            // expects that div to be empty.
            var marked = new Dictionary<string, string> {
                { "/", "default" }, { "/default.aspx", "default" }, { "/About.aspx", "about" }, { "/courses.aspx", "courses" },
                { "/Infrastructure.aspx", "infrastructure" }, { "/Profile.aspx", "profile" }, { "/whyweare.aspx", "whyweare" },
                { "/contact.aspx", "contact" }, { "/Gallery.aspx", "" } };
            foreach (var page in marked)
            {
                string html = client.Get(page.Key).Html;
                Assert.Equal(HttpStatusCode.OK, client.Status);
                // The closing < makes the match exact: for About.aspx the page must hold
                // divCurrentPage">about<, with nothing more inside.
                Assert.Contains("divCurrentPage\">" + page.Value + "<", html);
            }
            // Registration has no entry in the map; it is only checked to open with its form.
            Assert.Contains("txtFirstName", client.Get("/Registration.aspx").Html);
            Assert.Equal(HttpStatusCode.OK, client.Status);
        }

        /// <summary>
        /// A full enquiry with every checked field filled; the changed entries are appended after
        /// the defaults, which is how the blank-field test sends a field again with no value.
        /// </summary>
        static string[] Enquiry(string email, params string[] changed)
        {
            return new[] { "txtSubject=Weekend batch", "txtRequirement=CCNA on Saturdays", "txtFirstName=Ada",
                "txtLastName=Lovelace", "txtCity=Leeds", "txtState=Yorkshire", "txtCountry=UK",
                "txtEmailAddress=" + email, "txtZipCode=LS1", "txtPhoneNo=0113 496 0000",
                "txtGraduationYear=2019", "btnSubmit=Submit" }.Concat(changed).ToArray();
        }

        [Fact]
        public void ContactFormMailsTheEnquiryAndThanks()
        {
            // The GUID makes the address unique, so exactly one mail can match it even when
            // earlier runs left mails behind.
            string email = "ada." + Guid.NewGuid().ToString("N") + "@example.org";
            var client = new SiteClient(Site, true);
            string html = client.Get("/contact.aspx").Post(Enquiry(email)).Html;
            Assert.Contains(Thanks, html);
            Assert.DoesNotContain("txtSubject", html);
            string mail = Assert.Single(SiteClient.Mails("dotnetversion", email));
            foreach (string text in new[] { "To: admin@learningcentre.example", "Subject: Weekend batch", "Ada", "Lovelace",
                "Leeds", "Yorkshire", "UK", "LS1", "0113 496 0000", "2019" })
                Assert.Contains(text, mail);
        }

        [Fact]
        public void ContactFormWithAnEmptyCheckedFieldSendsNothing()
        {
            foreach (string field in new[] { "txtEmailAddress", "txtSubject", "txtRequirement", "txtPhoneNo", "txtFirstName" })
            {
                string token = Guid.NewGuid().ToString("N");
                var client = new SiteClient(Site, true);
                // The token also goes into txtRequirement, so a mail would still be found when the
                // blanked field is the e-mail address itself.
                string html = client.Get("/contact.aspx").Post(Enquiry("ada." + token + "@example.org", "txtRequirement=" + token, field + "=")).Html;
                Assert.Equal(HttpStatusCode.OK, client.Status);
                Assert.DoesNotContain(Thanks, html);
                Assert.Contains("txtSubject", html);
                Assert.Empty(SiteClient.Mails("dotnetversion", token));
            }
        }

        [Fact]
        public void RegistrationMailsAdminAndRegistrantSetsTheCookieAndTheHomePageHidesItsPopup()
        {
            string email = "grace." + Guid.NewGuid().ToString("N") + "@example.org";
            var client = new SiteClient(Site, true);
            Assert.Contains("Registration.aspx", client.Get("/").Html);
            string html = client.Get("/Registration.aspx").Post("txtFirstName=Grace", "txtLastName=Hopper", "ddlGender=2", "txtDay=9",
                "txtMonth=12", "txtYear=1990", "txtQualification=BSc Mathematics",
                "txtCollegeName=Vassar", "txtLocation=Arlington", "txtContactNumber=555 0100",
                "txtEmail=" + email, "chkEmbeddedCourse=on", "chkAgree=on", "btnSubmit=Register").Html;
            Assert.Contains("id=\"divThankyou\" style=\"display:block;\"", html);

            var mails = SiteClient.Mails("dotnetversion", email);
            // Exactly two mails: one to the admin address and one to the registrant, each picked
            // out below by its To line.
            Assert.Equal(2, mails.Count);
            string admin = mails.Single(m => m.Contains("To: info@mailrelay.example"));
            // The form values come back in the admin mail transformed: ddlGender=2 as Female, the
            // day, month and year as 9/12/1990, and the ticked embedded course as EMBEDDED
            // SYSTEMS.
            foreach (string text in new[] { "Subject: Grace Hopper has sent message", ":EMBEDDED SYSTEMS<", ":Female<", ":9/12/1990<",
                ":BSc Mathematics<", ":Vassar<", ":Arlington<", ":555 0100<" })
                Assert.Contains(text, admin);
            string registrant = mails.Single(m => m.Contains("To: " + email));
            Assert.Contains("Dear Grace Hopper", registrant);

            // Registering sets the STP cookie to Registered, and with it the home page no longer
            // links to Registration.aspx.
            Assert.Equal("Registered", client.Cookies.GetCookies(new Uri(Site))["STP"].Value);
            Assert.DoesNotContain("Registration.aspx", client.Get("/").Html);
        }
    }
}
