using System;
using System.Collections.Generic;
using System.Linq;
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
        const string Site = "http://127.0.0.1:8081";

        // An 120x60 red PNG: wide enough for ImageHandler's watermark.
        internal static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAHgAAAA8CAIAAAAiz+n/AAAAsElEQVR4nO3OQQ0AIAADsfk3DS7o40gqoDvb94AfRPhBhB9E+EGEH0T4QYQfRPhBhB9E+EGEH0T4QYQfRPhBhB9E+EGEH0T4QYQfRPhBhB9E+EGEH0T4QYQfRPhBhB9E+EGEH0T4QYQfRPhBhB9E+EGEH0T4QYQfRPhBhB9E+EGEH0T4QYQfRPhBhB9E+EGEH0T4QYQfRPhBhB9E+EGEH0T4QYQfRPhBhB9E+EGEH0Rcvf8Fha+JLF4AAAAASUVORK5CYII=");

        static string Unique() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>A signed-in administrator's browser.</summary>
        internal static Browser Admin()
        {
            Browser b = new Browser();
            b.Get("/WebAdministrator/Anonymous/Login.aspx");
            b.Post(new Dictionary<string, string> { { "txtAccountName", "admin@example.org" }, { "txtAccountPwd", "Admin#2026" } }, button: "btnLogin");
            Assert.EndsWith("/WebAdministrator/Authenticated/Dashboard.aspx", b.Url.AbsolutePath);
            return b;
        }

        [Fact]
        public void AdministratorSignsInSeesDashboardAndSignsOut()
        {
            Browser b = new Browser();
            b.Get("/WebAdministrator/Authenticated/Dashboard.aspx");
            Assert.EndsWith("/WebAdministrator/Anonymous/Login.aspx", b.Url.AbsolutePath);

            b.Post(new Dictionary<string, string> { { "txtAccountName", "admin@example.org" }, { "txtAccountPwd", "wrong" } }, button: "btnLogin");
            Assert.Equal("Please enter valid email id & password.", b.Inner("lblMessage"));
            b.Post(new Dictionary<string, string> { { "txtAccountName", "admin" }, { "txtAccountPwd", "x" } }, button: "btnLogin");
            Assert.Equal("* Invalid email format.", b.Inner("lblMessage"));

            b.Post(new Dictionary<string, string> { { "txtAccountName", "admin@example.org" }, { "txtAccountPwd", "Admin#2026" } }, button: "btnLogin");
            Assert.EndsWith("/Authenticated/Dashboard.aspx", b.Url.AbsolutePath);
            Assert.Equal("Site Administrator", b.Inner("lblLoggedName"));
            Assert.Matches("<input type=\"button\" name=\"[^\"]*\\$btnSignOut\"", b.Html); // Enter in a text box does not press it

            b.Post(null, button: "btnSignOut");
            Assert.EndsWith("/WebAdministrator/Anonymous/Login.aspx", b.Url.AbsolutePath);
            b.Get("/WebAdministrator/Authenticated/Accounts/ManageUsers.aspx");
            Assert.EndsWith("/WebAdministrator/Anonymous/Login.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void RolesAreListed()
        {
            Browser b = Admin();
            b.Get("/WebAdministrator/Authenticated/Accounts/Roles.aspx");
            Assert.Contains("<td>Administrator</td>", b.Html);
        }

        internal static string AddCategory(Browser b, string name, params string[] parents)
        {
            b.Get("/WebAdministrator/Authenticated/AddCategory.aspx");
            Dictionary<string, string> values = new Dictionary<string, string> { { "txtCategoryName", name }, { "txtDescription", "About " + name } };
            for (int i = 0; i < parents.Length; i++)
            {
                if (i < 2) b.Post(new Dictionary<string, string> { { "ddlCategory" + (i + 1), parents[i] } }, target: "ddlCategory" + (i + 1));
                else values["ddlCategory3"] = parents[i];
            }
            b.Post(values, button: "btnSubmit", files: new[] { Tuple.Create("FUBanner", "banner.png", Png), Tuple.Create("FUIcon", "icon.png", Png) });
            Assert.Equal("category successfully updated.", b.Inner("LabelMessage"));
            return CategoryId(b, name, parents);
        }

        /// <summary>The category's id as the category list shows it, filtered down to its parent (a top
        /// category's from the first parent list, as the list pages through all categories).</summary>
        static string CategoryId(Browser b, string name, params string[] parents)
        {
            b.Get("/WebAdministrator/Authenticated/ManageCategories.aspx");
            if (parents.Length == 0) return Option(b, "ddlCategory1", name);
            for (int i = 0; i < parents.Length; i++)
                b.Post(new Dictionary<string, string> { { "ddlCategory" + (i + 1), parents[i] } }, target: "ddlCategory" + (i + 1));
            Match m = Regex.Match(b.Html, @"<td>(\d+)</td>\s*<td>" + Regex.Escape(name) + "</td>");
            return m.Success ? m.Groups[1].Value : null;
        }

        [Fact]
        public void CategoriesAreAddedThreeLevelsDeepFilteredEditedAndDeleted()
        {
            Browser b = Admin();
            string tag = Unique();
            string top = AddCategory(b, "Top " + tag);
            string middle = AddCategory(b, "Middle " + tag, top);
            string leaf = AddCategory(b, "Leaf " + tag, top, middle);
            Assert.NotNull(leaf);
            // filtered by its parents, the list shows only the children
            Assert.Contains("<td>Leaf " + tag + "</td>", b.Html);
            Assert.DoesNotContain("<td>Top " + tag + "</td>", b.Html);

            b.Get("/WebAdministrator/Authenticated/AddCategory.aspx?category_Id=" + leaf);
            Assert.Equal(new[] { top, middle, "0" }, b.Selected("ddlCategory1", "ddlCategory2", "ddlCategory3"));
            string banner = b.ImageUrl("imgBannerLogo");
            Assert.Contains("/Uploads/Common/Categories/Banners", banner);
            HttpResponseMessage image = b.Fetch(banner);
            Assert.Equal(HttpStatusCode.OK, image.StatusCode);
            Assert.Equal("image/png", image.Content.Headers.ContentType.MediaType);

            b.Post(new Dictionary<string, string> { { "txtCategoryName", "Leaf2 " + tag } }, button: "btnSubmit");
            Assert.Equal("category successfully updated.", b.Inner("LabelMessage"));
            Assert.Equal(leaf, CategoryId(b, "Leaf2 " + tag, top, middle));

            b.Get("/WebAdministrator/Authenticated/AddCategory.aspx?category_Id=" + leaf);
            string icon = b.ImageUrl("imgIconLogo");
            Assert.Equal(HttpStatusCode.OK, b.Fetch(icon).StatusCode);
            b.Post(null, target: "lnkbtnRemoveIconPhoto");
            Assert.NotEqual(HttpStatusCode.OK, b.Fetch(icon).StatusCode);

            b.Get("/WebAdministrator/Authenticated/ManageCategories.aspx");
            b.Post(new Dictionary<string, string> { { "ddlCategory1", top } }, target: "ddlCategory1");
            b.Post(null, target: b.RowControl(middle, "lnkbtnDelete"));
            Assert.Null(CategoryId(b, "Middle " + tag, top));
        }

        /// <summary>Adds a user with a photo on AddUser and returns its id from the user list.</summary>
        static string AddUser(Browser b, string tag)
        {
            b.Get("/WebAdministrator/Authenticated/Accounts/AddUser.aspx");
            b.Post(new Dictionary<string, string> {
                { "txtEmail", "user" + tag + "@example.org" }, { "txtPassword", "Pw#" + tag }, { "txtConfirmPassword", "Pw#" + tag },
                { "txtFirstName", "Ann" + tag }, { "txtLastName", "Lee" }, { "ddlRoleName", "2" } },
                button: "btnSubmit", files: new[] { Tuple.Create("FUPhoto", "me.png", Png) });
            Assert.Equal("User successfully updated.", b.Inner("LabelMessage"));
            b.Get("/WebAdministrator/Authenticated/Accounts/ManageUsers.aspx");
            return Regex.Match(b.Html, @"<td>(\d+)</td>\s*<td>Ann" + tag + " Lee</td>").Groups[1].Value;
        }

        /// <summary>The page loads jQuery and jQuery UI, which its tabs' script calls, and the site serves both as JavaScript.</summary>
        internal static void LoadsJQueryUI(Browser b)
        {
            foreach (string file in new[] { "jquery-1.10.2.min.js", "jquery-ui-1.8.20.min.js" })
            {
                HttpResponseMessage script = b.Fetch(Regex.Match(b.Html, "<script type=\"text/javascript\" src=\"([^\"]*/Scripts/" + Regex.Escape(file) + ")\"").Groups[1].Value);
                Assert.Equal(HttpStatusCode.OK, script.StatusCode);
                Assert.Equal("application/javascript", script.Content.Headers.ContentType.MediaType);
            }
        }

        static void SelectUser(Browser b, string userId)
        {
            b.Get("/WebAdministrator/Authenticated/Accounts/ManageUsers.aspx");
            b.Post(null, target: b.RowControl(userId, "lnkbtnGoUser"));
            Assert.EndsWith("/Authenticated/Accounts/ProductList.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void UsersAreAddedEditedSelectedAndGetACompanyProfileAndContacts()
        {
            Browser b = Admin();
            string tag = Unique();
            string userId = AddUser(b, tag);

            b.Get("/WebAdministrator/Authenticated/Accounts/AddUser.aspx?user_Id=" + userId);
            Assert.Equal("user" + tag + "@example.org", b.Value("txtEmail"));
            Assert.Equal(HttpStatusCode.OK, b.Fetch(b.ImageUrl("imgLogo")).StatusCode);
            b.Post(new Dictionary<string, string> { { "txtLastName", "Lee-Smith" } }, button: "btnSubmit");
            Assert.Equal("User successfully updated.", b.Inner("LabelMessage"));
            SelectUser(b, userId);
            Assert.Equal("Ann" + tag + " Lee-Smith", b.Inner("lblLoggedName"));
            Assert.Matches("<input type=\"button\" name=\"[^\"]*\\$btnSignOut\"", b.Html); // Enter in a text box does not leave the account

            // company profile, with the mini-site name checked against the other companies
            string mini = "mini" + tag;
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            LoadsJQueryUI(b);
            b.Post(new Dictionary<string, string> { { "txtCompanyName", "Co " + tag }, { "txtIntroduction", "We make pumps." }, { "txtCompanyMiniWebName", mini } },
                button: "btnProfileSubmit", files: new[] { Tuple.Create("fuProfileLogo", "logo.png", Png) });
            Assert.Equal("Co " + tag + " successfully updated.", b.Inner("LabelProfileMessage"));
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            Assert.Equal("Co " + tag, b.Value("txtCompanyName"));
            Assert.Equal(HttpStatusCode.OK, b.Fetch(b.ImageUrl("imgProfileLogo")).StatusCode);

            string other = AddUser(b, Unique());
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + other);
            b.Post(new Dictionary<string, string> { { "txtCompanyName", "Other" }, { "txtIntroduction", "x" }, { "txtCompanyMiniWebName", mini } }, button: "btnProfileSubmit");
            Assert.Contains("This mini-site name is already taken.", b.Html);
            Assert.Equal("", b.Inner("LabelProfileMessage"));

            // contacts: added on UserDetail, edited on SaveUserContact, deleted on UserDetail
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            b.Post(new Dictionary<string, string> { { "txtAddress1", "1 Main St" }, { "txtAddress2", "Floor 2" }, { "txtZipCode", "12345" }, { "txtTelephone", "555-0101" } },
                button: "btnContactSubmit");
            Assert.Equal("Contact successfully updated.", b.Inner("LabelContactMessage"));
            string contactId = Regex.Match(b.Html, @"SaveUserContact.aspx\?contact_Id=(\d+)").Groups[1].Value;

            SelectUser(b, other); // the contact opens from its own user's detail page, with another user selected
            b.Get("/WebAdministrator/Authenticated/SaveUserContact.aspx?contact_Id=" + contactId);
            Assert.Equal("1 Main St", b.Value("txtAddress1"));
            b.Post(new Dictionary<string, string> { { "txtAddress1", "2 Side St" } }, button: "btnSubmit");
            Assert.Equal("Contact successfully updated.", b.Inner("LabelMessage"));

            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            Assert.Contains("<td>2 Side St, Floor 2</td>", b.Html);
            Assert.DoesNotContain("1 Main St", b.Html);
            b.Post(null, target: Regex.Match(b.Html, @"contact_Id=" + contactId + @"'>Edit</a></td>\s*<td><a id=""[^""]*"" href=""javascript:__doPostBack\(&#39;([^&]*)&#39;").Groups[1].Value);
            Assert.DoesNotContain("2 Side St", b.Html);
        }

        static string Option(Browser b, string list, string text)
        {
            string select = Regex.Match(b.Html, "<select name=\"[^\"]*" + list + "\".*?</select>", RegexOptions.Singleline).Value;
            Match m = Regex.Match(select, "value=\"(\\d+)\">" + Regex.Escape(text) + "</option>");
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>Picks the sample path Machinery / Pumps / Water pumps / Submersible pumps in four lists.</summary>
        static Dictionary<string, string> PickSampleCategory(Browser b, string list)
        {
            string[] names = { "Machinery", "Pumps", "Water pumps" };
            for (int i = 0; i < 3; i++)
                b.Post(new Dictionary<string, string> { { list + (i + 1), Option(b, list + (i + 1), names[i]) } }, target: list + (i + 1));
            return new Dictionary<string, string> { { list + "4", Option(b, list + "4", "Submersible pumps") } };
        }

        [Fact]
        public void ProductsOfTheSelectedUserAreAddedListedEditedDescribedAndDeleted()
        {
            Browser b = Admin();
            string tag = Unique();
            string userId = AddUser(b, tag);
            SelectUser(b, userId);

            // AddProduct / ManageProducts
            b.Get("/WebAdministrator/Authenticated/AddProduct.aspx");
            Dictionary<string, string> values = PickSampleCategory(b, "ddlCategory");
            values["txtProductName"] = "Pump " + tag;
            b.Post(values, button: "btnSubmit", files: new[] { Tuple.Create("FUPhoto", "pump.png", Png) });
            Assert.Equal("Product successfully added.", b.Inner("LabelMessage"));
            b.Get("/WebAdministrator/Authenticated/ManageProducts.aspx");
            string productId = Regex.Match(b.Html, @"<td>(\d+)</td>\s*<td>Pump " + tag + "</td>").Groups[1].Value;
            Assert.NotEqual("", productId);

            b.Get("/WebAdministrator/Authenticated/AddProduct.aspx?product_Id=" + productId);
            Assert.Equal("Submersible pumps", b.SelectedText("ddlCategory4"));
            string photo = b.ImageUrl("imgLogo");
            Assert.Equal(HttpStatusCode.OK, b.Fetch(photo).StatusCode);
            b.Post(new Dictionary<string, string> { { "txtProductName", "Pump2 " + tag } }, button: "btnSubmit");
            Assert.Equal("Product successfully added.", b.Inner("LabelMessage"));
            // the photo is deleted from the selected user's folder, where it was saved
            b.Post(null, target: "lnkbtnRemovePhoto");
            Assert.NotEqual(HttpStatusCode.OK, b.Fetch(photo).StatusCode);

            // long description
            b.Get("/WebAdministrator/Authenticated/ProductLongDesc.aspx?pId=" + productId);
            b.Post(new Dictionary<string, string> { { "txtLongDescription", "<p>Deep <b>well</b> " + tag + "</p>" } }, button: "btnSubmitLongDesc");
            Assert.Equal("saved successfully.", b.Inner("lblMessage_LongDesc"));
            b.Get("/WebAdministrator/Authenticated/ProductLongDesc.aspx?pId=" + productId);
            Assert.Equal("<p>Deep <b>well</b> " + tag + "</p>", b.Value("txtLongDescription"));

            // item options and custom attributes
            b.Get("/WebAdministrator/Authenticated/ProductItemList.aspx?pId=" + productId);
            b.Post(new Dictionary<string, string> { { "ddlItemList", Option(b, "ddlItemList", "1 kW") } }, button: "btnProductItem_Submit");
            b.Get("/WebAdministrator/Authenticated/ProductItemList.aspx?pId=" + productId);
            Assert.Equal("1 kW", b.SelectedText("ddlItemList"));
            b.Post(new Dictionary<string, string> { { "txtAttributeName", "Depth" }, { "txtAttributeValue", "30 m" } }, button: "btnSaveAttribute");
            Assert.Equal("Depth successfully saved.", b.Inner("lblMessage_CustomItems"));
            b.Post(new Dictionary<string, string> { { "txtAttributeName", "Depth" }, { "txtAttributeValue", "40 m" } }, button: "btnSaveAttribute");
            Assert.Equal("Depth already exists.", b.Inner("lblMessage_CustomItems"));

            b.Get("/WebAdministrator/Authenticated/ManageProducts.aspx");
            b.Post(null, target: b.RowControl(productId, "lnkbtnDelete"));
            Assert.DoesNotContain("Pump2 " + tag, b.Html);
        }

        [Fact]
        public void ProductDetailTabsAddEditAndDescribeAProduct()
        {
            Browser b = Admin();
            string tag = Unique();
            SelectUser(b, AddUser(b, tag));

            b.Get("/WebAdministrator/Authenticated/Accounts/ProductDetail.aspx");
            LoadsJQueryUI(b);
            Dictionary<string, string> values = PickSampleCategory(b, "ddlPrimaryCategory");
            values["txtPrimaryProductName"] = "Valve " + tag;
            b.Post(values, button: "btnPrimarySubmit", files: new[] { Tuple.Create("FUPrimaryPhoto", "valve.png", Png) });
            string productId = Regex.Match(b.Url.Query, @"(?i)product_Id=(\d+)").Groups[1].Value;
            Assert.NotEqual("", productId);
            Assert.Equal("Submersible pumps", b.SelectedText("ddlPrimaryCategory4"));
            Assert.Equal(HttpStatusCode.OK, b.Fetch(b.ImageUrl("imgLogo")).StatusCode);
            Assert.Equal("Power", Regex.Match(b.Html, @"<p>(\w+):\s*<input type=""hidden""").Groups[1].Value);

            b.Post(new Dictionary<string, string> { { "txtPrimaryProductName", "Valve2 " + tag } }, button: "btnPrimarySubmit");
            Assert.Equal("Product successfully added.", b.Inner("LabelMessage"));
            b.Post(new Dictionary<string, string> { { "txtLongDescription", "<p>Brass " + tag + "</p>" } }, button: "btnSubmitLongDesc");
            Assert.Equal("saved successfully.", b.Inner("lblMessage_LongDesc"));
            b.Post(new Dictionary<string, string> { { "txtAttributeName", "Size" }, { "txtAttributeValue", "DN50" } }, button: "btnSaveAttribute");
            b.Post(null, target: Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*lnkbtnEdit)&#39;").Groups[1].Value);
            Assert.Equal("DN50", b.Value("txtAttributeValue"));
            b.Post(new Dictionary<string, string> { { "txtAttributeValue", "DN65" } }, button: "btnSaveAttribute");
            Assert.Contains(">DN65</span>", b.Html);
            Assert.DoesNotContain(">DN50</span>", b.Html);

            b.Get("/WebAdministrator/Authenticated/Accounts/ProductDetail.aspx?product_Id=" + productId);
            Assert.Equal("<p>Brass " + tag + "</p>", b.Value("txtLongDescription"));

            b.Get("/WebAdministrator/Authenticated/Accounts/ProductList.aspx");
            Assert.Contains("<td>Valve2 " + tag + "</td>", b.Html);
            b.Post(null, target: b.RowControl(productId, "lnkbtnDelete"));
            Assert.DoesNotContain("Valve2 " + tag, b.Html);
        }

        [Fact]
        public void ItemNameIsSavedForALevelFourCategory()
        {
            Browser b = Admin();
            string name = "Voltage " + Unique();
            b.Get("/WebAdministrator/Authenticated/ProductsItems.aspx");
            Dictionary<string, string> values = PickSampleCategory(b, "ddlCategory");
            values["txtProductItemName"] = name;
            b.Post(values, button: "btnSubmit");
            Assert.Equal(name + " saved successfully.", b.Inner("LabelMessage"));
        }

        [Fact]
        public void TestingSiteAnswersNothingPassed()
        {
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
            AddUser(Admin(), tag);
            Browser b = new Browser();
            b.Get("/WebAdministrator/Anonymous/Login.aspx");
            b.Post(new Dictionary<string, string> { { "txtAccountName", "user" + tag + "@example.org" }, { "txtAccountPwd", "Pw#" + tag } }, button: "btnLogin");
            Assert.Equal("Please enter valid email id & password.", b.Inner("lblMessage"));
        }

        [Fact]
        public void AnEmailInUseIsRefusedAUsersPhotoIsRemovedAndReplacedAndTheUserDeleted()
        {
            Browser b = Admin();
            string tag = Unique();
            string userId = AddUser(b, tag);
            b.Get("/WebAdministrator/Authenticated/Accounts/AddUser.aspx");
            b.Post(new Dictionary<string, string> { { "txtEmail", "user" + tag + "@example.org" }, { "txtPassword", "Pw#2" }, { "txtConfirmPassword", "Pw#2" },
                { "txtFirstName", "Bo" + tag }, { "txtLastName", "Lee" }, { "ddlRoleName", "2" } }, button: "btnSubmit");
            Assert.Equal("User adding failed.", b.Inner("LabelMessage"));

            b.Get("/WebAdministrator/Authenticated/Accounts/AddUser.aspx?user_Id=" + userId);
            string photo = b.ImageUrl("imgLogo");
            b.Post(null, target: "lnkbtnRemovePhoto");
            Assert.NotEqual(HttpStatusCode.OK, b.Fetch(photo).StatusCode);
            b.Post(null, button: "btnSubmit", files: new[] { Tuple.Create("FUPhoto", "new.png", Png) });
            Assert.Equal(HttpStatusCode.OK, b.Fetch(b.ImageUrl("imgLogo")).StatusCode);

            b.Get("/WebAdministrator/Authenticated/Accounts/ManageUsers.aspx");
            b.Post(null, target: b.RowControl(userId, "lnkbtnDeleteUser"));
            Assert.DoesNotContain("Ann" + tag + " Lee", b.Html);
        }

        [Fact]
        public void ACompanySavedWithoutANewLogoKeepsItsLogoAndAContactOffersTheStatesAndCitiesOfItsCountry()
        {
            Browser b = Admin();
            string tag = Unique();
            string userId = AddUser(b, tag);
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            b.Post(new Dictionary<string, string> { { "txtCompanyName", "Co " + tag }, { "txtIntroduction", "We make valves." }, { "txtCompanyMiniWebName", "mini" + tag } },
                button: "btnProfileSubmit", files: new[] { Tuple.Create("fuProfileLogo", "logo.png", Png) });
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            b.Post(new Dictionary<string, string> { { "txtCompanyName", "Co2 " + tag } }, button: "btnProfileSubmit");
            b.Get("/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=" + userId);
            Assert.Equal("Co2 " + tag, b.Value("txtCompanyName"));
            Assert.Equal(HttpStatusCode.OK, b.Fetch(b.ImageUrl("imgProfileLogo")).StatusCode);

            b.Post(new Dictionary<string, string> { { "ddlCountry", "2" } }, target: "ddlCountry");
            b.Post(new Dictionary<string, string> { { "ddlState", "42" } }, target: "ddlState");
            Assert.Contains(">Houston</option>", b.Html);
        }

        /// <summary>A browser for WebForms pages: keeps cookies, reads the form and posts it back.</summary>
        internal sealed class Browser
        {
            readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site), Timeout = TimeSpan.FromMinutes(2) };
            public string Html;
            public Uri Url;

            public void Get(string path) { Read(http.GetAsync(path).Result); }

            public HttpResponseMessage Fetch(string path) { return http.GetAsync(WebUtility.HtmlDecode(path)).Result; }

            void Read(HttpResponseMessage response)
            {
                Html = response.Content.ReadAsStringAsync().Result;
                Url = response.RequestMessage.RequestUri;
                Assert.True(response.IsSuccessStatusCode, Url + " answered " + (int)response.StatusCode + ": " + Regex.Replace(Html, "<[^>]+>", " "));
            }

            /// <summary>The full name of the form field whose id ends in the given control id.</summary>
            public string Name(string id)
            {
                if (id.Contains("$")) return id;
                Match m = Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"");
                if (!m.Success) m = Regex.Match(Html, "__doPostBack\\(&#39;([^&]*\\$" + Regex.Escape(id) + ")&#39;");
                Assert.True(m.Success, "no field " + id + " on " + Url);
                return m.Groups[1].Value;
            }

            Dictionary<string, string> Fields(List<string> files)
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (Match input in Regex.Matches(Html, "<input ([^>]*)>"))
                {
                    Dictionary<string, string> a = Attributes(input.Groups[1].Value);
                    string type = a.ContainsKey("type") ? a["type"] : "text";
                    if (!a.ContainsKey("name")) continue;
                    if (type == "file") files.Add(a["name"]);
                    else if (type == "checkbox") { if (a.ContainsKey("checked")) fields[a["name"]] = "on"; }
                    else if (type != "submit" && type != "button") fields[a["name"]] = a.ContainsKey("value") ? a["value"] : "";
                }
                foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
                {
                    Match chosen = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                    if (!chosen.Success) chosen = Regex.Match(select.Groups[2].Value, "<option[^>]* value=\"([^\"]*)\"");
                    if (chosen.Success) fields[select.Groups[1].Value] = WebUtility.HtmlDecode(chosen.Groups[1].Value);
                }
                foreach (Match area in Regex.Matches(Html, "<textarea [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                    fields[area.Groups[1].Value] = WebUtility.HtmlDecode(Regex.Replace(area.Groups[2].Value, "^\r?\n", ""));
                return fields;
            }

            static Dictionary<string, string> Attributes(string tag)
            {
                Dictionary<string, string> a = new Dictionary<string, string>();
                foreach (Match m in Regex.Matches(tag, "([\\w-]+)=\"([^\"]*)\""))
                    a[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
                return a;
            }

            /// <summary>Posts the form back: values by control id, then a button or a postback target, and files.</summary>
            public void Post(Dictionary<string, string> values, string button = null, string target = null, Tuple<string, string, byte[]>[] files = null)
            {
                List<string> fileFields = new List<string>();
                Dictionary<string, string> fields = Fields(fileFields);
                foreach (KeyValuePair<string, string> v in values ?? new Dictionary<string, string>())
                    fields[Name(v.Key)] = v.Value;
                if (button != null) fields[Name(button)] = "x";
                if (target != null) { fields["__EVENTTARGET"] = Name(target); fields["__EVENTARGUMENT"] = ""; }
                MultipartFormDataContent form = new MultipartFormDataContent();
                foreach (KeyValuePair<string, string> f in fields) form.Add(new StringContent(f.Value), f.Key);
                foreach (string name in fileFields)
                {
                    Tuple<string, string, byte[]> file = (files ?? new Tuple<string, string, byte[]>[0]).FirstOrDefault(t => name.EndsWith("$" + t.Item1));
                    ByteArrayContent content = new ByteArrayContent(file == null ? new byte[0] : file.Item3);
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(file == null ? "application/octet-stream" : "image/png");
                    // a field left empty still goes as a part with an empty file name, as a browser sends it
                    content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"" + name + "\"", FileName = "\"" + (file == null ? "" : file.Item2) + "\"" };
                    form.Add(content);
                }
                Read(http.PostAsync(Url.PathAndQuery, form).Result);
            }

            /// <summary>The text inside the element whose id ends in the given control id.</summary>
            public string Inner(string id)
            {
                Match m = Regex.Match(Html, "id=\"[^\"]*_" + Regex.Escape(id) + "\"[^>]*>([^<]*)<");
                Assert.True(m.Success, "no element " + id + " on " + Url);
                return WebUtility.HtmlDecode(m.Groups[1].Value);
            }

            public string Value(string id) { string v; return Fields(new List<string>()).TryGetValue(Name(id), out v) ? v : null; }

            public string[] Selected(params string[] lists) { return lists.Select(l => Value(l)).ToArray(); }

            public string SelectedText(string id)
            {
                string select = Regex.Match(Html, "<select name=\"" + Regex.Escape(Name(id)) + "\".*?</select>", RegexOptions.Singleline).Value;
                return WebUtility.HtmlDecode(Regex.Match(select, "<option selected=\"selected\" value=\"[^\"]*\">([^<]*)</option>").Groups[1].Value);
            }

            public string ImageUrl(string id)
            {
                Match m = Regex.Match(Html, "<img id=\"[^\"]*_" + Regex.Escape(id) + "\" src=\"([^\"]*)\"");
                return m.Success && m.Groups[1].Value.Length > 0 ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
            }

            /// <summary>The postback name of a link button in the repeater row that starts with the given id cell.</summary>
            public string RowControl(string rowId, string control)
            {
                Match m = Regex.Match(Html, "<td>" + rowId + "</td>.*?__doPostBack\\(&#39;([^&]*\\$" + control + ")&#39;", RegexOptions.Singleline);
                Assert.True(m.Success, "no " + control + " in row " + rowId + " on " + Url);
                return m.Groups[1].Value;
            }
        }
    }
}
