/*
 * Exercises the running shop over HTTP. MakeCatalogue writes a category and a product through the
 * business layer, and the storefront tests read them back from public pages. The admin tests sign
 * in with SignedIn and drive the category and product forms by posting fields and postback
 * targets. Every test puts an eight-character tag from a GUID in its names, so its rows can be
 * found by regex in lists that also hold other tests' data, and RemoveCatalogue cleans up at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The shop (004) as served by `bash scripts/start.sh shopping` on http://127.0.0.1:8083, one
    /// test per job (S1 to S6, S8). Catalogue data is made through the 011 business layer.
    /// </summary>
    public class ShoppingSiteTests
    {
        const string Shop = "http://127.0.0.1:8083";

        /// <summary>A top-level category and a product in it, made through the business layer.</summary>
        static void MakeCatalogue(string tag, out int categoryId, out int productId)
        {
            // InsertCategory does not hand the new id back here, so the category is found again by
            // its tagged name among the top-level categories, those with parent 0.
            new BLAdminCategory().InsertCategory(new PLAdminCategory { CategoryName = "00 Shop " + tag, Description = "d", IsActive = true });
            // First throws if the name is not found; Convert.ToInt32 accepts whatever numeric type
            // the Category_Id column holds.
            categoryId = Convert.ToInt32(new BLAdminCategory().SelectCategoryByParent(0).Tables[0].AsEnumerable()
                .First(r => r["CategoryName"].ToString() == "00 Shop " + tag)["Category_Id"]);
            productId = 0;
            // The prices go in as strings and are expected back as written: the storefront shows
            // MRP 12.34, discount 1.20 (10 %).
            new BLAdminProduct().InsertProduct(new PLAdminProduct
            {
                ProductName = "Shop product " + tag, ProductCode = "C-" + tag, ProductMRPAmount = "12.34", ProductDiscountAmount = "1.20",
                ProductDiscountPercentage = "10", Category_Id = categoryId, IsActive = true, Date_Created = DateTime.Now, LongDescription = "long"
            }, ref productId);
        }

        static void RemoveCatalogue(int categoryId, int productId)
        {
            // The product is removed before its category, since it points at the category through
            // Category_Id.
            new BLAdminProduct().DeleteProduct(productId);
            new BLAdminCategory().DeleteCategory(categoryId);
        }

        static SiteClient SignedIn()
        {
            // A good sign-in answers with a redirect to the dashboard, and the same client is
            // returned so later requests run signed in.
            SiteClient b = new SiteClient(Shop).Get("/admin/account/Login.aspx").Post("txtUserName=storeadmin", "txtPassword=<password>", "btnLogin=x");
            Assert.Equal("/admin/authorized/dashboard.aspx", b.Location);
            return b;
        }

        [Fact] // S1
        public void Storefront_ShowsTheNewestProductsWithTheirPrices()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int categoryId, productId;
            MakeCatalogue(tag, out categoryId, out productId);

            SiteClient b = new SiteClient(Shop);
            string page = b.Get("/").Html;
            Assert.Contains("Shop product " + tag, page);
            Assert.Contains("MRP 12.34, discount 1.20 (10 %)", page);
            // saved without a photo, it shows the placeholder picture
            byte[] image = b.Get(WebUtility.HtmlDecode(Regex.Match(page, "<img src='([^']+)' alt='Shop product " + tag + "'").Groups[1].Value)).Body;
            Assert.Equal("image/png", b.ContentType);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Take(4).ToArray());
            // Cleanup runs only when every assertion above has passed; a failed run leaves its
            // tagged rows behind, which later runs ignore because their tags differ.
            RemoveCatalogue(categoryId, productId);
        }

        [Fact] // S2
        public void ProductsPage_ShowsTheChosenCategoryAndTheProducts()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int categoryId, productId;
            MakeCatalogue(tag, out categoryId, out productId);

            string page = new SiteClient(Shop).Get("/Products.aspx?catid=" + categoryId).Html;
            // The chosen category is listed alone inside ul.category, followed by its products.
            Assert.Contains("<ul class=\"category\"><li>00 Shop " + tag + "</li></ul>", page);
            Assert.Contains("Shop product " + tag, page);
            RemoveCatalogue(categoryId, productId);
        }

        [Fact] // S3
        public void Masters_ShowTheCategoryMenu()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int categoryId, productId;
            MakeCatalogue(tag, out categoryId, out productId);

            // The same menu link must appear on the home page and on the products page, which use
            // different masters.
            string link = "<a href='/Products.aspx?catid=" + categoryId + "'>00 Shop " + tag + "</a>";
            Assert.Contains(link, new SiteClient(Shop).Get("/").Html);
            Assert.Contains(link, new SiteClient(Shop).Get("/Products.aspx?catid=" + categoryId).Html);
            RemoveCatalogue(categoryId, productId);
        }

        [Fact] // S4
        public void AdminSignIn_TakesTheNamedAccountAndRefusesAWrongPassword()
        {
            // A wrong password keeps the login page with its message, and the dashboard still
            // redirects back to login.
            SiteClient b = new SiteClient(Shop).Get("/admin/account/Login.aspx").Post("txtUserName=storeadmin", "txtPassword=wrong", "btnLogin=x");
            Assert.Contains("Invalid credentials. Please try again.", b.Html);
            b.Get("/admin/authorized/dashboard.aspx");
            Assert.Equal("/admin/account/Login.aspx", b.Location);

            SignedIn();
        }

        [Fact] // S5
        public void Dashboard_GreetsTheAdminAndSignsOut()
        {
            SiteClient b = SignedIn();
            Assert.Contains("Hello, storeadmin", b.Get("/admin/authorized/dashboard.aspx").Html);
            Assert.Matches("<input type=\"button\" name=\"[^\"]*\\$btnSignOut\"", b.Html); // Enter in a text box does not press it

            // After sign-out both the dashboard and the catalogue admin pages redirect to login,
            // so the session no longer counts as signed in.
            b.Post("btnSignOut=x");
            Assert.Equal("/admin/account/Login.aspx", b.Location);
            b.Get("/admin/authorized/dashboard.aspx");
            Assert.Equal("/admin/account/Login.aspx", b.Location);
            b.Get("/WebAdministrator/Authenticated/AddProduct.aspx");
            Assert.Equal("/admin/account/Login.aspx", b.Location);
        }

        [Fact] // S6: categories
        public void CatalogueAdmin_AddsListsEditsAndDeletesACategory()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            SiteClient b = SignedIn();
            Assert.Contains("category successfully updated.", b.Get("/WebAdministrator/Authenticated/AddCategory.aspx")
                .Post("txtCategoryName=00 Admin " + tag, "txtDescription=by the form", "btnSubmit=x").Html);

            string list = b.Get("/WebAdministrator/Authenticated/ManageCategories.aspx?x=" + tag).Html;
            // The id is read from the edit link in the cell right after the name; \s* allows line
            // breaks between the two cells.
            string id = Regex.Match(list, "<td>00 Admin " + tag + "</td>\\s*<td><a href='/WebAdministrator/Authenticated/AddCategory.aspx\\?category_Id=(\\d+)'").Groups[1].Value;
            // An empty id means the row or its edit link was not found.
            Assert.NotEqual("", id);

            string edit = "/WebAdministrator/Authenticated/AddCategory.aspx?category_Id=" + id;
            Assert.Contains("value=\"00 Admin " + tag + "\"", b.Get(edit).Html);
            // Saving on the edit page shows the same message as adding.
            Assert.Contains("category successfully updated.", b.Post("txtCategoryName=00 Edited " + tag, "btnSubmit=x").Html);
            list = b.Get("/WebAdministrator/Authenticated/ManageCategories.aspx").Html;
            Assert.Contains("<td>00 Edited " + tag + "</td>", list);

            // The lazy .*? with Singleline stops at the first </tr> after the name, so only this
            // row's cells are searched.
            string row = Regex.Match(list, "<td>00 Edited " + tag + "</td>.*?</tr>", RegexOptions.Singleline).Value;
            // The first __doPostBack target in the row, its quotes encoded as &#39;, is posted
            // back, which deletes the row.
            list = b.Post(Regex.Match(row, "__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value).Html;
            Assert.DoesNotContain("<td>00 Edited " + tag, list);
        }

        [Fact] // S6: products
        public void CatalogueAdmin_AddsListsEditsAndDeletesAProductWithPricesAndLongDescription()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int categoryId, productId;
            MakeCatalogue(tag, out categoryId, out productId);
            SiteClient b = SignedIn();

            Assert.Contains("Product successfully added.", b.Get("/WebAdministrator/Authenticated/AddProduct.aspx").Post("ddlCategory1=" + categoryId,
                "txtProductName=Form product " + tag, "txtProductCode=F-" + tag, "txtProductMRPAmount=250.00", "txtProductDiscountAmount=25.00",
                "txtProductDiscountPercentage=10.00", "txtLongDescription=<p>Long <b>" + tag + "</b></p>", "btnSubmit=x").Html);

            string list = b.Get("/WebAdministrator/Authenticated/ManageProducts.aspx").Html;
            string row = Regex.Match(list, "<td>Form product " + tag + "</td>.*?</tr>", RegexOptions.Singleline).Value;
            // Code and MRP sit in adjacent cells, and 250.00 comes back exactly as typed.
            Assert.Contains("<td>F-" + tag + "</td><td>250.00</td>", row);
            string id = Regex.Match(row, "product_Id=(\\d+)").Groups[1].Value;

            string edit = "/WebAdministrator/Authenticated/AddProduct.aspx?product_Id=" + id;
            string form = b.Get(edit).Html;
            // The long description is shown HTML-encoded in the edit form, so the saved markup is
            // kept as raw tags.
            Assert.Contains("&lt;p&gt;Long &lt;b&gt;" + tag, form);
            Assert.Contains("value=\"25.00\"", form);
            // Only the MRP is sent; the edited row must then show 199.00, and the save reports the
            // same message as adding.
            Assert.Contains("Product successfully added.", b.Post("txtProductMRPAmount=199.00", "btnSubmit=x").Html);
            list = b.Get("/WebAdministrator/Authenticated/ManageProducts.aspx").Html;
            row = Regex.Match(list, "<td>Form product " + tag + "</td>.*?</tr>", RegexOptions.Singleline).Value;
            Assert.Contains("<td>199.00</td>", row);

            list = b.Post(Regex.Match(row, "__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value).Html;
            Assert.DoesNotContain("<td>Form product " + tag, list);
            RemoveCatalogue(categoryId, productId);
        }

        [Fact] // S8
        public void ImageHandler_ServesTheUploadedPhotoResized()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int categoryId, productId;
            MakeCatalogue(tag, out categoryId, out productId);
            SiteClient b = SignedIn();
            string edit = "/WebAdministrator/Authenticated/AddProduct.aspx?product_Id=" + productId;
            // Uploads a 300 by 200 PNG as FUPhoto to the product made by MakeCatalogue, then
            // reloads the edit page.
            b.Get(edit).Post(new Dictionary<string, byte[]> { { "FUPhoto|photo.png", SiteClient.Png(300, 200) } }, "btnSubmit=x");

            // The preview image imgLogo must point at ImageHandler.ashx rather than at the raw
            // file.
            string src = b.Get(edit).Src("imgLogo");
            Assert.StartsWith("/ImageHandler.ashx?file=", src);
            byte[] image = b.Get(src).Body;
            Assert.Equal("image/png", b.ContentType);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Take(4).ToArray());
            // Bytes 16 to 19 of a PNG are the big-endian width from its IHDR chunk; bytes 00 00 00
            // 64 give 100, so the 300-wide upload must come back 100 wide.
            Assert.Equal(100, (image[16] << 24) | (image[17] << 16) | (image[18] << 8) | image[19]);
            RemoveCatalogue(categoryId, productId);
        }
    }
}
