/*
 * Drives the administration site of a running host over HTTP: each test opens pages and posts
 * forms through a SiteClient, then checks labels, field values, list markup, final paths and
 * whether served images answer. Admin() yields a signed-in client that the helpers share.
 * AddCategory, AddUser, SelectUser and PickSampleCategory build the state a test needs, and every
 * created name carries a fresh Unique() tag so reruns against the same database still match only
 * their own rows. Order matters: product and detail pages act on the user that SelectUser last
 * chose, and CategoryId, Option and SelectedText read whatever page the client holds at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The administration site's jobs (A1 to A16) through the served b2b host (scripts/start.sh b2b):
    /// pages opened and forms posted back as a browser does, ViewState and uploads included.
    /// </summary>
    public class WebAdministratorSiteTests
    {
        /// <summary>
        /// Base address handed to every SiteClient; the tests need the site already listening here,
        /// and the paths passed to Get are relative to it.
        /// </summary>
        const string Site = "http://127.0.0.1:8081";

        // An 120x60 red PNG: wide enough for ImageHandler's watermark.
        internal static readonly byte[] Png = SiteClient.Png(120, 60);

        /// <summary>
        /// Eight hex characters of a new GUID (format N has no dashes). They go into names, emails
        /// and mini-site names, so a row created by this run can be found even when earlier runs
        /// left rows behind.
        /// </summary>
        static string Unique() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>A signed-in administrator's browser.</summary>
        internal static SiteClient Admin()
        {
            // The login page is fetched first so that the following Post has a form to post back
            // to.
            SiteClient b = new SiteClient(Site, true).Get("/WebAdministrator/Anonymous/Login.aspx");
            b.Post("txtAccountName=admin@example.org", "txtAccountPwd=Admin#2026", "btnLogin=x");
            // Signing in successfully ends on the dashboard. Asserting that here makes every test
            // built on Admin fail at sign-in, not later with a less clear error.
            Assert.EndsWith("/WebAdministrator/Authenticated/Dashboard.aspx", b.Url.AbsolutePath);
            return b;
        }

        [Fact]
        public void AdministratorSignsInSeesDashboardAndSignsOut()
        {
            // An anonymous request for a page under Authenticated must end on the login page.
            SiteClient b = new SiteClient(Site, true).Get("/WebAdministrator/Authenticated/Dashboard.aspx");
            Assert.EndsWith("/WebAdministrator/Anonymous/Login.aspx", b.Url.AbsolutePath);

            // A wrong password and a malformed account name are posted in turn on the same page.
            // The two different messages show that the format check runs apart from the credential
            // check.
            b.Post("txtAccountName=admin@example.org", "txtAccountPwd=wrong", "btnLogin=x");
            Assert.Equal("Please enter valid email id & password.", b.Text("lblMessage"));
            b.Post("txtAccountName=admin", "txtAccountPwd=x", "btnLogin=x");
            Assert.Equal("* Invalid email format.", b.Text("lblMessage"));

            b.Post("txtAccountName=admin@example.org", "txtAccountPwd=Admin#2026", "btnLogin=x");
            Assert.EndsWith("/Authenticated/Dashboard.aspx", b.Url.AbsolutePath);
            Assert.Equal("Site Administrator", b.Text("lblLoggedName"));
            // The pattern allows any naming-container prefix before $btnSignOut, and it needs type
            // "button" rather than "submit".
            Assert.Matches("<input type=\"button\" name=\"[^\"]*\\$btnSignOut\"", b.Html); // Enter in a text box does not press it

            // After signing out, a protected page must send the browser back to login again, which
            // shows the session ended rather than only the page changing.
            b.Post("btnSignOut=x");
            Assert.EndsWith("/WebAdministrator/Anonymous/Login.aspx", b.Url.AbsolutePath);
            b.Get("/WebAdministrator/Authenticated/Accounts/ManageUsers.aspx");
            Assert.EndsWith("/WebAdministrator/Anonymous/Login.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void RolesAreListed()
        {
            // The role list of a freshly signed-in administrator must contain an Administrator
            // cell.
            Assert.Contains("<td>Administrator</td>", Admin().Get("/WebAdministrator/Authenticated/Accounts/Roles.aspx").Html);
        }

        /// <summary>
        /// Creates a category under up to three parent ids. Two file parts are uploaded, keyed as
        /// field|filename. With fewer than three parents, null is passed in place of the
        /// ddlCategory3 field.
        /// </summary>
        internal static string AddCategory(SiteClient b, string name, params string[] parents)
        {
            b.Get("/WebAdministrator/Authenticated/AddCategory.aspx");
            // Each of the first two parents is posted as its own postback on that list. The loop
            // stops after two levels even when three parents are given, and the third goes with
            // the submit instead.
            for (int i = 0; i < parents.Length && i < 2; i++)
                b.Post("ddlCategory" + (i + 1) + "=" + parents[i], "ddlCategory" + (i + 1));
            b.Post(new Dictionary<string, byte[]> { { "FUBanner|banner.png", Png }, { "FUIcon|icon.png", Png } }, "txtCategoryName=" + name,
                "txtDescription=About " + name, parents.Length > 2 ? "ddlCategory3=" + parents[2] : null, "btnSubmit=x");
            Assert.Equal("category successfully updated.", b.Text("LabelMessage"));
            // The add page does not show the new id, so it is looked up from the category list by
            // name.
            return CategoryId(b, name, parents);
        }

        /// <summary>The category's id as the category list shows it, filtered down to its parent (a top
        /// category's from the first parent list, as the list pages through all categories).</summary>
        static string CategoryId(SiteClient b, string name, params string[] parents)
        {
            b.Get("/WebAdministrator/Authenticated/ManageCategories.aspx");
            if (parents.Length == 0) return Option(b, "ddlCategory1", name);
            for (int i = 0; i < parents.Length; i++)
                b.Post("ddlCategory" + (i + 1) + "=" + parents[i], "ddlCategory" + (i + 1));
            // Needs an id cell made of digits and then a cell with exactly this name, with
            // whitespace allowed between them. Regex.Escape makes the name's characters literal.
            // For example, "<td>17</td>" followed by "<td>Leaf x</td>" returns "17". The result is
            // null when the row is absent, and the delete check relies on that.
            Match m = Regex.Match(b.Html, @"<td>(\d+)</td>\s*<td>" + Regex.Escape(name) + "</td>");
            return m.Success ? m.Groups[1].Value : null;
        }

        [Fact]
        public void CategoriesAreAddedThreeLevelsDeepFilteredEditedAndDeleted()
        {
            SiteClient b = Admin();
            string tag = Unique();
            // Each level is created under the ids returned for the levels above it, so the middle
            // id becomes the leaf's second parent.
            string top = AddCategory(b, "Top " + tag);
            string middle = AddCategory(b, "Middle " + tag, top);
            string leaf = AddCategory(b, "Leaf " + tag, top, middle);
            // b.Html still holds the list that CategoryId left filtered by top and middle, and the
            // next two asserts read that page.
            Assert.NotNull(leaf);
            // filtered by its parents, the list shows only the children
            Assert.Contains("<td>Leaf " + tag + "</td>", b.Html);
            Assert.DoesNotContain("<td>Top " + tag + "</td>", b.Html);

            b.Get("/WebAdministrator/Authenticated/AddCategory.aspx?category_Id=" + leaf);
            // Opening the leaf for editing preselects both parents. The third list's value is "0"
            // because the leaf was created with only two parents.
            Assert.Equal(new[] { top, middle, "0" }, new[] { b.Value("ddlCategory1"), b.Value("ddlCategory2"), b.Value("ddlCategory3") });
            string banner = b.Src("imgBannerLogo");
            Assert.Contains("/Uploads/Common/Categories/Banners", banner);
            // The image URL is fetched with the same client. The uploaded file must come back as a
            // PNG, not just appear as a link.
            SiteClient image = b.Fetch(banner);
            Assert.Equal(HttpStatusCode.OK, image.Status);
            Assert.Equal("image/png", image.ContentType);

            // Only the new name is posted. The id looked up afterwards must be unchanged, which
            // proves the post edited the row rather than adding another.
            b.Post("txtCategoryName=Leaf2 " + tag, "btnSubmit=x");
            Assert.Equal("category successfully updated.", b.Text("LabelMessage"));
            Assert.Equal(leaf, CategoryId(b, "Leaf2 " + tag, top, middle));

            b.Get("/WebAdministrator/Authenticated/AddCategory.aspx?category_Id=" + leaf);
            string icon = b.Src("imgIconLogo");
            Assert.Equal(HttpStatusCode.OK, b.Fetch(icon).Status);
            // Posting only the link's name removes the icon. Its old URL must then stop answering
            // OK, showing the file itself is gone and not just unlinked.
            b.Post("lnkbtnRemoveIconPhoto");
            Assert.NotEqual(HttpStatusCode.OK, b.Fetch(icon).Status);

            // Filtering the list by top shows its children, so the middle row can be found. The
            // delete link is then located from that row's id cell.
            b.Get("/WebAdministrator/Authenticated/ManageCategories.aspx").Post("ddlCategory1=" + top, "ddlCategory1");
            b.Post(b.Near("<td>" + middle + "</td>", "lnkbtnDelete"));
            // Once the middle level is deleted, CategoryId finds no row under top and returns
            // null.
            Assert.Null(CategoryId(b, "Middle " + tag, top));
        }

        /// <summary>Adds a user with a photo on AddUser and returns its id from the user list.</summary>
        static string AddUser(SiteClient b, string tag)
        {
            // The password and its confirmation are equal so that validation passes. The tag goes
            // into both the email and the first name, so the new row can be matched later.
            // ddlRoleName picks a role by its option value.
            b.Get("/WebAdministrator/Authenticated/Accounts/AddUser.aspx").Post(new Dictionary<string, byte[]> { { "FUPhoto|me.png", Png } },
                "txtEmail=user" + tag + "@example.org", "txtPassword=Pw#" + tag, "txtConfirmPassword=Pw#" + tag,
                "txtFirstName=Ann" + tag, "txtLastName=Lee", "ddlRoleName=2", "btnSubmit=x");
            Assert.Equal("User successfully updated.", b.Text("LabelMessage"));
            b.Get("/WebAdministrator/Authenticated/Accounts/ManageUsers.aspx");
            // Matches the id cell that comes before the full-name cell. If nothing matches, the
            // result is an empty string rather than null, unlike CategoryId.
            return Regex.Match(b.Html, @"<td>(\d+)</td>\s*<td>Ann" + tag + " Lee</td>").Groups[1].Value;
        }

        /// <summary>The page loads jQuery and jQuery UI, which its tabs' script calls, and the site serves both as JavaScript.</summary>
        internal static void LoadsJQueryUI(SiteClient b)
        {
            foreach (string file in new[] { "jquery-1.7.1.min.js", "jquery-ui-1.8.20.min.js" })
            {
                // If no script tag names the file, the captured src is empty, and the status
                // assert below then fails on that fetch.
                SiteClient script = b.Fetch(Regex.Match(b.Html, "<script type=\"text/javascript\" src=\"([^\"]*/Scripts/" + Regex.Escape(file) + ")\"").Groups[1].Value);
                Assert.Equal(HttpStatusCode.OK, script.Status);
                // Splitting at ';' drops any charset parameter, so only the media type is
                // compared.
                Assert.Equal("application/javascript", script.ContentType.Split(';')[0]);
            }
        }

        static void SelectUser(SiteClient b, string userId)
        {
            b.Get("/WebAdministrator/Authenticated/Accounts/ManageUsers.aspx");
            // The go link is located from the user's id cell. Choosing it must open that user's
            // product list, and later product and detail pages act on this selected user.
            b.Post(b.Near("<td>" + userId + "</td>", "lnkbtnGoUser"));
            Assert.EndsWith("/Authenticated/Accounts/ProductList.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void UsersAreAddedEditedSelectedAndGetACompanyProfileAndContacts()
        {
            SiteClient b = Admin();
            string tag = Unique();
            string userId = AddUser(b, tag);

            b.Get("/WebAdministrator/Authenticated/Accounts/AddUser.aspx?user_Id=" + userId);
            Assert.Equal("user" + tag + "@example.org", b.Value("txtEmail"));
            // The edit page reloads the stored email and must serve the photo uploaded by AddUser.
            Assert.Equal(HttpStatusCode.OK, b.Fetch(b.Src("imgLogo")).Status);
            b.Post("txtLastName=Lee-Smith", "btnSubmit=x");
            Assert.Equal("User successfully updated.", b.Text("LabelMessage"));
            SelectUser(b, userId);
            // After selection, the name label shows the selected user with the edited last name
            // instead of the administrator.
            Assert.Equal("Ann" + tag + " Lee-Smith", b.Text("lblLoggedName"));
            Assert.Matches("<input type=\"button\" name=\"[^\"]*\\$btnSignOut\"", b.Html); // Enter in a text box does not leave the account

            // company profile, with the mini-site name checked against the other companies
            string mini = "mini" + tag;
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            LoadsJQueryUI(b);
            // The profile is posted from the page that LoadsJQueryUI left unchanged, since it only
            // fetched the script files.
            b.Post(new Dictionary<string, byte[]> { { "fuProfileLogo|logo.png", Png } }, "txtCompanyName=Co " + tag, "txtIntroduction=We make pumps.",
                "txtCompanyMiniWebName=" + mini, "btnProfileSubmit=x");
            Assert.Equal("Co " + tag + " successfully updated.", b.Text("LabelProfileMessage"));
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            Assert.Equal("Co " + tag, b.Value("txtCompanyName"));
            Assert.Equal(HttpStatusCode.OK, b.Fetch(b.Src("imgProfileLogo")).Status);

            string other = AddUser(b, Unique());
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + other);
            // A second user posts the same mini-site name. The taken message must appear and the
            // success label must stay empty, so the duplicate is refused before anything is saved.
            b.Post("txtCompanyName=Other", "txtIntroduction=x", "txtCompanyMiniWebName=" + mini, "btnProfileSubmit=x");
            Assert.Contains("This mini-site name is already taken.", b.Html);
            Assert.Equal("", b.Text("LabelProfileMessage"));

            // contacts: added on UserDetail, edited on SaveUserContact, deleted on UserDetail
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            b.Post("txtAddress1=1 Main St", "txtAddress2=Floor 2", "txtZipCode=12345", "txtTelephone=555-0101", "btnContactSubmit=x");
            Assert.Equal("Contact successfully updated.", b.Text("LabelContactMessage"));
            // The new contact's id is read from the edit link that the detail page renders for it.
            string contactId = Regex.Match(b.Html, @"SaveUserContact.aspx\?contact_Id=(\d+)").Groups[1].Value;

            SelectUser(b, other); // the contact opens from its own user's detail page, with another user selected
            // The edit page is opened by contact id alone, while a different user is selected.
            b.Get("/WebAdministrator/Authenticated/SaveUserContact.aspx?contact_Id=" + contactId);
            Assert.Equal("1 Main St", b.Value("txtAddress1"));
            b.Post("txtAddress1=2 Side St", "btnSubmit=x");
            Assert.Equal("Contact successfully updated.", b.Text("LabelMessage"));

            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            // The list shows both address lines joined by a comma, and the old first line must be
            // gone.
            Assert.Contains("<td>2 Side St, Floor 2</td>", b.Html);
            Assert.DoesNotContain("1 Main St", b.Html);
            // The delete link is located from the contact's edit anchor, whose href is written
            // with single quotes.
            b.Post(b.Near("contact_Id=" + contactId + "'>Edit</a>", "lnkbtnDeleteContact"));
            Assert.DoesNotContain("2 Side St", b.Html);
        }

        static string Option(SiteClient b, string list, string text)
        {
            // Cuts out the select whose name ends with the list id, so any naming-container prefix
            // is allowed. The match runs lazily to the first closing tag, and Singleline lets it
            // cross line breaks. It then finds the option whose text is exactly the given text.
            // For example, list ddlCategory1 and text "Pumps" with value="7">Pumps</option> gives
            // "7". Returns null when there is no such option.
            string select = Regex.Match(b.Html, "<select name=\"[^\"]*" + list + "\".*?</select>", RegexOptions.Singleline).Value;
            Match m = Regex.Match(select, "value=\"(\\d+)\">" + Regex.Escape(text) + "</option>");
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>Picks the sample path Machinery / Pumps / Water pumps / Submersible pumps in four lists.</summary>
        static string PickSampleCategory(SiteClient b, string list)
        {
            string[] names = { "Machinery", "Pumps", "Water pumps" };
            for (int i = 0; i < 3; i++)
                b.Post(list + (i + 1) + "=" + Option(b, list + (i + 1), names[i]), list + (i + 1));
            // The fourth level is returned as a field=value string instead of being posted, so the
            // caller sends it with its submit. For "ddlCategory" this returns "ddlCategory4="
            // followed by that option's value.
            return list + "4=" + Option(b, list + "4", "Submersible pumps");
        }

        static string SelectedText(SiteClient b, string list)
        {
            // b.Name gives the list's full posted name. That name is escaped so its
            // naming-container characters match literally.
            string select = Regex.Match(b.Html, "<select name=\"" + Regex.Escape(b.Name(list)) + "\".*?</select>", RegexOptions.Singleline).Value;
            // Takes the selected option's text and HTML-decodes it so entities compare as plain
            // text. When no option is selected, the result is an empty string.
            return WebUtility.HtmlDecode(Regex.Match(select, "<option selected=\"selected\" value=\"[^\"]*\">([^<]*)</option>").Groups[1].Value);
        }

        [Fact]
        public void ProductsOfTheSelectedUserAreAddedListedEditedDescribedAndDeleted()
        {
            SiteClient b = Admin();
            string tag = Unique();
            string userId = AddUser(b, tag);
            SelectUser(b, userId);

            // AddProduct / ManageProducts
            b.Get("/WebAdministrator/Authenticated/AddProduct.aspx");
            // PickSampleCategory runs as an argument, so its three postbacks finish before this
            // submit. The submit then carries the fourth-level value together with the photo and
            // the name.
            b.Post(new Dictionary<string, byte[]> { { "FUPhoto|pump.png", Png } }, PickSampleCategory(b, "ddlCategory"), "txtProductName=Pump " + tag, "btnSubmit=x");
            Assert.Equal("Product successfully added.", b.Text("LabelMessage"));
            b.Get("/WebAdministrator/Authenticated/ManageProducts.aspx");
            string productId = Regex.Match(b.Html, @"<td>(\d+)</td>\s*<td>Pump " + tag + "</td>").Groups[1].Value;
            // The lookup gives an empty string when the new product is missing from the list.
            Assert.NotEqual("", productId);

            b.Get("/WebAdministrator/Authenticated/AddProduct.aspx?product_Id=" + productId);
            // Reopening the product restores the whole category path down to the fourth list.
            Assert.Equal("Submersible pumps", SelectedText(b, "ddlCategory4"));
            string photo = b.Src("imgLogo");
            Assert.Equal(HttpStatusCode.OK, b.Fetch(photo).Status);
            b.Post("txtProductName=Pump2 " + tag, "btnSubmit=x");
            // An edit shows the same message as an add.
            Assert.Equal("Product successfully added.", b.Text("LabelMessage"));
            // the photo is deleted from the selected user's folder, where it was saved
            b.Post("lnkbtnRemovePhoto");
            Assert.NotEqual(HttpStatusCode.OK, b.Fetch(photo).Status);

            // long description
            b.Get("/WebAdministrator/Authenticated/ProductLongDesc.aspx?pId=" + productId);
            b.Post("txtLongDescription=<p>Deep <b>well</b> " + tag + "</p>", "btnSubmitLongDesc=x");
            // The description is HTML markup. Reading it back unchanged on reload shows it is
            // stored as posted.
            Assert.Equal("saved successfully.", b.Text("lblMessage_LongDesc"));
            b.Get("/WebAdministrator/Authenticated/ProductLongDesc.aspx?pId=" + productId);
            Assert.Equal("<p>Deep <b>well</b> " + tag + "</p>", b.Value("txtLongDescription"));

            // item options and custom attributes
            b.Get("/WebAdministrator/Authenticated/ProductItemList.aspx?pId=" + productId);
            // The item option is chosen by its visible text, and reloading must show it selected.
            b.Post("ddlItemList=" + Option(b, "ddlItemList", "1 kW"), "btnProductItem_Submit=x");
            b.Get("/WebAdministrator/Authenticated/ProductItemList.aspx?pId=" + productId);
            Assert.Equal("1 kW", SelectedText(b, "ddlItemList"));
            b.Post("txtAttributeName=Depth", "txtAttributeValue=30 m", "btnSaveAttribute=x");
            Assert.Equal("Depth successfully saved.", b.Text("lblMessage_CustomItems"));
            b.Post("txtAttributeName=Depth", "txtAttributeValue=40 m", "btnSaveAttribute=x");
            // A second save under the same attribute name is refused, so attribute names are
            // unique for a product.
            Assert.Equal("Depth already exists.", b.Text("lblMessage_CustomItems"));

            b.Get("/WebAdministrator/Authenticated/ManageProducts.aspx");
            // The delete link is located from the product's id cell, and the renamed product must
            // leave the list.
            b.Post(b.Near("<td>" + productId + "</td>", "lnkbtnDelete"));
            Assert.DoesNotContain("Pump2 " + tag, b.Html);
        }

        [Fact]
        public void ProductDetailTabsAddEditAndDescribeAProduct()
        {
            SiteClient b = Admin();
            string tag = Unique();
            SelectUser(b, AddUser(b, tag));

            b.Get("/WebAdministrator/Authenticated/Accounts/ProductDetail.aspx");
            LoadsJQueryUI(b);
            // As on AddProduct, the category postbacks run while the arguments are evaluated,
            // before the first tab is submitted.
            b.Post(new Dictionary<string, byte[]> { { "FUPrimaryPhoto|valve.png", Png } }, PickSampleCategory(b, "ddlPrimaryCategory"),
                "txtPrimaryProductName=Valve " + tag, "btnPrimarySubmit=x");
            // After the first save, the page address carries the new product id. (?i) lets the
            // query key match in any letter case.
            string productId = Regex.Match(b.Url.Query, @"(?i)product_Id=(\d+)").Groups[1].Value;
            Assert.NotEqual("", productId);
            Assert.Equal("Submersible pumps", SelectedText(b, "ddlPrimaryCategory4"));
            Assert.Equal(HttpStatusCode.OK, b.Fetch(b.Src("imgLogo")).Status);
            // Item inputs render as a label followed by a hidden input, and the first such label
            // on the page must read Power.
            Assert.Equal("Power", Regex.Match(b.Html, @"<p>(\w+):\s*<input type=""hidden""").Groups[1].Value);

            b.Post("txtPrimaryProductName=Valve2 " + tag, "btnPrimarySubmit=x");
            Assert.Equal("Product successfully added.", b.Text("LabelMessage"));
            b.Post("txtLongDescription=<p>Brass " + tag + "</p>", "btnSubmitLongDesc=x");
            Assert.Equal("saved successfully.", b.Text("lblMessage_LongDesc"));
            b.Post("txtAttributeName=Size", "txtAttributeValue=DN50", "btnSaveAttribute=x");
            // The edit link is found through its __doPostBack call, where quotes are encoded as
            // &#39;. Posting that control name loads the attribute back into the form.
            b.Post(Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*lnkbtnEdit)&#39;").Groups[1].Value);
            Assert.Equal("DN50", b.Value("txtAttributeValue"));
            b.Post("txtAttributeValue=DN65", "btnSaveAttribute=x");
            // Saving the edited value must replace it, so the old value no longer appears.
            Assert.Contains(">DN65</span>", b.Html);
            Assert.DoesNotContain(">DN50</span>", b.Html);

            b.Get("/WebAdministrator/Authenticated/Accounts/ProductDetail.aspx?product_Id=" + productId);
            // Reopening by id must reload the description saved from the same page.
            Assert.Equal("<p>Brass " + tag + "</p>", b.Value("txtLongDescription"));

            b.Get("/WebAdministrator/Authenticated/Accounts/ProductList.aspx");
            Assert.Contains("<td>Valve2 " + tag + "</td>", b.Html);
            // The selected user's product list shows the renamed product, and deleting it by id
            // removes it.
            b.Post(b.Near("<td>" + productId + "</td>", "lnkbtnDelete"));
            Assert.DoesNotContain("Valve2 " + tag, b.Html);
        }

        [Fact]
        public void ItemNameIsSavedForALevelFourCategory()
        {
            SiteClient b = Admin();
            string name = "Voltage " + Unique();
            b.Get("/WebAdministrator/Authenticated/ProductsItems.aspx");
            // The three list postbacks come first, and then the name is saved against the
            // fourth-level category.
            b.Post(PickSampleCategory(b, "ddlCategory"), "txtProductItemName=" + name, "btnSubmit=x");
            Assert.Equal(name + " saved successfully.", b.Text("LabelMessage"));
        }

        [Fact]
        public void TestingSiteAnswersNothingPassed()
        {
            // The testing site needs no form or session, so a plain HttpClient is used. Both an
            // existing error page and a page that does not exist must answer with the same body.
            using (HttpClient http = new HttpClient())
            {
                Assert.StartsWith("Nothing Passed.", http.GetStringAsync("http://127.0.0.1:8087/404.aspx").Result);
                HttpResponseMessage missing = http.GetAsync("http://127.0.0.1:8087/no-such-page.aspx").Result;
                Assert.StartsWith("Nothing Passed.", missing.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void AMemberIsRefusedByTheAdministratorSignIn()
        {
            string tag = Unique();
            // The user is created with role value 2. Even with correct credentials, that user gets
            // the wrong-password message at the administrator sign-in.
            AddUser(Admin(), tag);
            SiteClient b = new SiteClient(Site, true).Get("/WebAdministrator/Anonymous/Login.aspx");
            b.Post("txtAccountName=user" + tag + "@example.org", "txtAccountPwd=Pw#" + tag, "btnLogin=x");
            Assert.Equal("Please enter valid email id & password.", b.Text("lblMessage"));
        }

        [Fact]
        public void AnEmailInUseIsRefusedAUsersPhotoIsRemovedAndReplacedAndTheUserDeleted()
        {
            SiteClient b = Admin();
            string tag = Unique();
            string userId = AddUser(b, tag);
            b.Get("/WebAdministrator/Authenticated/Accounts/AddUser.aspx");
            // A second user with an email already in use is refused with the adding-failed
            // message.
            b.Post("txtEmail=user" + tag + "@example.org", "txtPassword=Pw#2", "txtConfirmPassword=Pw#2",
                "txtFirstName=Bo" + tag, "txtLastName=Lee", "ddlRoleName=2", "btnSubmit=x");
            Assert.Equal("User adding failed.", b.Text("LabelMessage"));

            b.Get("/WebAdministrator/Authenticated/Accounts/AddUser.aspx?user_Id=" + userId);
            string photo = b.Src("imgLogo");
            // Removing the photo deletes the file, so the old URL stops answering OK.
            b.Post("lnkbtnRemovePhoto");
            Assert.NotEqual(HttpStatusCode.OK, b.Fetch(photo).Status);
            // Only a file part and the submit are posted. The new src is read from the page after
            // the post, and it must be served.
            b.Post(new Dictionary<string, byte[]> { { "FUPhoto|new.png", Png } }, "btnSubmit=x");
            Assert.Equal(HttpStatusCode.OK, b.Fetch(b.Src("imgLogo")).Status);

            b.Get("/WebAdministrator/Authenticated/Accounts/ManageUsers.aspx");
            // The delete link is located from the user's id cell, and the user's name must leave
            // the list.
            b.Post(b.Near("<td>" + userId + "</td>", "lnkbtnDeleteUser"));
            Assert.DoesNotContain("Ann" + tag + " Lee", b.Html);
        }

        [Fact]
        public void ACompanySavedWithoutANewLogoKeepsItsLogoAndAContactOffersTheStatesAndCitiesOfItsCountry()
        {
            SiteClient b = Admin();
            string tag = Unique();
            string userId = AddUser(b, tag);
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId).Post(new Dictionary<string, byte[]> { { "fuProfileLogo|logo.png", Png } },
                "txtCompanyName=Co " + tag, "txtIntroduction=We make valves.", "txtCompanyMiniWebName=mini" + tag, "btnProfileSubmit=x");
            // The second save posts no file part. The logo must still be served afterwards, so
            // saving without an upload keeps the stored logo.
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId).Post("txtCompanyName=Co2 " + tag, "btnProfileSubmit=x");
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            Assert.Equal("Co2 " + tag, b.Value("txtCompanyName"));
            Assert.Equal(HttpStatusCode.OK, b.Fetch(b.Src("imgProfileLogo")).Status);

            // The country and then the state are chosen in separate postbacks, each one filling
            // the next list. The city list must then offer a city of that state.
            b.Post("ddlCountry=2", "ddlCountry");
            b.Post("ddlState=42", "ddlState");
            Assert.Contains(">Houston</option>", b.Html);
        }
    }
}
