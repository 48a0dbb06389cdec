using System;
using System.Data;
using System.Linq;
using B2BBizLayer.Classes;
using B2BBLFE.Classes;
using B2BPLFE.Classes;
using B2BPropLayer.Classes;
using Xunit;
using Md5 = Utilities.String.StringManipulation;

namespace Program.Tests
{
    /// <summary>The B2B procedures (008_B2BDataLayer/database) through the 011 business layer, as the pages call it.</summary>
    public class B2BDatabaseTests
    {
        static string Unique(string name)
        {
            return name + Guid.NewGuid().ToString("N").Substring(0, 9);
        }

        static int NewUser(string role, out string randomId, out string email)
        {
            randomId = Guid.NewGuid().ToString("N").Substring(0, 9);
            email = Unique("u") + "@example.org";
            int roleId = new BLAdminUser().GetRoles().Tables[0].AsEnumerable().First(r => (string)r["RoleName"] == role).Field<int>("Id");
            PLAdminUser user = new PLAdminUser { RandomId = randomId, Email_Id = email, hashedPassword = Md5.GetMD5HashData("secret"),
                First_Name = "Ana", Last_Name = "Ruiz", IsActive = true, RoleId = roleId, MyPhoto = "me.png" };
            int userId = 0;
            Assert.True(new BLAdminUser().InsertUser(user, ref userId) > 0);
            return userId;
        }

        static int NewCategory(string name, int parentId)
        {
            BLAdminCategory categories = new BLAdminCategory();
            Assert.True(categories.InsertCategory(new PLAdminCategory { CategoryName = name, Parent_Id = parentId, Position = 1, IsActive = true, Banner = "b.png", Icon = "i.png" }) > 0);
            return categories.SelectCategoryByParent(parentId).Tables[0].AsEnumerable().First(r => (string)r["CategoryName"] == name).Field<int>("Category_Id");
        }

        static int NewProduct(string name, int categoryId, int userId)
        {
            int productId = 0;
            Assert.True(new BLAdminProduct().InsertProduct(new PLAdminProduct { ProductName = name, Category_Id = categoryId, User_Id = userId,
                IsActive = true, PrimaryPhoto = "p.png", LongDescription = "<p>long</p>", Date_Created = DateTime.Now }, ref productId) > 0);
            Assert.True(productId > 0);
            return productId;
        }

        [Fact]
        public void CategoriesAreAddedListedByParentUpdatedAndDeleted()
        {
            BLAdminCategory categories = new BLAdminCategory();
            int top = NewCategory(Unique("Top"), 0);
            string childName = Unique("Child");
            int child = NewCategory(childName, top);

            // Editing: T0 is the category, T1 the path of its parent.
            DataSet ds = categories.SelectCategory(child);
            Assert.Equal(2, ds.Tables.Count);
            Assert.Equal(top.ToString(), ds.Tables[0].Rows[0]["Parent_Id"].ToString());
            Assert.True(bool.Parse(ds.Tables[0].Rows[0]["IsActive"].ToString()));
            Assert.Equal(top.ToString(), ds.Tables[1].Rows[0]["node_recId"].ToString());
            Assert.Equal("", ds.Tables[1].Rows[0]["up1_recId"].ToString());

            // No new file posted keeps the banner; removing the icon hands back its file name.
            Assert.Equal(1, categories.UpdateCategory(new PLAdminCategory { Category_Id = child, CategoryName = childName + "x", Parent_Id = top, Position = 2, IsActive = false }));
            Assert.Equal("b.png", categories.SelectCategory(child).Tables[0].Rows[0]["Banner"].ToString());
            string icon = null;
            Assert.True(categories.DeleteCategoryPhoto(child, ref icon, "Icon") > 0);
            Assert.Equal("i.png", icon);

            int total = 0;
            DataSet page = categories.GetCategoryList(1, 2, ref total);
            Assert.Equal(2, page.Tables[0].Rows.Count);
            Assert.True(total >= 2);

            Assert.True(categories.DeleteCategory(child) > 0);
            Assert.Empty(categories.SelectCategoryByParent(top).Tables[0].Rows);
            Assert.Empty(categories.SelectCategory(child).Tables);
        }

        [Fact]
        public void ProductsAreAddedForAUserPagedUpdatedAndDeleted()
        {
            BLAdminProduct products = new BLAdminProduct();
            string randomId, email;
            int userId = NewUser("Supplier", out randomId, out email);
            int category = NewCategory(Unique("Cat"), 0);
            int first = NewProduct(Unique("Pump"), category, userId);
            int second = NewProduct(Unique("Valve"), category, userId);

            // The user's list (count in @RecordCount) and the shop's list (count in @rowCount).
            int count = 0;
            DataSet page = products.SelectProduct(1, 1, ref count, userId);
            Assert.Equal(2, count);
            Assert.Equal(second, page.Tables[0].Rows[0].Field<int>("Product_Id"));
            int all = 0;
            products.SelectProduct(1, 6, ref all);
            Assert.True(all >= 2);

            DataSet one = products.SelectProduct(first);
            Assert.Equal(2, one.Tables.Count);
            Assert.Equal(category.ToString(), one.Tables[1].Rows[0]["node_recId"].ToString());
            Assert.Equal(1, products.UpdateProduct(new PLAdminProduct { Product_Id = first, ProductName = "Renamed", Category_Id = category, IsActive = true, Date_Modified = DateTime.Now }));
            Assert.Equal("p.png", products.SelectProduct(first).Tables[0].Rows[0]["PrimaryPhoto"].ToString());

            // Attributes: a name the product already has is refused.
            Assert.Equal(1, products.SaveProductCustomItems(0, "Colour", "Red", first));
            Assert.Equal(0, products.SaveProductCustomItems(0, "Colour", "Blue", first));

            Assert.True(products.DeleteProduct(first) > 0);
            Assert.Empty(products.SelectProduct(first).Tables);
            products.SelectProduct(1, 10, ref count, userId);
            Assert.Equal(1, count);
        }

        [Fact]
        public void UsersAndRolesAndTheAdministratorLogin()
        {
            BLAdminUser users = new BLAdminUser();
            Assert.Equal(1, users.AdminLogin(null, "admin@example.org", Md5.GetMD5HashData("Admin#2026")).Tables[0].Rows.Count);
            Assert.Equal(0, users.AdminLogin(null, "admin@example.org", Md5.GetMD5HashData("wrong")).Tables[0].Rows.Count);

            string randomId, email;
            int userId = NewUser("Buyer", out randomId, out email);
            // A member is no administrator; an e-mail in use is refused.
            Assert.Equal(0, users.AdminLogin(null, email, Md5.GetMD5HashData("secret")).Tables[0].Rows.Count);
            int again = 0;
            Assert.Equal(0, users.InsertUser(new PLAdminUser { RandomId = "x", Email_Id = email, hashedPassword = "1" }, ref again));

            string folder = null;
            Assert.True(0 < users.UpdateUser(new PLAdminUser { User_Id = userId, Email_Id = email, hashedPassword = "", First_Name = "Eva", Last_Name = "Ruiz", MyPhoto = "" }, ref folder));
            Assert.Equal(randomId, folder);
            DataRow row = users.SelectUser(userId).Tables[0].Rows[0];
            Assert.Equal("Eva", row["First_Name"]);
            Assert.Equal("me.png", row["MyPhoto"]);
            string photo = null;
            Assert.True(users.DeleteMyPhoto(userId, ref folder, ref photo) > 0);
            Assert.Equal("me.png", photo);

            int total = 0;
            Assert.Single(users.SelectUser(1, 1, ref total).Tables[0].Rows.Cast<DataRow>());
            Assert.True(total >= 2);
            Assert.True(users.DeleteUser(userId) > 0);
            Assert.Equal(0, users.SelectUser(userId).Tables[0].Rows.Count);
        }

        [Fact]
        public void CompaniesAndContactsOfAUser()
        {
            string randomId, email, otherRandom, otherEmail;
            int userId = NewUser("Supplier", out randomId, out email);
            int otherId = NewUser("Supplier", out otherRandom, out otherEmail);
            BLAdminCompany companies = new BLAdminCompany();
            string miniweb = Unique("shop");

            Assert.True(companies.ValidateMiniWebSiteName(miniweb, userId));
            string folder = null;
            PLAdminCompany company = new PLAdminCompany { UserId = userId, CompanyName = "Ruiz Pumps", Companyminiwebname = miniweb, BusinessTypeId = 1, CompanyLogo = "logo.png" };
            Assert.True(companies.CompanyDetailSaveChanges(company, ref folder) > 0);
            Assert.Equal(randomId, folder);
            company.CompanyLogo = null;
            company.CompanyName = "Ruiz Pumps Ltd";
            Assert.True(companies.CompanyDetailSaveChanges(company, ref folder) > 0);
            Assert.True(companies.ValidateMiniWebSiteName(miniweb, userId));
            Assert.False(companies.ValidateMiniWebSiteName(miniweb, otherId));
            DataSet profile = companies.GetCompanyProfileDetail(userId);
            Assert.Equal("Ruiz Pumps Ltd", profile.Tables[1].Rows[0]["CompanyName"]);
            Assert.Equal("logo.png", profile.Tables[1].Rows[0]["CompanyLogo"]);

            // A new contact form offers the preset country 1, state 31 and city 1.
            BLAdminContact contacts = new BLAdminContact();
            DataSet form = contacts.GetContacts(userId, 0);
            Assert.Equal(5, form.Tables.Count);
            Assert.Contains(form.Tables[2].AsEnumerable(), r => r.Field<int>("Id") == 31);
            Assert.Contains(form.Tables[3].AsEnumerable(), r => r.Field<int>("Id") == 1);
            Assert.Equal(1, contacts.SaveContact(new PLAdminContact { User_Id = userId, Address1 = "Calle 1", Country_Id = 2, State_Id = 40, City_Id = 11, ContactType_Id = 1 }));
            DataTable saved = contacts.GetContacts(userId).Tables[1];
            Assert.Equal("Los Angeles", saved.Rows[0]["CityName"]);
            Assert.Equal(1, contacts.DeleteContact(saved.Rows[0].Field<int>("Contact_Id")));
            Assert.NotEmpty(contacts.GetCities(40).Tables[0].Rows);
        }

        [Fact]
        public void FrontEndAccountsRegisterVerifyAndLogIn()
        {
            BLFEUser accounts = new BLFEUser();
            DataTable roles = accounts.UserRoles();
            Assert.DoesNotContain(roles.AsEnumerable(), r => (string)r["RoleName"] == "Administrator");
            string code = Guid.NewGuid().ToString("N");
            PLFEUser member = new PLFEUser { RandomId = Unique("").Substring(0, 9), Email = Unique("m") + "@example.org", hashedPassword = Md5.GetMD5HashData("pw1"),
                FirstName = "Li", LastName = "Wei", RoleId = Convert.ToInt32(roles.Rows[0]["RoleId"]), Email_VerificationCode = code };
            Assert.Equal(1, accounts.RegisterAccount(member));
            Assert.Equal(0, accounts.RegisterAccount(member));

            // Before the link is followed the login works but reads unverified; a wrong password gets no table and a message.
            PLFEUser login = new PLFEUser { Email = member.Email, hashedPassword = member.hashedPassword };
            DataSet ds = accounts.VerifyLogin(login);
            Assert.Equal("Li", ds.Tables[0].Rows[0]["First_Name"]);
            Assert.False(login.HasEmailVerified);
            PLFEUser wrong = new PLFEUser { Email = member.Email, hashedPassword = Md5.GetMD5HashData("pw2") };
            Assert.Empty(accounts.VerifyLogin(wrong).Tables);
            Assert.NotEqual("", wrong.OUTPUT_MSG);

            Assert.Equal(member.Email, accounts.UpdateMailVerification(code).Tables[0].Rows[0]["Email_Id"]);
            Assert.Empty(accounts.UpdateMailVerification(code).Tables);
            accounts.VerifyLogin(login);
            Assert.True(login.HasEmailVerified);

            int id = Convert.ToInt32(ds.Tables[0].Rows[0]["Id"]);
            Assert.Equal(1, accounts.SavePersonalDetail(new PLFEUser { User_Id = id, FirstName = "Li", LastName = "Wei", Gender = "Male", MyPhoto = "" }));
            Assert.Equal("1", accounts.GetPersonalProfile(member.Email).Tables[0].Rows[0]["Gender"].ToString());
            Assert.Equal(1, accounts.UpdateResendMailVerification(member.Email, Md5.GetMD5HashData(member.Email)));
        }

        [Fact]
        public void HomeCategoryProductAndMiniWebPages()
        {
            string randomId, email;
            int userId = NewUser("Supplier", out randomId, out email);
            string miniweb = Unique("site");
            string folder = null;
            new BLAdminCompany().CompanyDetailSaveChanges(new PLAdminCompany { UserId = userId, CompanyName = "Wei Valves", Companyminiwebname = miniweb, BusinessTypeId = 2 }, ref folder);
            int top = NewCategory(Unique("Top"), 0);
            int child = NewCategory(Unique("Child"), top);
            int product = NewProduct(Unique("Valve"), child, userId);
            NewProduct(Unique("Pump"), top, userId);

            Assert.Equal(7, new BLPage().GetPage("HomePage").Tables.Count);

            int recordCount;
            DataSet category = new BLPage().GetPage("productcategories", top, 1, 25, out recordCount);
            Assert.Equal(4, category.Tables.Count);
            Assert.Equal(2, recordCount);
            Assert.Equal(top.ToString(), category.Tables[0].Rows[0]["node_recID"].ToString());
            Assert.Single(category.Tables[1].Rows.Cast<DataRow>());

            // The product list of a subcategory: exactly four tables, counts per level never NULL.
            DataSet list = new BLProduct().GetProductListByCategoryID(top, 1, 1);
            Assert.Equal(4, list.Tables.Count);
            Assert.Single(list.Tables[0].Rows.Cast<DataRow>());
            Assert.Equal("2", list.Tables[2].Rows[0]["totalpages"].ToString());
            Assert.Equal("1|1|0|0", string.Join("|", new[] { "cat1count", "cat2count", "cat3count", "cat4count" }.Select(c => list.Tables[3].Rows[0][c].ToString())));

            DataSet detail = new BLProduct().GetProductDetailsWithCompanyProfile(product);
            Assert.Equal("Wei Valves", detail.Tables[0].Rows[0]["CompanyName"]);
            Assert.Equal(child.ToString(), detail.Tables[1].Rows[0]["node_recID"].ToString());
            Assert.Equal(email, new BLProduct().GetSupplierContactDetail(product).Tables[0].Rows[0]["Email_Id"]);

            DataSet home = new BLMiniWebPage().GetPage(miniweb);
            Assert.Equal("1", home.Tables[0].Rows[0]["Years"].ToString());
            Assert.Equal(2, home.Tables[1].Rows.Count);
            Assert.Equal(3, new BLMiniWebPage().GetPage(miniweb, "contactus").Tables.Count);
            Assert.Equal("<p>long</p>", new BLMiniWebPage().GetPage(miniweb, product).Tables[2].Rows[0]["LongDescription"]);
            Assert.Equal(email, new BLMiniWebPage().GetContactDetail(miniweb).Tables[0].Rows[0]["Email_Id"]);
        }

        [Fact]
        public void MembersCommonListsAndPostedProducts()
        {
            BLCommon common = new BLCommon();
            Assert.Contains(common.GetCountries().AsEnumerable(), r => Convert.ToInt32(r["CountryId"]) == 1 && (string)r["Flagname"] != "");
            Assert.Contains(common.GetStates(1).AsEnumerable(), r => Convert.ToInt32(r["StateId"]) == 31);
            Assert.Contains(common.GetCities(31).AsEnumerable(), r => Convert.ToInt32(r["CityId"]) == 1);
            Assert.NotEmpty(common.GetBusinessTypes().AsEnumerable().Select(r => r["BusinessName"]));
            Assert.NotEmpty(common.GetContactTypes().AsEnumerable().Select(r => r["ContactTypeId"]));
            Assert.Equal("-1", common.GetParentCategory().Tables[0].Rows[0]["recId"].ToString());

            // A member posts a product; the same name again is refused.
            string randomId, email;
            NewUser("Supplier", out randomId, out email);
            int category = NewCategory(Unique("Cat"), 0);
            PLProduct posted = new PLProduct { EmailID = email, ProductName = Unique("Gear"), CategoryId = category, MinOrder = "5", FOBPriceStart = 1.5m, FOBPriceEnd = 2m };
            Assert.True(new BLProduct().PostOrSave(posted) > 0);
            Assert.Equal(0, new BLProduct().PostOrSave(posted));
            Assert.Equal(1, new BLProduct().GetProductListByCategoryID(category, 1, 10).Tables[0].Rows.Count);
        }
    }
}
