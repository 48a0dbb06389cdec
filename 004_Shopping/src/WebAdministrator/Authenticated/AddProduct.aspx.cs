/*
 * Drives an admin form that creates or edits a product. On first load it checks for a session user
 * and fills the top category list. When the query string names a product, it also loads that
 * product's fields and walks four cascading category lists down to the product's stored category.
 * Each category change handler refills the next list from the children of the chosen category and
 * resets the deeper lists; on submit, the deepest non-placeholder choice becomes the product's
 * category. Submitting builds a product record from the form, inserts it when no product id is in
 * the query string and updates it otherwise. The uploaded image is written to disk only after the
 * database reports affected rows, and a separate handler clears the stored photo and deletes its
 * file.
 */
using System;
using System.Data;
using System.IO;

namespace WebAdministrator.Authenticated
{
    public partial class AddProduct : BaseAdminPage
    {
        #region [ Variables ]

        /// <summary>
        /// Business-layer object, created anew before each database call instead of being reused
        /// between calls.
        /// </summary>
        B2BBizLayer.Classes.BLAdminProduct bladminProduct = null;
        /// <summary>
        /// Product record filled from the form controls in btnSubmit_Click and handed to the insert
        /// or update call.
        /// </summary>
        B2BPropLayer.Classes.PLAdminProduct pladminProduct = null;
        B2BPropLayer.Classes.PLAdminUser pladminUser = null;
        #endregion
        /// <summary>
        /// Setup runs only on the first request; on postbacks the lists and text boxes keep their
        /// values through view state, so the handlers read what the user last chose.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                divImageUpload.Style.Add("display", "block");
                divImagePreview.Style.Add("display", "none");
                this.BaseMetaKeywords = "WEST";
                this.BaseMetaDescription = "HELLO TEST";
                // Categories must be bound before the product is loaded, because loading selects
                // values in these lists and calls their change handlers to fill the lower levels.
                this.BindCategories();
                this.BindSelectedProduct();
            }
        }
        /// <summary>
        /// Fills the first list with the root categories, queried with parent id 0, and resets the
        /// other three lists so they hold only the "0" placeholder.
        /// </summary>
        private void BindCategories()
        {
            this.bladminProduct = new B2BBizLayer.Classes.BLAdminProduct();

            DataSet dSet = this.bladminProduct.SelectCategory(0);

            this.ddlCategory1.Items.Clear();
            this.ddlCategory1.Items.Add(new System.Web.UI.WebControls.ListItem("-select category-", "0"));
            // AppendDataBoundItems keeps the placeholder added above when DataBind adds the rows;
            // without it, the bind would replace the placeholder.
            this.ddlCategory1.AppendDataBoundItems = true;
            this.ddlCategory1.DataSource = dSet.Tables[0].DefaultView;
            this.ddlCategory1.DataTextField = "CategoryName";
            this.ddlCategory1.DataValueField = "Id";
            this.ddlCategory1.DataBind();

            this.ddlCategory2.Items.Clear();
            this.ddlCategory2.Items.Add(new System.Web.UI.WebControls.ListItem("-select category-", "0"));
            this.ddlCategory3.Items.Clear();
            this.ddlCategory3.Items.Add(new System.Web.UI.WebControls.ListItem("-select category-", "0"));
            this.ddlCategory4.Items.Clear();
            this.ddlCategory4.Items.Add(new System.Web.UI.WebControls.ListItem("-select category-", "0"));
        }
        /// <summary>
        /// Returns the child categories of Parent_Id as a DataSet, which the change handlers bind
        /// directly as a data source.
        /// </summary>
        private DataSet BindChildCategories(int Parent_Id)
        {
            this.bladminProduct = new B2BBizLayer.Classes.BLAdminProduct();

            DataSet dSet = this.bladminProduct.SelectCategory(Parent_Id);
            return dSet;
        }

        /// <summary>
        /// Loads the product named by product_Id. The fields are filled only for a positive id with
        /// both tables returned and a row in the first; Rows[0] of the second is read without a row check.
        /// </summary>
        private void BindSelectedProduct()
        {
            // Ends the request with a redirect when nobody is logged in, before any product data
            // is read.
            this.LoggedAccount();

            if (this.Request.QueryString["product_Id"] != null)
            {
                int Product_Id = 0;
                // A non-numeric id leaves Product_Id at 0, which sends control to the else branch
                // below.
                int.TryParse(this.Request.QueryString["product_Id"].ToString(), out Product_Id);
                if (Product_Id > 0)
                {
                    this.bladminProduct = new B2BBizLayer.Classes.BLAdminProduct();

                    DataSet dSet = this.bladminProduct.SelectProduct(Product_Id);
                    if (dSet.Tables.Count > 1 && dSet.Tables[0].Rows.Count > 0)
                    {
                        this.txtProductName.Text = dSet.Tables[0].Rows[0]["ProductName"].ToString();
                        this.txtShortDescription.Text = dSet.Tables[0].Rows[0]["ShortDescription"].ToString();
                        this.txtKeyword.Text = dSet.Tables[0].Rows[0]["Keyword"].ToString();
                        this.txtProductCode.Text = dSet.Tables[0].Rows[0]["ProductCode"].ToString();
                        this.txtLongDescription.Text = dSet.Tables[0].Rows[0]["LongDescription"].ToString();
                        this.txtProductMRPAmount.Text = dSet.Tables[0].Rows[0]["ProductMRPAmount"].ToString();
                        this.txtProductDiscountAmount.Text = dSet.Tables[0].Rows[0]["ProductDiscountAmount"].ToString();
                        this.txtProductDiscountPercentage.Text = dSet.Tables[0].Rows[0]["ProductDiscountPercentage"].ToString();


                        this.txtSEOTitle.Text = dSet.Tables[0].Rows[0]["SEO_Title"].ToString();
                        this.txtSEOMetaKeyword.Text = dSet.Tables[0].Rows[0]["SEO_MetaKeyword"].ToString();
                        this.txtSEOMetaDescription.Text = dSet.Tables[0].Rows[0]["SEO_MetaDescription"].ToString();
                        this.txtSEOMarqueeText.Text = dSet.Tables[0].Rows[0]["SEO_MarqueeText"].ToString();
                        this.ddlPosition.SelectedValue = dSet.Tables[0].Rows[0]["Position"].ToString();

                        // bool.Parse accepts "True" or "False" in any case, which is what a
                        // boolean column's ToString gives; any other text throws.
                        this.chkbxActive.Checked = bool.Parse(dSet.Tables[0].Rows[0]["IsActive"].ToString());

                        // Order matters. Each selected value must be set before its handler runs,
                        // because the handler reads that value to load the next list. For example,
                        // with Level1 "5", the first handler loads the children of 5 into list
                        // two, so Level2 can then be selected there. The fourth list needs no
                        // handler because nothing sits below it.
                        this.SetupCurrentCategories(dSet.Tables[1]);
                        this.ddlCategory1.SelectedValue = Level1_categoryId;
                        this.ddlCategory1_SelectedIndexChanged(null, null);
                        this.ddlCategory2.SelectedValue = Level2_categoryId;
                        this.ddlCategory2_SelectedIndexChanged(null, null);
                        this.ddlCategory3.SelectedValue = Level3_categoryId;
                        this.ddlCategory3_SelectedIndexChanged(null, null);
                        this.ddlCategory4.SelectedValue = Level4_categoryId;

                        if (!string.IsNullOrEmpty(dSet.Tables[0].Rows[0]["PrimaryPhoto"].ToString()))
                        {
                            // The preview goes through the image handler with the stored file
                            // name, its folder and a 100 by 100 size; the upload box is hidden
                            // while a photo exists.
                            this.imgLogo.ImageUrl = "/ImageHandler.ashx?file=" + dSet.Tables[0].Rows[0]["PrimaryPhoto"].ToString() + "&file_location=/Uploads/ProductImages&h=100&w=100";
                            this.divImageUpload.Style.Add("display", "none");
                            this.divImagePreview.Style.Add("display", "block");
                        }
                        else
                        {
                            this.divImageUpload.Style.Add("display", "block");
                            this.divImagePreview.Style.Add("display", "none");
                        }
                    }
                }
                else
                {
                    // Reached only when product_Id is present but not a positive number. With no
                    // product_Id at all, the amount boxes keep whatever the markup sets.
                    this.txtProductDiscountAmount.Text = "0.00";
                    this.txtProductDiscountPercentage.Text = "0.00";
                    this.txtProductMRPAmount.Text = "0.00";
                }
            }
        }

        /// <summary>
        /// Category ids for levels one to four, set by SetupCurrentCategories and read straight
        /// after by BindSelectedProduct; "0" stands for the placeholder item.
        /// </summary>
        private string Level1_categoryId { get; set; }
        private string Level2_categoryId { get; set; }
        private string Level3_categoryId { get; set; }
        private string Level4_categoryId { get; set; }

        /// <summary>
        /// Maps the product's category path, taken from the table's first row, onto the four
        /// levels. The columns run from the product's own category (node) up through up1, up2 and
        /// up3. The first non-empty column in the order up3, up2, up1, node decides the depth, and
        /// that ancestor becomes level 1. For example, up3 empty, up2 "4", up1 "9" and node "17"
        /// give levels "4", "9", "17", "0". If all four columns are empty, the properties are left
        /// unchanged.
        /// </summary>
        private string SetupCurrentCategories(DataTable dataTable)
        {
            if (!string.IsNullOrEmpty(dataTable.Rows[0]["up3_recId"].ToString()))
            {
                Level1_categoryId = dataTable.Rows[0]["up3_recId"].ToString();
                Level2_categoryId = dataTable.Rows[0]["up2_recId"].ToString();
                Level3_categoryId = dataTable.Rows[0]["up1_recId"].ToString();
                Level4_categoryId = dataTable.Rows[0]["node_recId"].ToString();
            }
            else if (!string.IsNullOrEmpty(dataTable.Rows[0]["up2_recId"].ToString()))
            {
                Level1_categoryId = dataTable.Rows[0]["up2_recId"].ToString();
                Level2_categoryId = dataTable.Rows[0]["up1_recId"].ToString();
                Level3_categoryId = dataTable.Rows[0]["node_recId"].ToString();
                Level4_categoryId = "0";
            }
            else if (!string.IsNullOrEmpty(dataTable.Rows[0]["up1_recId"].ToString()))
            {
                Level1_categoryId = dataTable.Rows[0]["up1_recId"].ToString();
                Level2_categoryId = dataTable.Rows[0]["node_recId"].ToString();
                Level3_categoryId = "0";
                Level4_categoryId = "0";
            }
            else if (!string.IsNullOrEmpty(dataTable.Rows[0]["node_recId"].ToString()))
            {
                Level1_categoryId = dataTable.Rows[0]["node_recId"].ToString();
                Level2_categoryId = "0";
                Level3_categoryId = "0";
                Level4_categoryId = "0";
            }

            // The return value is the constant "0", and the caller ignores it.
            return "0";
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // The extension is compared with a dot prepended and case ignored, so "photo.JPG"
                // matches "jpg"; a missing file gives an empty extension, which matches nothing.
                string[] allowedImageExtensions = { "bmp", "gif", "png", "jpg", "jpeg" };
                string fileName = "";
                if (this.FUPhoto.PostedFile != null)
                    fileName=Path.GetExtension(this.FUPhoto.PostedFile.FileName);
                bool isAllowed = false;
                for (int i = 0; i < allowedImageExtensions.Length; i++)
                {
                    if (string.Equals(fileName, "." + allowedImageExtensions[i], StringComparison.OrdinalIgnoreCase))
                    {
                        isAllowed = true;
                        break;
                    }
                }

                this.LoggedAccount();

                string filePath = string.Empty;
                pladminProduct = new B2BPropLayer.Classes.PLAdminProduct();
                if (isAllowed)
                {
                    // The first 15 characters of a GUID string (8 hex digits, a hyphen, 4 hex
                    // digits, a hyphen and one more) become the stored file name, with the
                    // original extension appended.
                    string newImageName = System.Guid.NewGuid().ToString().Substring(0, 15);
                    string ext = Path.GetExtension(FUPhoto.FileName);
                    filePath = this.GetUserUploadPath("ProductImages");
                    filePath = filePath + "/" + newImageName + ext;
                    pladminProduct.PrimaryPhoto = newImageName + ext;
                }
                else
                {
                    // The save still goes ahead: PrimaryPhoto is left unset and filePath stays
                    // empty, so no file is written.
                    this.LabelMessage.InnerHtml = "image invalid format.";
                    this.LabelMessage.Style.Add("display", "block");
                }

                pladminProduct.ProductName = this.txtProductName.Text;
                int Product_Id = 0;
                // Product_Id stays 0 when there is no parseable id, which selects insert below;
                // any other value selects update.
                if (this.Request.QueryString["product_Id"] != null)
                    int.TryParse(this.Request.QueryString["product_Id"].ToString(), out Product_Id);
                pladminProduct.Product_Id = Product_Id;
                pladminProduct.Category_Id = this.GetSelectedCategoryId();
                pladminProduct.ShortDescription = this.txtShortDescription.Text;
                pladminProduct.LongDescription = this.txtLongDescription.Text;
                pladminProduct.Keyword = this.txtKeyword.Text;

                pladminProduct.SEO_Title = this.txtSEOTitle.Text;
                pladminProduct.SEO_MetaKeyword = this.txtSEOMetaKeyword.Text;
                pladminProduct.SEO_MetaDescription = this.txtSEOMetaDescription.Text;
                pladminProduct.SEO_MarqueeText = this.txtSEOMarqueeText.Text;

                pladminProduct.Date_Created = DateTime.Now;
                pladminProduct.Date_Modified = DateTime.Now;

                pladminProduct.ProductCode = this.txtProductCode.Text;
                pladminProduct.ProductMRPAmount = this.txtProductMRPAmount.Text;
                pladminProduct.ProductDiscountAmount = this.txtProductDiscountAmount.Text;
                pladminProduct.ProductDiscountPercentage = this.txtProductDiscountPercentage.Text;

                int position = 0;
                // A position value that doesn't parse is stored as 0.
                int.TryParse(this.ddlPosition.SelectedItem.Value, out position);
                pladminProduct.Position = position;

                pladminProduct.IsActive = this.chkbxActive.Checked;

                this.bladminProduct = new B2BBizLayer.Classes.BLAdminProduct();

                int rowAffected = 0;
                if (Product_Id == 0)
                {
                    rowAffected = this.bladminProduct.InsertProduct(pladminProduct, ref Product_Id);
                }
                else
                {
                    rowAffected = this.bladminProduct.UpdateProduct(pladminProduct);
                    // Reloads the form from the database after the update so that it shows the
                    // stored values.
                    this.BindSelectedProduct();
                }



                // The file is written only when the insert or update changed at least one row, so
                // a failed save leaves no image on disk.
                if (rowAffected > 0)
                {
                    if (filePath.Length > 0)
                        FUPhoto.SaveAs(filePath);

                    this.LabelMessage.InnerHtml = "Product successfully added.";
                    this.LabelMessage.Style.Add("display", "block");
                }
                else
                {
                    this.LabelMessage.InnerHtml = "Product adding failed.";
                    this.LabelMessage.Style.Add("display", "block");
                }


            }


        }

        /// <summary>
        /// Returns the deepest selected level. Lists are checked from four up to one, and the first
        /// that has real items and a non-"0" selection wins. For example, selections "3", "8", "0",
        /// "0" return 8. Returns 0 when nothing is chosen.
        /// </summary>
        private int GetSelectedCategoryId()
        {
            int Category_Id = 0;
            if (Category_Id == 0)
                if (this.ddlCategory4.Items.Count > 1)
                    if (this.ddlCategory4.SelectedItem.Value != "0")
                        Category_Id = this.ConvertToInteger(ddlCategory4.SelectedItem.Value);

            if (Category_Id == 0)
                if (this.ddlCategory3.Items.Count > 1)
                    if (this.ddlCategory3.SelectedItem.Value != "0")
                        Category_Id = this.ConvertToInteger(ddlCategory3.SelectedItem.Value);

            if (Category_Id == 0)
                if (this.ddlCategory2.Items.Count > 1)
                    if (this.ddlCategory2.SelectedItem.Value != "0")
                        Category_Id = this.ConvertToInteger(ddlCategory2.SelectedItem.Value);

            if (Category_Id == 0)
                if (this.ddlCategory1.Items.Count > 1)
                    if (this.ddlCategory1.SelectedItem.Value != "0")
                        Category_Id = this.ConvertToInteger(ddlCategory1.SelectedItem.Value);


            return Category_Id;
        }

        /// <summary>
        /// Refills list two with the children of the chosen category and resets lists three and
        /// four to the placeholder, so no deeper choice survives a change above it.
        /// BindSelectedProduct also calls this directly with null arguments, which the handler
        /// doesn't read.
        /// </summary>
        protected void ddlCategory1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // int.Parse throws on non-numeric text; bound values come from the Id column, and the
            // placeholder is "0".
            int selected_category = int.Parse(this.ddlCategory1.SelectedItem.Value);

            this.ddlCategory2.Items.Clear();
            this.ddlCategory2.Items.Add(new System.Web.UI.WebControls.ListItem("-select category-", "0"));
            this.ddlCategory2.AppendDataBoundItems = true;
            // Choosing the placeholder "0" leaves list two holding only its placeholder.
            if (selected_category > 0)
            {
                this.ddlCategory2.DataSource = this.BindChildCategories(selected_category);
                this.ddlCategory2.DataTextField = "CategoryName";
                this.ddlCategory2.DataValueField = "Id";
                this.ddlCategory2.DataBind();
            }

            this.ddlCategory3.Items.Clear();
            this.ddlCategory3.Items.Add(new System.Web.UI.WebControls.ListItem("-select category-", "0"));
            this.ddlCategory4.Items.Clear();
            this.ddlCategory4.Items.Add(new System.Web.UI.WebControls.ListItem("-select category-", "0"));
        }

        /// <summary>
        /// Same cascade one level down: fills list three from the choice in list two and resets
        /// list four.
        /// </summary>
        protected void ddlCategory2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selected_category = int.Parse(this.ddlCategory2.SelectedItem.Value);

            this.ddlCategory3.Items.Clear();
            this.ddlCategory3.Items.Add(new System.Web.UI.WebControls.ListItem("-select category-", "0"));
            this.ddlCategory3.AppendDataBoundItems = true;
            if (selected_category > 0)
            {
                this.ddlCategory3.DataSource = this.BindChildCategories(selected_category);
                this.ddlCategory3.DataTextField = "CategoryName";
                this.ddlCategory3.DataValueField = "Id";
                this.ddlCategory3.DataBind();
            }
            this.ddlCategory4.Items.Clear();
            this.ddlCategory4.Items.Add(new System.Web.UI.WebControls.ListItem("-select category-", "0"));
        }

        /// <summary>
        /// Last step of the cascade; list four has no lower list to reset.
        /// </summary>
        protected void ddlCategory3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selected_category = int.Parse(this.ddlCategory3.SelectedItem.Value);

            this.ddlCategory4.Items.Clear();
            this.ddlCategory4.Items.Add(new System.Web.UI.WebControls.ListItem("-select category-", "0"));
            this.ddlCategory4.AppendDataBoundItems = true;
            if (selected_category > 0)
            {
                this.ddlCategory4.DataSource = this.BindChildCategories(selected_category);
                this.ddlCategory4.DataTextField = "CategoryName";
                this.ddlCategory4.DataValueField = "Id";
                this.ddlCategory4.DataBind();
            }
        }



        /// <summary>
        /// Creates /Uploads and the named subfolder under the site root if they are missing. The
        /// path is returned without a trailing slash, and the caller adds it.
        /// </summary>
        private string GetUserUploadPath(string uploadDirectory)
        {
            // Server.MapPath maps the site-root "/Uploads" to a physical folder. Both folders are
            // created if missing, so the caller can save straight into the returned path.
            string ReturnValue = Server.MapPath("/Uploads");
            bool pathExists = System.IO.Directory.Exists(ReturnValue);
            if (!(pathExists))
            {
                System.IO.Directory.CreateDirectory(ReturnValue);
            }
            ReturnValue = ReturnValue + "/" + uploadDirectory;
            pathExists = System.IO.Directory.Exists(ReturnValue);
            if (!(pathExists))
            {
                System.IO.Directory.CreateDirectory(ReturnValue);
            }
            return ReturnValue;
        }


        /// <summary>
        /// Response.Redirect with true ends the current response, so code after a call to this
        /// method runs only when Session["Username"] is set.
        /// </summary>
        private void LoggedAccount()
        {
            if (Session["Username"] != null)
            {
            }
            else
            {
                Response.Redirect("/admin/account/Login.aspx", true);
            }
        }


        /// <summary>
        /// Returns 0 for text that doesn't parse, so an unexpected value counts as no selection in
        /// GetSelectedCategoryId.
        /// </summary>
        private int ConvertToInteger(string _strValue)
        {
            int Value = 0;
            int.TryParse(_strValue, out Value);
            return Value;
        }

        /// <summary>
        /// Clears the product's photo in the database, which hands back the old file name, then
        /// deletes that file from the product image folder if it exists.
        /// </summary>
        protected void lnkbtnRemovePhoto_Click(object sender, EventArgs e)
        {
            this.LoggedAccount();
            this.bladminProduct = new B2BBizLayer.Classes.BLAdminProduct();
            int Product_Id = 0;
            if (this.Request.QueryString["product_Id"] != null)
                int.TryParse(this.Request.QueryString["product_Id"].ToString(), out Product_Id);

            string filename = string.Empty;
            int rowAffected = this.bladminProduct.DeleteProductPhoto(Product_Id, ref filename);
            if (rowAffected > 0)
            {
                string filePath = Server.MapPath("/Uploads/ProductImages/" + filename);
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
                // On success the upload box is shown again so a new photo can be chosen; if no row
                // changed, the preview stays visible.
                this.divImageUpload.Style.Add("display", "block");
                this.divImagePreview.Style.Add("display", "none");
            }
            else
            {
                this.divImageUpload.Style.Add("display", "none");
                this.divImagePreview.Style.Add("display", "block");
            }
        }
    }
}
