/*
 * Edits or creates a product. When the product_Id query string is above 0, the form is filled from
 * that product; otherwise it stays blank for a new one. Four cascading drop-downs choose a
 * category, each level loaded from the parent chosen above it, and the deepest chosen level
 * becomes the product's category. Submitting builds a PLAdminProduct, inserts or updates it, and
 * writes the uploaded image to disk only after the database call reports success. The selected
 * user in the AdminLoginDetails session, loaded by LoggedAccount, supplies the owner Id and the
 * Selected_RandomId folder under /Uploads where images are kept.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using B2BPropLayer.Classes;
using B2BBizLayer.Classes;
using System.Data;
using System.IO;

namespace WebAdministrator.Authenticated
{
    public partial class AddProduct : BaseAdminPage
    {
        /// <summary>
        /// Recreated before each use, so no business object is kept between handlers.
        /// </summary>
        BLAdminProduct bladminProduct = null;
        PLAdminProduct pladminProduct = null;
        /// <summary>
        /// Set only by LoggedAccount; methods that read Selected_UserId or Selected_RandomId call
        /// it first.
        /// </summary>
        PLAdminUser pladminUser = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Category lists and the loaded product are bound only on the first request, so
            // postbacks keep the user's edits.
            if (!IsPostBack)
            {
                divImageUpload.Style.Add("display", "block");
                divImagePreview.Style.Add("display", "none");

                base.BaseMetaKeywords = "WEST";
                base.BaseMetaDescription = "HELLO TEST";

                // Categories are bound before the product so its saved level values already exist
                // in the lists when they are selected.
                BindCategories();
                BindSelectedProduct();
            }
        }

        private void BindCategories()
        {
            bladminProduct = new BLAdminProduct();
            // Parent Id 0 returns the top-level categories.
            DataSet dsCategories = bladminProduct.SelectCategory(0);//get all parent categories

            // bind only first drop down list.
            ddlCategory1.Items.Clear();
            ddlCategory1.Items.Add(new ListItem("-select category-", "0"));
            // AppendDataBoundItems keeps the "0" placeholder ahead of the bound categories;
            // without it DataBind would replace it.
            ddlCategory1.AppendDataBoundItems = true;
            ddlCategory1.DataSource = dsCategories.Tables[0].DefaultView;
            ddlCategory1.DataTextField = "CategoryName";
            ddlCategory1.DataValueField = "Id";
            ddlCategory1.DataBind();

            // Deeper levels hold only the placeholder until a parent is chosen.
            ddlCategory2.Items.Clear();
            ddlCategory2.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory4.Items.Clear();
            ddlCategory4.Items.Add(new ListItem("-select category-", "0"));
        }

        /// <summary>
        /// Returns the children of Parent_Id; when a DataSet is bound with no DataMember, its first
        /// table is used.
        /// </summary>
        private DataSet BindChildCategories(int Parent_Id)
        {
            bladminProduct = new BLAdminProduct();
            DataSet dsCategories = bladminProduct.SelectCategory(Parent_Id);

            return dsCategories;
        }


        private void BindSelectedProduct()
        {
            // The session user is loaded first because the image URL below uses Selected_RandomId.
            LoggedAccount();
            if (Request.QueryString["product_Id"] != null)
            {
                int product_Id = 0;
                int.TryParse(Request.QueryString["product_Id"].ToString(), out product_Id);
                // A missing or non-numeric id parses to 0 and leaves the form blank.
                if (product_Id > 0)
                {
                    bladminProduct = new BLAdminProduct();
                    DataSet ds = bladminProduct.SelectProduct(product_Id);
                    // The product query must return two tables: the product's fields in the first
                    // and its category path in the second.
                    if (ds.Tables.Count > 1)
                    {
                        txtProductName.Text = ds.Tables[0].Rows[0]["ProductName"].ToString();
                        txtShortDescription.Text = ds.Tables[0].Rows[0]["ShortDescription"].ToString();
                        txtKeyword.Text = ds.Tables[0].Rows[0]["Keyword"].ToString();
                        txtSEOTitle.Text = ds.Tables[0].Rows[0]["SEO_Title"].ToString();
                        txtSEOMetaKeyword.Text = ds.Tables[0].Rows[0]["SEO_MetaKeyword"].ToString();
                        txtSEOMetaDescription.Text = ds.Tables[0].Rows[0]["SEO_MetaDescription"].ToString();
                        txtSEOMarqueeText.Text = ds.Tables[0].Rows[0]["SEO_MarqueeText"].ToString();
                        ddlPosition.SelectedValue = ds.Tables[0].Rows[0]["Position"].ToString();
                        // bool.Parse expects "True" or "False", which is what ToString gives for a
                        // boolean column.
                        chkbxActive.Checked = bool.Parse(ds.Tables[0].Rows[0]["IsActive"].ToString());

                        // After the Level fields are filled, order matters: each handler call
                        // loads the next list's children before that list's value is set, because
                        // a DropDownList value must already be one of its items.
                        SetupCurrentCategories(ds.Tables[1]);

                        ddlCategory1.SelectedValue = Level1_categoryId;
                        // The handlers ignore sender and e, so null is passed.
                        ddlCategory1_SelectedIndexChanged(null, null);
                        ddlCategory2.SelectedValue = Level2_categoryId;
                        ddlCategory2_SelectedIndexChanged(null, null);
                        ddlCategory3.SelectedValue = Level3_categoryId;
                        ddlCategory3_SelectedIndexChanged(null, null);
                        ddlCategory4.SelectedValue = Level4_categoryId;

                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["PrimaryPhoto"].ToString()))
                        {
                            // The URL asks ImageHandler.ashx for the stored file in this user's
                            // ProductImages folder, with h and w of 100.
                            imgLogo.ImageUrl = "/ImageHandler.ashx?file=" + ds.Tables[0].Rows[0]["PrimaryPhoto"].ToString() 
                                + "&file_location=/Uploads/" + pladminUser.Selected_RandomId + "/ProductImages&h=100&w=100";

                            // With a photo on file, the upload box is hidden and the preview with
                            // its remove link is shown.
                            divImageUpload.Style.Add("display", "none");
                            divImagePreview.Style.Add("display", "block");
                        }
                        else
                        {
                            divImageUpload.Style.Add("display", "block");
                            divImagePreview.Style.Add("display", "none");
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Category Ids per level, filled by SetupCurrentCategories and read straight away by
        /// BindSelectedProduct in the same request; "0" selects a level's placeholder.
        /// </summary>
        string level1_categoryId;
        string level2_categoryId;
        string level3_categoryId;
        string level4_categoryId;

        string Level1_categoryId
        {
            get { return this.level1_categoryId; }
            set { this.level1_categoryId = value; }
        }
        string Level2_categoryId
        {
            get { return this.level2_categoryId; }
            set { this.level2_categoryId = value; }
        }
        string Level3_categoryId
        {
            get { return this.level3_categoryId; }
            set { this.level3_categoryId = value; }
        }
        string Level4_categoryId
        {
            get { return this.level4_categoryId; }
            set { this.level4_categoryId = value; }
        }
        /// <summary>
        /// Maps the product's category path to drop-down levels. The first row gives the assigned
        /// node and up to three ancestors, up1 being the nearest. The farthest ancestor present
        /// becomes level 1 and the rest shift down, with unused levels set to "0". Example: node 42
        /// with up1 7 and empty up2 and up3 gives levels 7, 42, 0, 0. If all four are empty, no
        /// level is set.
        /// </summary>
        private string SetupCurrentCategories(DataTable dataTable)
        {
            string result = "0";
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
            return result;
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Page.IsValid reflects the page's validators, such as RequiredFieldValidator1 and
            // compvalCategory1.
            if (this.Page.IsValid)
            {
                string[] format = new string[5] { "bmp", "gif", "png", "jpg", "jpeg" };
                string invalidBannerImage = System.IO.Path.GetExtension(FUPhoto.PostedFile.FileName);
                bool valid = false;
                for (int i = 0; i < format.Length; i++)
                {
                    // The comparison includes the dot and ignores case: "Photo.JPG" gives ".JPG",
                    // which equals ".jpg". With no file posted the extension is empty and valid
                    // stays false.
                    if (string.Equals(invalidBannerImage, "." + format[i], StringComparison.OrdinalIgnoreCase))
                    {
                        valid = true;
                        break;
                    }
                }

                //upload new file
                LoggedAccount();
                // Stays empty when the image is not valid, which later skips SaveAs; the product
                // is still saved, without a PrimaryPhoto.
                string file_saveTo = string.Empty;
                pladminProduct = new PLAdminProduct();
                if (valid)
                {
                    // set to random name
                    string newRandomId = System.Guid.NewGuid().ToString().Substring(0, 15);
                    // The first 15 characters of a GUID string are 8 hex digits, a dash, 4 hex
                    // digits, a dash and 1 hex digit, e.g. "3f2a9c1e-4b7d-4"; the posted file's
                    // extension is appended in its original case.
                    string Extension = System.IO.Path.GetExtension(FUPhoto.FileName);
                    // Creates /Uploads/<Selected_RandomId>/ProductImages if needed and returns its
                    // physical path.
                    file_saveTo = this.GetUserUploadPath(pladminUser.Selected_RandomId, "ProductImages");
                    file_saveTo = file_saveTo + "/" + newRandomId + Extension;
                    // Only the file name is stored on the product; the folder is rebuilt from
                    // Selected_RandomId whenever the image is shown or deleted.
                    pladminProduct.PrimaryPhoto = newRandomId + Extension;
                }
                else 
                {
                    LabelMessage.InnerHtml = "image invalid format.";
                    LabelMessage.Style.Add("display", "block");
                }

                pladminProduct.ProductName = txtProductName.Text;
                int Product_Id = 0;
                if (Request.QueryString["product_Id"] != null)
                    int.TryParse(Request.QueryString["product_Id"].ToString(), out Product_Id);
                // Product_Id 0 marks a new product and selects InsertProduct below.
                pladminProduct.Product_Id = Product_Id;
                pladminProduct.User_Id = pladminUser.Selected_UserId;
                // The deepest level with a real choice wins.
                pladminProduct.Category_Id = GetSelectedCategoryId();
                pladminProduct.ShortDescription = txtShortDescription.Text;
                pladminProduct.Keyword = txtKeyword.Text;
                pladminProduct.SEO_Title = txtSEOTitle.Text;
                pladminProduct.SEO_MetaKeyword = txtSEOMetaKeyword.Text;
                pladminProduct.SEO_MetaDescription = txtSEOMetaDescription.Text;
                pladminProduct.SEO_MarqueeText = txtSEOMarqueeText.Text;
                pladminProduct.Date_ActiveAction = DateTime.Now;
                pladminProduct.Date_Created = DateTime.Now;
                pladminProduct.Date_Modified = DateTime.Now;
                int pos = 0;
                // A non-numeric position becomes 0.
                int.TryParse(ddlPosition.SelectedItem.Value, out pos);
                pladminProduct.Position = pos; 
                pladminProduct.IsActive = chkbxActive.Checked;

                bladminProduct = new BLAdminProduct();
                
                int rowCount1=0;
                if (Product_Id == 0)
                {
                    // InsertProduct hands back the new id through Product_Id.
                    rowCount1 = bladminProduct.InsertProduct(pladminProduct, ref Product_Id); 
                    if (rowCount1 > 0)
                    {
                    }
                }
                else
                {
                    // After an update the form is reloaded from the database, which also refreshes
                    // the photo preview.
                    rowCount1 = bladminProduct.UpdateProduct(pladminProduct);
                    BindSelectedProduct();
                }

                // The image is written only after the database reports affected rows, so a failed
                // save leaves no file on disk for it.
                if (rowCount1 > 0)
                {
                    // real saving of file
                    if (file_saveTo.Length > 0)
                        FUPhoto.SaveAs(file_saveTo);

                    LabelMessage.InnerHtml = "Product successfully added.";
                    LabelMessage.Style.Add("display", "block");
                }
                else
                {
                    LabelMessage.InnerHtml = "Product adding failed.";
                    LabelMessage.Style.Add("display", "block");
                }
            }
        }

        /// <summary>
        /// Checks levels 4 down to 1 and returns the first level whose list holds real children
        /// (more than the placeholder) and whose choice isn't "0". Example: level 1 at 3, level 2
        /// at 9 and level 3 on its placeholder gives 9. Returns 0 when nothing is chosen.
        /// </summary>
        private int GetSelectedCategoryId()
        {
            int Category_Id = 0;

            if (Category_Id == 0)
            {
                if (ddlCategory4.Items.Count > 1)
                {
                    if (ddlCategory4.SelectedItem.Value != "0")
                        Category_Id = ConvertToInteger(ddlCategory4.SelectedItem.Value);
                }
            }

            if (Category_Id == 0)
            {
                if (ddlCategory3.Items.Count > 1)
                {
                    if (ddlCategory3.SelectedItem.Value != "0")
                        Category_Id = ConvertToInteger(ddlCategory3.SelectedItem.Value);
                }
            }

            if (Category_Id == 0)
            {
                if (ddlCategory2.Items.Count > 1)
                {
                    if(ddlCategory2.SelectedItem.Value != "0")
                        Category_Id = ConvertToInteger(ddlCategory2.SelectedItem.Value);
                }
            }

            if (Category_Id == 0)
            {
                if (ddlCategory1.Items.Count > 1)
                {
                    if (ddlCategory1.SelectedItem.Value != "0")
                        Category_Id = ConvertToInteger(ddlCategory1.SelectedItem.Value);
                }
            }

            return Category_Id;
        }

        /// <summary>
        /// Reloads level 2 from the chosen level-1 category and resets levels 3 and 4, so no child
        /// of an earlier parent stays selectable. A choice of "0" leaves level 2 with just the
        /// placeholder.
        /// </summary>
        protected void ddlCategory1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // int.Parse holds because every item value is either the "0" placeholder or a bound
            // Id.
            int Parent_Id = int.Parse(ddlCategory1.SelectedItem.Value);
            ddlCategory2.Items.Clear();
            ddlCategory2.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory2.AppendDataBoundItems = true;
            if (Parent_Id > 0)
            {                
                ddlCategory2.DataSource = BindChildCategories(Parent_Id);
                ddlCategory2.DataTextField = "CategoryName";
                ddlCategory2.DataValueField = "Id";
                ddlCategory2.DataBind();
            }
            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory4.Items.Clear();
            ddlCategory4.Items.Add(new ListItem("-select category-", "0"));
        }

        /// <summary>
        /// Same cascade one level down: reloads level 3 and clears level 4.
        /// </summary>
        protected void ddlCategory2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Parent_Id = int.Parse(ddlCategory2.SelectedItem.Value);
            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory3.AppendDataBoundItems = true;
            if (Parent_Id > 0)
            {
                ddlCategory3.DataSource = BindChildCategories(Parent_Id);
                ddlCategory3.DataTextField = "CategoryName";
                ddlCategory3.DataValueField = "Id";
                ddlCategory3.DataBind();
            }
            ddlCategory4.Items.Clear();
            ddlCategory4.Items.Add(new ListItem("-select category-", "0"));
        }

        /// <summary>
        /// Last step of the cascade; level 4 has nothing below it to reset.
        /// </summary>
        protected void ddlCategory3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Parent_Id = int.Parse(ddlCategory3.SelectedItem.Value);
            ddlCategory4.Items.Clear();
            ddlCategory4.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory4.AppendDataBoundItems = true;
            if (Parent_Id > 0)
            {
                ddlCategory4.DataSource = BindChildCategories(Parent_Id);
                ddlCategory4.DataTextField = "CategoryName";
                ddlCategory4.DataValueField = "Id";
                ddlCategory4.DataBind();
            }
        }

        /// <summary>
        /// Maps /Uploads to a physical folder and creates it, then the userName subfolder, then
        /// uploadDirectory, returning the deepest path joined with '/'. Here userName receives
        /// Selected_RandomId.
        /// </summary>
        string GetUserUploadPath(string userName, string uploadDirectory)
        {
            string tempPath = Server.MapPath("/Uploads");
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            tempPath = tempPath + "/" + userName;
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            tempPath = tempPath + "/" + uploadDirectory;
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            return tempPath;
        }

        /// <summary>
        /// Reads the selected-user object from the session, or uses a new PLAdminUser when there is
        /// none, so later member reads don't hit null.
        /// </summary>
        void LoggedAccount()
        {
            if (Session["AdminLoginDetails"] != null)
            {
                pladminUser = (PLAdminUser)Session["AdminLoginDetails"];
            }
            else
            {
                pladminUser = new PLAdminUser();
            }
        }

        /// <summary>
        /// Returns 0 for null or non-numeric text.
        /// </summary>
        int ConvertToInteger(string _strValue)
        {
            int retVal = 0;
            int.TryParse(_strValue, out retVal);
            return retVal;
        }

        /// <summary>
        /// Clears the product's photo in the database, which reports the stored file name through
        /// file_to_delete, then deletes that file from the user's ProductImages folder if it
        /// exists.
        /// </summary>
        protected void lnkbtnRemovePhoto_Click(object sender, EventArgs e)
        {
            LoggedAccount();
            bladminProduct = new BLAdminProduct();
            int Product_Id = 0;
            if (Request.QueryString["product_Id"] != null) int.TryParse(Request.QueryString["product_Id"].ToString(), out Product_Id);

            string file_to_delete = string.Empty;
            int rowCount = bladminProduct.DeleteProductPhoto(Product_Id, ref file_to_delete);
            // The panels switch back to upload only when a row changed; otherwise the preview
            // stays visible.
            if (rowCount > 0)
            {
                string deleteFile = Server.MapPath("/Uploads/" + pladminUser.Selected_RandomId + "/ProductImages/" + file_to_delete);
                if (File.Exists(deleteFile))
                {
                    File.Delete(deleteFile);
                }

                divImageUpload.Style.Add("display", "block");
                divImagePreview.Style.Add("display", "none");

            }
            else
            {
                divImageUpload.Style.Add("display", "none");
                divImagePreview.Style.Add("display", "block");
            }
        }
    }
}
