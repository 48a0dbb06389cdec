using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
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
            new BLAdminCategory().InsertCategory(new PLAdminCategory { CategoryName = "00 Shop " + tag, Description = "d", IsActive = true });
            categoryId = Convert.ToInt32(new BLAdminCategory().SelectCategoryByParent(0).Tables[0].AsEnumerable()
                .First(r => r["CategoryName"].ToString() == "00 Shop " + tag)["Category_Id"]);
            productId = 0;
            new BLAdminProduct().InsertProduct(new PLAdminProduct
            {
                ProductName = "Shop product " + tag, ProductCode = "C-" + tag, ProductMRPAmount = "12.34", ProductDiscountAmount = "1.20",
                ProductDiscountPercentage = "10", Category_Id = categoryId, IsActive = true, Date_Created = DateTime.Now, LongDescription = "long"
            }, ref productId);
        }

        static void RemoveCatalogue(int categoryId, int productId)
        {
            new BLAdminProduct().DeleteProduct(productId);
            new BLAdminCategory().DeleteCategory(categoryId);
        }

        static Browser SignedIn()
        {
            Browser b = new Browser(Shop);
            b.Get("/admin/account/Login.aspx");
            b.Post("/admin/account/Login.aspx", new Dictionary<string, string> { { "txtUserName", "storeadmin" }, { "txtPassword", "<password>" } }, "btnLogin");
            Assert.Equal("/admin/authorized/dashboard.aspx", b.Location);
            return b;
        }

        [Fact] // S1
        public void Storefront_ShowsTheNewestProductsWithTheirPrices()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int categoryId, productId;
            MakeCatalogue(tag, out categoryId, out productId);

            Browser b = new Browser(Shop);
            string page = b.Get("/");
            Assert.Contains("Shop product " + tag, page);
            Assert.Contains("MRP 12.34, discount 1.20 (10 %)", page);
            // saved without a photo, it shows the placeholder picture
            byte[] image = b.GetBytes(WebUtility.HtmlDecode(Regex.Match(page, "<img src='([^']+)' alt='Shop product " + tag + "'").Groups[1].Value));
            Assert.Equal("image/png", b.ContentType);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Take(4).ToArray());
            RemoveCatalogue(categoryId, productId);
        }

        [Fact] // S2
        public void ProductsPage_ShowsTheChosenCategoryAndTheProducts()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int categoryId, productId;
            MakeCatalogue(tag, out categoryId, out productId);

            string page = new Browser(Shop).Get("/Products.aspx?catid=" + categoryId);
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

            string link = "<a href='/Products.aspx?catid=" + categoryId + "'>00 Shop " + tag + "</a>";
            Assert.Contains(link, new Browser(Shop).Get("/"));
            Assert.Contains(link, new Browser(Shop).Get("/Products.aspx?catid=" + categoryId));
            RemoveCatalogue(categoryId, productId);
        }

        [Fact] // S4
        public void AdminSignIn_TakesTheNamedAccountAndRefusesAWrongPassword()
        {
            Browser b = new Browser(Shop);
            b.Get("/admin/account/Login.aspx");
            string page = b.Post("/admin/account/Login.aspx", new Dictionary<string, string> { { "txtUserName", "storeadmin" }, { "txtPassword", "wrong" } }, "btnLogin");
            Assert.Contains("Invalid credentials. Please try again.", page);
            b.Get("/admin/authorized/dashboard.aspx");
            Assert.Equal("/admin/account/Login.aspx", b.Location);

            SignedIn();
        }

        [Fact] // S5
        public void Dashboard_GreetsTheAdminAndSignsOut()
        {
            Browser b = SignedIn();
            Assert.Contains("Hello, storeadmin", b.Get("/admin/authorized/dashboard.aspx"));
            Assert.Matches("<input type=\"button\" name=\"[^\"]*\\$btnSignOut\"", b.Page); // Enter in a text box does not press it

            b.Post("/admin/authorized/dashboard.aspx", new Dictionary<string, string>(), "btnSignOut");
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
            Browser b = SignedIn();
            b.Get("/WebAdministrator/Authenticated/AddCategory.aspx");
            Assert.Contains("category successfully updated.", b.Post("/WebAdministrator/Authenticated/AddCategory.aspx",
                new Dictionary<string, string> { { "txtCategoryName", "00 Admin " + tag }, { "txtDescription", "by the form" } }, "btnSubmit"));

            string list = b.Get("/WebAdministrator/Authenticated/ManageCategories.aspx?x=" + tag);
            string id = Regex.Match(list, "<td>00 Admin " + tag + "</td>\\s*<td><a href='/WebAdministrator/Authenticated/AddCategory.aspx\\?category_Id=(\\d+)'").Groups[1].Value;
            Assert.NotEqual("", id);

            string edit = "/WebAdministrator/Authenticated/AddCategory.aspx?category_Id=" + id;
            Assert.Contains("value=\"00 Admin " + tag + "\"", b.Get(edit));
            Assert.Contains("category successfully updated.", b.Post(edit, new Dictionary<string, string> { { "txtCategoryName", "00 Edited " + tag } }, "btnSubmit"));
            list = b.Get("/WebAdministrator/Authenticated/ManageCategories.aspx");
            Assert.Contains("<td>00 Edited " + tag + "</td>", list);

            string row = Regex.Match(list, "<td>00 Edited " + tag + "</td>.*?</tr>", RegexOptions.Singleline).Value;
            list = b.PostBack("/WebAdministrator/Authenticated/ManageCategories.aspx", Regex.Match(row, "__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value);
            Assert.DoesNotContain("<td>00 Edited " + tag, list);
        }

        [Fact] // S6: products
        public void CatalogueAdmin_AddsListsEditsAndDeletesAProductWithPricesAndLongDescription()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int categoryId, productId;
            MakeCatalogue(tag, out categoryId, out productId);
            Browser b = SignedIn();

            b.Get("/WebAdministrator/Authenticated/AddProduct.aspx");
            Assert.Contains("Product successfully added.", b.Post("/WebAdministrator/Authenticated/AddProduct.aspx", new Dictionary<string, string> {
                { "ddlCategory1", categoryId.ToString() }, { "txtProductName", "Form product " + tag }, { "txtProductCode", "F-" + tag },
                { "txtProductMRPAmount", "250.00" }, { "txtProductDiscountAmount", "25.00" }, { "txtProductDiscountPercentage", "10.00" },
                { "txtLongDescription", "<p>Long <b>" + tag + "</b></p>" } }, "btnSubmit"));

            string list = b.Get("/WebAdministrator/Authenticated/ManageProducts.aspx");
            string row = Regex.Match(list, "<td>Form product " + tag + "</td>.*?</tr>", RegexOptions.Singleline).Value;
            Assert.Contains("<td>F-" + tag + "</td><td>250.00</td>", row);
            string id = Regex.Match(row, "product_Id=(\\d+)").Groups[1].Value;

            string edit = "/WebAdministrator/Authenticated/AddProduct.aspx?product_Id=" + id;
            string form = b.Get(edit);
            Assert.Contains("&lt;p&gt;Long &lt;b&gt;" + tag, form);
            Assert.Contains("value=\"25.00\"", form);
            Assert.Contains("Product successfully added.", b.Post(edit, new Dictionary<string, string> { { "txtProductMRPAmount", "199.00" } }, "btnSubmit"));
            list = b.Get("/WebAdministrator/Authenticated/ManageProducts.aspx");
            row = Regex.Match(list, "<td>Form product " + tag + "</td>.*?</tr>", RegexOptions.Singleline).Value;
            Assert.Contains("<td>199.00</td>", row);

            list = b.PostBack("/WebAdministrator/Authenticated/ManageProducts.aspx", Regex.Match(row, "__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value);
            Assert.DoesNotContain("<td>Form product " + tag, list);
            RemoveCatalogue(categoryId, productId);
        }

        [Fact] // S8
        public void ImageHandler_ServesTheUploadedPhotoResized()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int categoryId, productId;
            MakeCatalogue(tag, out categoryId, out productId);
            Browser b = SignedIn();
            string edit = "/WebAdministrator/Authenticated/AddProduct.aspx?product_Id=" + productId;
            b.Get(edit);
            b.Post(edit, new Dictionary<string, string>(), "btnSubmit", "FUPhoto", "photo.png", Png(300, 200));

            string src = WebUtility.HtmlDecode(Regex.Match(b.Get(edit), "imgLogo\" src=\"([^\"]+)\"").Groups[1].Value);
            Assert.StartsWith("/ImageHandler.ashx?file=", src);
            byte[] image = b.GetBytes(src);
            Assert.Equal("image/png", b.ContentType);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Take(4).ToArray());
            Assert.Equal(100, (image[16] << 24) | (image[17] << 16) | (image[18] << 8) | image[19]);
            RemoveCatalogue(categoryId, productId);
        }

        /// <summary>A plain RGB PNG of the given size.</summary>
        internal static byte[] Png(int width, int height)
        {
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                    g.Clear(System.Drawing.Color.Red);
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A browser for WebForms pages: keeps the cookies, does not follow redirects, and posts a
        /// page's form back with its hidden fields, the given values (by control ID) and a button.
        /// </summary>
        internal class Browser
        {
            readonly string root;
            readonly CookieContainer cookies = new CookieContainer();
            public string Page = "";
            public string Location;
            public string ContentType;
            public int Status;

            public Browser(string root) { this.root = root; }

            public string Get(string path)
            {
                return Page = Encoding.UTF8.GetString(GetBytes(path));
            }

            public byte[] GetBytes(string path)
            {
                return Send(path, null, null);
            }

            /// <summary>Posts the last page's form; values are keyed by control ID.</summary>
            public string Post(string path, IDictionary<string, string> values, string button, string fileId = null, string fileName = null, byte[] file = null)
            {
                Dictionary<string, string> fields = Fields();
                foreach (KeyValuePair<string, string> v in values)
                    fields[NameOf(v.Key)] = v.Value;
                if (button != null)
                    fields[NameOf(button)] = "x";
                return Page = Encoding.UTF8.GetString(Send(path, fields, fileId == null ? null : Tuple.Create(NameOf(fileId), fileName, file)));
            }

            /// <summary>Posts the last page's form as the link button named by the event target.</summary>
            public string PostBack(string path, string eventTarget)
            {
                Dictionary<string, string> fields = Fields();
                fields["__EVENTTARGET"] = WebUtility.HtmlDecode(eventTarget);
                fields["__EVENTARGUMENT"] = "";
                return Page = Encoding.UTF8.GetString(Send(path, fields, null));
            }

            string NameOf(string id)
            {
                Match m = Regex.Match(Page, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"");
                Assert.True(m.Success, "no control " + id + " on the page");
                return WebUtility.HtmlDecode(m.Groups[1].Value);
            }

            Dictionary<string, string> Fields()
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (Match m in Regex.Matches(Page, "<input[^>]*>"))
                {
                    string name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                    string type = Regex.Match(m.Value, "type=\"([^\"]*)\"").Groups[1].Value;
                    if (name == "" || type == "submit" || type == "button" || type == "file" || (type == "checkbox" && !m.Value.Contains("checked")))
                        continue;
                    Match value = Regex.Match(m.Value, "value=\"([^\"]*)\"");
                    fields[WebUtility.HtmlDecode(name)] = value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : "on";
                }
                foreach (Match m in Regex.Matches(Page, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
                {
                    Match selected = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                    if (!selected.Success) selected = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                    fields[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(selected.Groups[1].Value);
                }
                foreach (Match m in Regex.Matches(Page, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                    fields[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n');
                return fields;
            }

            byte[] Send(string path, Dictionary<string, string> fields, Tuple<string, string, byte[]> file)
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(root + path);
                request.CookieContainer = cookies;
                request.AllowAutoRedirect = false;
                request.Timeout = 180000;
                if (fields != null)
                {
                    request.Method = "POST";
                    byte[] body;
                    if (Page.Contains("multipart/form-data"))
                    {
                        string boundary = "----" + Guid.NewGuid().ToString("N");
                        request.ContentType = "multipart/form-data; boundary=" + boundary;
                        MemoryStream ms = new MemoryStream();
                        Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
                        foreach (KeyValuePair<string, string> f in fields)
                            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                        foreach (Match m in Regex.Matches(Page, "<input[^>]*type=\"file\"[^>]*name=\"([^\"]*)\""))
                        {
                            string name = WebUtility.HtmlDecode(m.Groups[1].Value);
                            bool given = file != null && file.Item1 == name;
                            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"; filename=\"" + (given ? file.Item2 : "") + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                            if (given) ms.Write(file.Item3, 0, file.Item3.Length);
                            write("\r\n");
                        }
                        write("--" + boundary + "--\r\n");
                        body = ms.ToArray();
                    }
                    else
                    {
                        request.ContentType = "application/x-www-form-urlencoded";
                        body = Encoding.ASCII.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))));
                    }
                    using (Stream s = request.GetRequestStream())
                        s.Write(body, 0, body.Length);
                }
                HttpWebResponse response;
                try { response = (HttpWebResponse)request.GetResponse(); }
                catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
                using (response)
                using (MemoryStream ms = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(ms);
                    Status = (int)response.StatusCode;
                    Location = response.Headers["Location"];
                    ContentType = response.ContentType;
                    return ms.ToArray();
                }
            }
        }
    }
}
