/*
 * Admin page for creating and editing one product, identified by the product_Id query-string
 * value, across three client-side tabs: primary details with a four-level category chain and a
 * photo, a rich-text long description, and item and custom attribute settings. The first GET binds
 * the categories, then loads the saved product and its related lists. Each postback handler reads
 * product_Id again, calls BLAdminProduct, and rebinds only what it changed. The logged-in admin
 * comes from session through LoggedAccount, and its Selected_RandomId names the folder that holds
 * product images. Each handler ends by picking, through CallTab, which tab the browser opens.
 */
namespace WebAdministrator.Authenticated.Accounts
{
    using System;
    using System.Web.UI.WebControls;
    using System.IO;
    using System.Web.UI.HtmlControls;
    using B2BBizLayer.Classes;
    using CKEditor.NET;
    using System.Data;
    using System.Web.UI;

    public class ProductDetail : BaseAdminPage
    {
        protected HtmlGenericControl LabelMessage;
        protected ValidationSummary ValidationSummary1;
        protected DropDownList ddlPrimaryCategory1;
        protected CompareValidator compvalCategory1;
        protected DropDownList ddlPrimaryCategory2;
        protected DropDownList ddlPrimaryCategory3;
        protected DropDownList ddlPrimaryCategory4;
        protected TextBox txtPrimaryProductName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtPrimaryShortDescription;
        protected TextBox txtPrimaryKeyword;
        protected HtmlGenericControl divPrimaryImageUpload;
        protected FileUpload FUPrimaryPhoto;
        protected HtmlGenericControl divPrimaryImagePreview;
        protected Image imgLogo;
        protected LinkButton lnkbtnPrimaryRemovePhoto;
        protected TextBox txtPrimarySEOTitle;
        protected TextBox txtPrimarySEOMetaKeyword;
        protected TextBox txtPrimarySEOMetaDescription;
        protected TextBox txtPrimarySEOMarqueeText;
        protected DropDownList ddlPrimaryPosition;
        protected CheckBox chkbxPrimaryActive;
        protected Button btnPrimarySubmit;
        protected HtmlGenericControl divLongDescription;
        protected Label lblMessage_LongDesc;
        protected CKEditorControl txtLongDescription;
        protected Button btnSubmitLongDesc;
        protected HtmlGenericControl divProductItems;
        protected HtmlGenericControl lblMessage_ProductItems;
        protected ValidationSummary ValidationSummary2;
        protected Repeater rptItems;
        protected Button btnProductItem_Submit;
        protected Label lblMessage_CustomItems;
        protected HiddenField hfSelectedAttribute;
        protected TextBox txtAttributeName;
        protected TextBox txtAttributeValue;
        protected Button btnSaveAttribute;
        protected Repeater rptCustomAttributeList;

        /// <summary>
        /// Every method that reaches the business layer replaces this with a new instance, so no
        /// state passes between calls through it.
        /// </summary>
        B2BBizLayer.Classes.BLAdminProduct bladminProduct = null;
        /// <summary>
        /// Built afresh in btnPrimarySubmit_Click from the form fields and passed to InsertProduct
        /// or UpdateProduct.
        /// </summary>
        B2BPropLayer.Classes.PLAdminProduct pladminProduct = null;
        /// <summary>
        /// Set by LoggedAccount. Methods that read Selected_RandomId or Selected_UserId call
        /// LoggedAccount first, because the field is null on each new page instance.
        /// </summary>
        B2BPropLayer.Classes.PLAdminUser pladminUser = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request. On postbacks the controls keep their values through
            // view state, and each handler reloads what it alters.
            if (!IsPostBack)
            {
                // Starts with the upload box shown; BindSelectedProduct swaps to the preview when
                // the product already has a photo.
                divPrimaryImageUpload.Style.Add("display", "block");
                divPrimaryImagePreview.Style.Add("display", "none");

                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";

                // Categories must be bound before BindSelectedProduct, which selects the saved
                // category values in these lists and needs the matching items to exist.
                BindCategories();
                BindSelectedProduct();

                EditorSetup();
                // CallTab keeps only the first registration in a request, so this call decides the
                // tab only when BindSelectedProduct registered none.
                CallTab(0);
            }
        }

        /// <summary>
        /// Gives the long-description editor a single toolbar row, in which each "-" entry
        /// separates one group of buttons from the next.
        /// </summary>
        private void EditorSetup()
        {
            txtLongDescription.config.toolbar = new object[] 
                {
                    new object[]
                    { 
                        "Bold",
                        "Italic", "-",
                        "NumberedList",
                        "BulletedList", 
                        "-",
                        "Link", 
                        "Unlink", 
                        "Cut",
                        "Copy",
                        "Paste", 
                        "PasteText", 
                        "PasteFromWord", 
                        "-", 
                        "Print", 
                        "SpellChecker", 
                        "Styles",
                        "Format", 
                        "Font", 
                        "FontSize", 
                        "TextColor", 
                        "BGColor", 
                        "Maximize", 
                        "ShowBlocks"      
                    }   
                };
        }

        /// <summary>
        /// Fills the top level with the categories whose parent id is 0 and resets the three lower
        /// levels to just the placeholder, so a lower level offers choices only after its parent is
        /// chosen.
        /// </summary>
        private void BindCategories()
        {
            bladminProduct = new BLAdminProduct();
            DataSet dsCategoryParent = bladminProduct.SelectCategory(0);

            ddlPrimaryCategory1.Items.Clear();
            // The selection handlers and GetSelectedCategoryId treat the placeholder value "0" as
            // nothing chosen. AppendDataBoundItems keeps the placeholder ahead of the bound rows.
            ddlPrimaryCategory1.Items.Add(new ListItem("-select category-", "0"));
            ddlPrimaryCategory1.AppendDataBoundItems = true;
            ddlPrimaryCategory1.DataSource = dsCategoryParent.Tables[0].DefaultView;
            ddlPrimaryCategory1.DataTextField = "CategoryName";
            ddlPrimaryCategory1.DataValueField = "Id";
            ddlPrimaryCategory1.DataBind();

            ddlPrimaryCategory2.Items.Clear();
            ddlPrimaryCategory2.Items.Add(new ListItem("-select category-", "0"));

            ddlPrimaryCategory3.Items.Clear();
            ddlPrimaryCategory3.Items.Add(new ListItem("-select category-", "0"));

            ddlPrimaryCategory4.Items.Clear();
            ddlPrimaryCategory4.Items.Add(new ListItem("-select category-", "0"));
        }

        /// <summary>
        /// Returns the categories whose parent is Parent_Id; the three selection handlers use the
        /// result as the data source for the next level.
        /// </summary>
        private DataSet BindChildCategories(int Parent_Id)
        {
            bladminProduct = new BLAdminProduct();
            DataSet dsCategories = bladminProduct.SelectCategory(Parent_Id);
            return dsCategories;
        }

        /// <summary>
        /// Loads the product named by product_Id into every tab. A missing, non-numeric or
        /// non-positive value leaves the form empty for a new product.
        /// </summary>
        private void BindSelectedProduct()
        {
            // Needed before the photo URL below, which reads pladminUser.Selected_RandomId.
            LoggedAccount();

            if (Request.QueryString["product_Id"] != null)
            {
                int product_Id = 0;
                int.TryParse(Request.QueryString["product_Id"].ToString(), out product_Id);
                if (product_Id > 0)
                {
                    bladminProduct = new BLAdminProduct();
                    DataSet ds = bladminProduct.SelectProduct(product_Id);
                    // The first table holds the product row and the second holds its category
                    // path. With fewer tables the primary fields stay blank, but the description,
                    // attributes and items below still load.
                    if (ds.Tables.Count > 1)
                    {
                        txtPrimaryProductName.Text = ds.Tables[0].Rows[0]["ProductName"].ToString();
                        txtPrimaryShortDescription.Text = ds.Tables[0].Rows[0]["ShortDescription"].ToString();
                        txtPrimaryKeyword.Text = ds.Tables[0].Rows[0]["Keyword"].ToString();
                        txtPrimarySEOTitle.Text = ds.Tables[0].Rows[0]["SEO_Title"].ToString();
                        txtPrimarySEOMetaKeyword.Text = ds.Tables[0].Rows[0]["SEO_MetaKeyword"].ToString();
                        txtPrimarySEOMetaDescription.Text = ds.Tables[0].Rows[0]["SEO_MetaDescription"].ToString();
                        txtPrimarySEOMarqueeText.Text = ds.Tables[0].Rows[0]["SEO_MarqueeText"].ToString();
                        ddlPrimaryPosition.SelectedValue = ds.Tables[0].Rows[0]["Position"].ToString();
                        // IsActive comes back as a boolean, and its text form "True" or "False" is
                        // what bool.Parse accepts.
                        chkbxPrimaryActive.Checked = bool.Parse(ds.Tables[0].Rows[0]["IsActive"].ToString());

                        // Fills the four Level properties from the category path before the lists
                        // are walked down.
                        SetupCurrentCategories(ds.Tables[1]);
                        //seelct level 1 category
                        ddlPrimaryCategory1.SelectedValue = this.Level1_categoryId;
                        // Each level's list is filled by its parent's handler before its own value
                        // is set, because the value must already be one of the items. For a path 5
                        // > 9 > 12, the level 2 list holds the children of 5 before "9" is
                        // selected. The handlers ignore sender and e, so null is passed.
                        ddlPrimaryCategory1_SelectedIndexChanged(null, null);

                        //select level 2 category
                        ddlPrimaryCategory2.SelectedValue = this.Level2_categoryId;
                        ddlPrimaryCategory2_SelectedIndexChanged(null, null);

                        //select level 3 category
                        ddlPrimaryCategory3.SelectedValue = this.Level3_categoryId;
                        ddlPrimaryCategory3_SelectedIndexChanged(null, null);

                        //select level 4 category
                        ddlPrimaryCategory4.SelectedValue = this.Level4_categoryId;

                        // When a file name is stored, the preview shows it through
                        // ImageHandler.ashx, which is passed the file, the user's ProductImages
                        // folder and a 100 by 100 size. The upload box is hidden.
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["PrimaryPhoto"].ToString()))
                        {

                            imgLogo.ImageUrl = "/ImageHandler.ashx?file=" + ds.Tables[0].Rows[0]["PrimaryPhoto"].ToString() + "&file_location=/Uploads/" + pladminUser.Selected_RandomId + "/ProductImages&h=100&w=100";
                            divPrimaryImageUpload.Style.Add("display", "none");
                            divPrimaryImagePreview.Style.Add("display", "block");
                        }
                        else
                        {
                            divPrimaryImageUpload.Style.Add("display", "block");
                            divPrimaryImagePreview.Style.Add("display", "none");
                        }
                    }

                    // These run whenever product_Id is positive, even when the product tables came
                    // back incomplete.
                    BindDescription(product_Id);

                    BindCustomItems(product_Id);
                    // The DataBind inside BindItems fires rptItems_ItemDataBound, which reads the
                    // DataSet that BindItems has just stored in session.
                    BindItems(product_Id);
                }
            }
        }

        /// <summary>
        /// These four hold the category path found by SetupCurrentCategories, for the current
        /// request only, as strings ready to assign to each list's SelectedValue.
        /// </summary>
        private string Level1_categoryId { get; set; }

        private string Level2_categoryId { get; set; }

        private string Level3_categoryId { get; set; }

        private string Level4_categoryId { get; set; }

        /// <summary>
        /// Maps the path row, whose columns run from node_recId up through up1_recId, up2_recId and
        /// up3_recId, onto levels 1 to 4 from the top down. The highest filled column becomes level
        /// 1, and unused lower levels get "0". For example, with up3 empty, up2 "5", up1 "9" and
        /// node "12", the levels become 5, 9, 12 and "0". Only row 0 is read.
        /// </summary>
        private string SetupCurrentCategories(DataTable dataTable)
        {
            if (!string.IsNullOrEmpty(dataTable.Rows[0]["up3_recId"].ToString()))
            {
                this.Level1_categoryId = dataTable.Rows[0]["up3_recId"].ToString();
                this.Level2_categoryId = dataTable.Rows[0]["up2_recId"].ToString();
                this.Level3_categoryId = dataTable.Rows[0]["up1_recId"].ToString();
                this.Level4_categoryId = dataTable.Rows[0]["node_recId"].ToString();
            }
            else if (!string.IsNullOrEmpty(dataTable.Rows[0]["up2_recId"].ToString()))
            {
                this.Level1_categoryId = dataTable.Rows[0]["up2_recId"].ToString();
                this.Level2_categoryId = dataTable.Rows[0]["up1_recId"].ToString();
                this.Level3_categoryId = dataTable.Rows[0]["node_recId"].ToString();
                this.Level4_categoryId = "0";
            }
            else if (!string.IsNullOrEmpty(dataTable.Rows[0]["up1_recId"].ToString()))
            {
                this.Level1_categoryId = dataTable.Rows[0]["up1_recId"].ToString();
                this.Level2_categoryId = dataTable.Rows[0]["node_recId"].ToString();
                this.Level3_categoryId = "0";
                this.Level4_categoryId = "0";
            }
            else if (!string.IsNullOrEmpty(dataTable.Rows[0]["node_recId"].ToString()))
            {
                this.Level1_categoryId = dataTable.Rows[0]["node_recId"].ToString();
                this.Level2_categoryId = "0";
                this.Level3_categoryId = "0";
                this.Level4_categoryId = "0";
            }

            return "0";
        }

        /// <summary>
        /// Saves the primary tab. A new product is inserted when product_Id is absent or 0;
        /// otherwise the existing product is updated. The photo file is written only after the save
        /// succeeds.
        /// </summary>
        protected void btnPrimarySubmit_Click(object sender, EventArgs e)
        {
            int intProductId = 0;

            if (Page.IsValid)
            {
                // The accepted extensions are compared case-insensitively with a leading dot
                // added, so "photo.JPG" matches "jpg".
                string[] imageTypes = { "bmp", "gif", "png", "jpg", "jpeg" };
                // With no file chosen the extension is empty and matches nothing.
                string currentImageType = Path.GetExtension(FUPrimaryPhoto.PostedFile.FileName);
                bool boolImageType = false;
                for (int i = 0; i < imageTypes.Length; i++)
                {
                    if (string.Equals(currentImageType, "." + imageTypes[i].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        boolImageType = true;
                        break;
                    }
                }

                LoggedAccount();

                string destinationPath = string.Empty;
                pladminProduct = new B2BPropLayer.Classes.PLAdminProduct();
                if (boolImageType)
                {
                    // The stored name is the first 15 characters of a new GUID's text form plus
                    // the original extension. Only this name goes to the database; destinationPath
                    // is the full disk path used after the save.
                    string productImagePath = System.Guid.NewGuid().ToString().Substring(0, 15);
                    string productImageExtension = Path.GetExtension(FUPrimaryPhoto.FileName);
                    destinationPath = GetUserUploadPath(pladminUser.Selected_RandomId, "ProductImages");
                    destinationPath = destinationPath + "/" + productImagePath + productImageExtension;
                    pladminProduct.PrimaryPhoto = productImagePath + productImageExtension;
                }
                else
                {
                    // The save below still runs. PrimaryPhoto stays unset and destinationPath
                    // stays empty, so no file is written.
                    LabelMessage.InnerHtml = "image invalid format.";
                    LabelMessage.Style.Add("display", "block");
                }

                pladminProduct.ProductName = txtPrimaryProductName.Text;

                int product_Id = 0;
                // A missing or non-numeric value leaves product_Id at 0, which routes the save to
                // InsertProduct.
                if (Request.QueryString["product_Id"] != null)
                    int.TryParse(Request.QueryString["product_Id"].ToString(), out product_Id);
                pladminProduct.Product_Id = product_Id;
                pladminProduct.User_Id = pladminUser.Selected_UserId;
                // Stores the deepest level that has a real selection; see GetSelectedCategoryId.
                pladminProduct.Category_Id = GetSelectedCategoryId();
                pladminProduct.ShortDescription = txtPrimaryShortDescription.Text;
                pladminProduct.Keyword = txtPrimaryKeyword.Text;
                pladminProduct.SEO_Title = txtPrimarySEOTitle.Text;
                pladminProduct.SEO_MetaKeyword = txtPrimarySEOMetaKeyword.Text;
                pladminProduct.SEO_MetaDescription = txtPrimarySEOMetaDescription.Text;
                pladminProduct.SEO_MarqueeText = txtPrimarySEOMarqueeText.Text;
                pladminProduct.Date_ActiveAction = DateTime.Now;
                pladminProduct.Date_Created = DateTime.Now;
                pladminProduct.Date_Modified = DateTime.Now;
                int intPosition = 0;
                // A non-numeric position value becomes 0.
                int.TryParse(ddlPrimaryPosition.SelectedItem.Value, out intPosition);
                pladminProduct.Position = intPosition;
                pladminProduct.IsActive = chkbxPrimaryActive.Checked;

                bladminProduct = new BLAdminProduct();

                int isSaved = 0;
                // InsertProduct returns the new id through the ref argument. intProductId is set
                // only when the insert reports success, and that triggers the redirect below.
                if (product_Id == 0)
                {
                    isSaved = bladminProduct.InsertProduct(pladminProduct, ref product_Id);
                    if (isSaved > 0)
                    {
                        intProductId = product_Id;
                    }
                }
                else
                {
                    isSaved = bladminProduct.UpdateProduct(pladminProduct);
                    // After an update the form is reloaded from the database, so it shows what was
                    // stored.
                    BindSelectedProduct();
                }

                if (isSaved > 0)
                {
                    // Writing the file only at this point means a failed insert or update leaves
                    // no image on disk. An empty destinationPath means no valid image was posted.
                    if (destinationPath.Length > 0)
                        FUPrimaryPhoto.SaveAs(destinationPath);
                    LabelMessage.InnerHtml = "Product successfully added.";
                    LabelMessage.Style.Add("display", "block");
                }
                else
                {
                    LabelMessage.InnerHtml = "Product adding failed.";
                    LabelMessage.Style.Add("display", "block");
                }
            }

            // After a successful insert, the browser is sent back to this page with the new id so
            // that later saves update the product. Query-string keys are matched without regard to
            // case, so Product_Id satisfies the product_Id lookups. Response.Redirect ends the
            // response, so CallTab is not reached in that case.
            if (intProductId > 0)
                Response.Redirect("ProductDetail.aspx?Product_Id=" + intProductId);
            CallTab(0);
        }

        /// <summary>
        /// Returns the id chosen at the deepest level that has real choices and a non-placeholder
        /// selection, checking level 4 first and level 1 last, or 0 when nothing is chosen. For
        /// example, level 1 "3", level 2 "7" and level 3 holding only the placeholder give 7.
        /// </summary>
        private int GetSelectedCategoryId()
        {
            int mycategoryId = 0;
            if (mycategoryId == 0)
            {
                // A count of 1 means the list holds only the placeholder, so this level is
                // skipped.
                if (ddlPrimaryCategory4.Items.Count > 1)
                {
                    if (ddlPrimaryCategory4.SelectedItem.Value != "0")
                    {
                        mycategoryId = ConvertToInteger(ddlPrimaryCategory4.SelectedItem.Value);
                    }
                }
            }
            if (mycategoryId == 0)
            {
                if (ddlPrimaryCategory3.Items.Count > 1)
                {
                    if (ddlPrimaryCategory3.SelectedItem.Value != "0")
                    {
                        mycategoryId = ConvertToInteger(ddlPrimaryCategory3.SelectedItem.Value);
                    }
                }
            }
            if (mycategoryId == 0)
            {
                if (ddlPrimaryCategory2.Items.Count > 1)
                {
                    if (ddlPrimaryCategory2.SelectedItem.Value != "0")
                    {
                        mycategoryId = ConvertToInteger(ddlPrimaryCategory2.SelectedItem.Value);
                    }
                }
            }
            if (mycategoryId == 0)
            {
                if (ddlPrimaryCategory1.Items.Count > 1)
                {
                    if (ddlPrimaryCategory1.SelectedItem.Value != "0")
                    {
                        mycategoryId = ConvertToInteger(ddlPrimaryCategory1.SelectedItem.Value);
                    }
                }
            }
            return mycategoryId;
        }

        /// <summary>
        /// Refills level 2 with the children of the level 1 choice and clears levels 3 and 4, so no
        /// children of an earlier choice remain. Choosing the placeholder "0" leaves level 2 with
        /// just the placeholder. BindSelectedProduct also calls this directly.
        /// </summary>
        protected void ddlPrimaryCategory1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int parent_Id = int.Parse(ddlPrimaryCategory1.SelectedItem.Value);

            ddlPrimaryCategory2.Items.Clear();
            ddlPrimaryCategory2.Items.Add(new ListItem("-select category-", "0"));
            ddlPrimaryCategory2.AppendDataBoundItems = true;
            if (parent_Id > 0)
            {
                ddlPrimaryCategory2.DataSource = BindChildCategories(parent_Id);
                ddlPrimaryCategory2.DataTextField = "CategoryName";
                ddlPrimaryCategory2.DataValueField = "Id";
                ddlPrimaryCategory2.DataBind();
            }
            ddlPrimaryCategory3.Items.Clear();
            ddlPrimaryCategory3.Items.Add(new ListItem("-select category-", "0"));

            ddlPrimaryCategory4.Items.Clear();
            ddlPrimaryCategory4.Items.Add(new ListItem("-select category-", "0"));

            // Keeps the primary tab open after the postback.
            CallTab(0);
        }

        /// <summary>
        /// Follows the same pattern one level down: level 3 gets the children of the level 2
        /// choice, and level 4 is reset.
        /// </summary>
        protected void ddlPrimaryCategory2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int parent_Id = int.Parse(ddlPrimaryCategory2.SelectedItem.Value);

            ddlPrimaryCategory3.Items.Clear();
            ddlPrimaryCategory3.Items.Add(new ListItem("-select category-", "0"));
            ddlPrimaryCategory3.AppendDataBoundItems = true;
            if (parent_Id > 0)
            {
                ddlPrimaryCategory3.DataSource = BindChildCategories(parent_Id);
                ddlPrimaryCategory3.DataTextField = "CategoryName";
                ddlPrimaryCategory3.DataValueField = "Id";
                ddlPrimaryCategory3.DataBind();
            }
            ddlPrimaryCategory4.Items.Clear();
            ddlPrimaryCategory4.Items.Add(new ListItem("-select category-", "0"));

            CallTab(0);
        }

        /// <summary>
        /// Fills the last level with the children of the level 3 choice; there is no deeper level
        /// to reset.
        /// </summary>
        protected void ddlPrimaryCategory3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int parent_Id = int.Parse(ddlPrimaryCategory3.SelectedItem.Value);

            ddlPrimaryCategory4.Items.Clear();
            ddlPrimaryCategory4.Items.Add(new ListItem("-select category-", "0"));
            ddlPrimaryCategory4.AppendDataBoundItems = true;
            if (parent_Id > 0)
            {
                ddlPrimaryCategory4.DataSource = BindChildCategories(parent_Id);
                ddlPrimaryCategory4.DataTextField = "CategoryName";
                ddlPrimaryCategory4.DataValueField = "Id";
                ddlPrimaryCategory4.DataBind();
            }
            CallTab(0);
        }

        /// <summary>
        /// Builds the physical path Uploads/{userName}/{uploadDirectory} under the site root,
        /// creating each missing folder. It returns the path without a trailing slash, so the
        /// caller appends "/" and the file name. Callers pass Selected_RandomId as userName.
        /// </summary>
        private string GetUserUploadPath(string userName, string uploadDirectory)
        {
            string webPath = Server.MapPath("/Uploads");
            if (!Directory.Exists(webPath))
            {
                Directory.CreateDirectory(webPath);
            }

            webPath = webPath + "/" + userName;
            if (!Directory.Exists(webPath))
            {
                Directory.CreateDirectory(webPath);
            }

            webPath = webPath + "/" + uploadDirectory;
            if (!Directory.Exists(webPath))
            {
                Directory.CreateDirectory(webPath);
            }

            return webPath;
        }

        /// <summary>
        /// Takes the admin record from the session key AdminLoginDetails. Without it an empty
        /// PLAdminUser is used, so later reads of its properties do not hit a null reference.
        /// </summary>
        private void LoggedAccount()
        {
            if (Session["AdminLoginDetails"] != null)
            {
                pladminUser = (B2BPropLayer.Classes.PLAdminUser)Session["AdminLoginDetails"];
            }
            else
            {
                pladminUser = new B2BPropLayer.Classes.PLAdminUser();
            }
        }

        /// <summary>
        /// Returns 0 for null or non-numeric text instead of throwing.
        /// </summary>
        private int ConvertToInteger(string _strValue)
        {
            int intValue = 0;
            int.TryParse(_strValue, out intValue);
            return intValue;
        }

        /// <summary>
        /// Removes the product photo. The business layer clears it and returns the stored file name
        /// through photoName, and the file is then deleted from the same ProductImages folder that
        /// uploads use.
        /// </summary>
        protected void lnkbtnPrimaryRemovePhoto_Click(object sender, EventArgs e)
        {
            LoggedAccount();

            bladminProduct = new BLAdminProduct();

            int product_Id = 0;
            if (Request.QueryString["product_Id"] != null)
                int.TryParse(Request.QueryString["product_Id"].ToString(), out product_Id);
            string photoName = string.Empty;
            // Passes 0 when the query string lacks a valid id.
            int returnValue = bladminProduct.DeleteProductPhoto(product_Id, ref photoName);
            if (returnValue > 0)
            {
                string txpath = Server.MapPath("/Uploads/" + pladminUser.Selected_RandomId + "/ProductImages/" + photoName);
                // A missing file is skipped, so a record whose file is already gone still switches
                // back to the upload box.
                if (File.Exists(txpath))
                {
                    File.Delete(txpath);
                }
                divPrimaryImageUpload.Style.Add("display", "block");
                divPrimaryImagePreview.Style.Add("display", "none");
            }
            else
            {
                // When nothing was removed, the preview stays visible.
                divPrimaryImageUpload.Style.Add("display", "none");
                divPrimaryImagePreview.Style.Add("display", "block");
            }

            CallTab(0);
        }

        /// <summary>
        /// Loads the stored long description into the editor, which is read and written through its
        /// TextBox Text. An empty first table leaves the editor blank.
        /// </summary>
        private void BindDescription(int product_Id)
        {
            bladminProduct = new BLAdminProduct();
            DataSet ds = bladminProduct.GetProductLongDescription(product_Id);

            ((TextBox)txtLongDescription).Text = string.Empty;
            if (ds.Tables[0].Rows.Count > 0)
            {
                ((TextBox)txtLongDescription).Text = ds.Tables[0].Rows[0]["LongDescription"].ToString();
            }
        }

        /// <summary>
        /// Saves the editor's HTML text for the product in the query string; a missing or
        /// non-numeric id becomes 0. The result message is shown either way, and the description
        /// tab (index 1) is reopened.
        /// </summary>
        protected void btnSubmitLongDesc_Click(object sender, EventArgs e)
        {
            int product_Id = 0;
            int.TryParse(Request.QueryString["product_Id"], out product_Id);

            bladminProduct = new BLAdminProduct();
            int returnValue = bladminProduct.SaveProductLongDescriptionChanges(product_Id, ((TextBox)txtLongDescription).Text);
            lblMessage_LongDesc.Style.Add("display", "block");
            if (returnValue > 0)
            {
                lblMessage_LongDesc.Text = "saved successfully.";
            }
            else
            {
                lblMessage_LongDesc.Text = "saved failed.";
            }

            CallTab(1);
        }

        /// <summary>
        /// Binds the custom attribute list from the first table that GetProductCustomItems returns.
        /// It is called again after each save or delete, so the list matches the database.
        /// </summary>
        private void BindCustomItems(int product_Id)
        {
            bladminProduct = new BLAdminProduct();
            DataSet ds_items = bladminProduct.GetProductCustomItems(product_Id);
            rptCustomAttributeList.DataSource = ds_items.Tables[0].DefaultView;
            rptCustomAttributeList.DataBind();
        }

        /// <summary>
        /// Binds one repeater row per distinct item. The full DataSet goes to the session key
        /// Product_Items because rptItems_ItemDataBound, fired by the DataBind below, needs both of
        /// its tables for each row.
        /// </summary>
        private void BindItems(int product_Id)
        {
            bladminProduct = new BLAdminProduct();
            DataSet ds_items = bladminProduct.GetItems(product_Id);
            if (ds_items.Tables[0].Rows.Count > 0)
            {
                Session["Product_Items"] = ds_items;
                // Collapses the first table to distinct Item_Id and ItemName pairs. Rows for item
                // 1 with choices A and B and item 2 with choice C give two repeater rows, one for
                // item 1 and one for item 2.
                DataTable dt_items = ds_items.Tables[0].DefaultView.ToTable(true, new[] { "Item_Id", "ItemName" });
                rptItems.DataSource = dt_items.DefaultView;
                rptItems.DataBind();
            }
            else
            {
                // With no rows the repeater renders nothing, and the session entry is left as it
                // was.
                rptItems.DataSource = null;
                rptItems.DataBind();
            }
        }

        /// <summary>
        /// Fills each item row's dropdown with that item's choices from table 0 of the session
        /// DataSet and preselects the saved choice from table 1. It also copies the saved
        /// ProductItem_Id into the row's hidden field for btnProductItem_Submit_Click.
        /// </summary>
        protected void rptItems_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DropDownList ddlItems = (DropDownList)e.Item.FindControl("ddlItemList");
                HiddenField hfItem_Id = (HiddenField)e.Item.FindControl("hfItem_Id");
                HiddenField hfProductItem_Id = (HiddenField)e.Item.FindControl("hfProductItem_Id");

                int intItemList_Id = 0;

                if (hfProductItem_Id != null)
                {
                    DataSet product_Items = (DataSet)Session["Product_Items"];
                    if (product_Items.Tables[1].Rows.Count > 0)
                    {
                        // Table 1 holds the saved selections. If several rows match the item, the
                        // last one's values are kept. If none match, intItemList_Id stays 0 and
                        // the placeholder is selected.
                        DataRow[] drs1 = product_Items.Tables[1].Select("Item_Id = " + hfItem_Id.Value);
                        foreach (DataRow dr in drs1)
                        {
                            hfProductItem_Id.Value = dr["ProductItem_Id"].ToString();
                            int.TryParse(dr["ItemList_Id"].ToString(), out intItemList_Id);
                        }
                    }
                }

                if (ddlItems != null)
                {
                    DataSet product_Items = (DataSet)Session["Product_Items"];
                    // Every repeater row came from a distinct Item_Id in table 0, so this select
                    // returns at least one row, which CopyToDataTable requires.
                    DataRow[] drs2 = product_Items.Tables[0].Select("Item_Id=" + hfItem_Id.Value);
                    DataTable myitemlists = drs2.CopyToDataTable();
                    ddlItems.Items.Clear();
                    ddlItems.Items.Add(new ListItem("-select-", "0"));
                    ddlItems.AppendDataBoundItems = true;
                    ddlItems.DataSource = myitemlists.DefaultView;
                    ddlItems.DataTextField = "ListItemName";
                    ddlItems.DataValueField = "ListItem_Id";
                    ddlItems.DataBind();
                    // "0" matches the placeholder, so an item with no saved choice shows
                    // "-select-".
                    ddlItems.SelectedValue = intItemList_Id.ToString();
                }

            }

            // Runs for header and footer rows too. CallTab keeps only the first registration in a
            // request.
            CallTab(2);

        }

        /// <summary>
        /// Saves the choice of every item row. productItem_Id is the saved link taken from the
        /// hidden field, or 0 for an item with no saved choice. product_Id is 0 when the query
        /// string lacks a valid id.
        /// </summary>
        protected void btnProductItem_Submit_Click(object sender, EventArgs e)
        {
            int product_Id = 0;
            int item_Id = 0;
            int itemList_Id = 0;
            int productItem_Id = 0;

            int.TryParse(Request.QueryString["product_Id"], out product_Id);

            bladminProduct = new BLAdminProduct();

            foreach (RepeaterItem ri in rptItems.Items)
            {
                HiddenField hfItem_Id = (HiddenField)ri.FindControl("hfItem_Id");
                HiddenField hfProductItem_Id = (HiddenField)ri.FindControl("hfProductItem_Id");
                DropDownList ddlItems = (DropDownList)ri.FindControl("ddlItemList");
                // The ids are declared outside the loop, but a failed TryParse sets its target to
                // 0, so no value carries over from the previous row.
                int.TryParse(hfItem_Id.Value, out item_Id);
                int.TryParse(ddlItems.SelectedItem.Value, out itemList_Id);
                int.TryParse(hfProductItem_Id.Value, out productItem_Id);

                bladminProduct.SaveProductItems(product_Id, item_Id, itemList_Id, productItem_Id);
                // The message is shown once the repeater has at least one row.
                lblMessage_ProductItems.Style.Add("display", "block");
            }
            CallTab(2);
        }

        /// <summary>
        /// Saves the attribute in the edit boxes. hfSelectedAttribute carries the id set by the
        /// EditAttribute command, and 0 is passed when it is empty. A positive result clears the
        /// boxes and the hidden field so the next save starts from scratch, then rebinds the list.
        /// Any other result shows the "already exists" message.
        /// </summary>
        protected void btnSaveAttribute_Click(object sender, EventArgs e)
        {
            int product_Id = 0;
            int productCustomItem_Id = 0;
            int.TryParse(Request.QueryString["product_Id"], out product_Id);
            int.TryParse(hfSelectedAttribute.Value.ToString(), out productCustomItem_Id);
            bladminProduct = new BLAdminProduct();
            lblMessage_CustomItems.Style.Add("display", "block");
            int returnValue = bladminProduct.SaveProductCustomItems(productCustomItem_Id, txtAttributeName.Text, txtAttributeValue.Text, product_Id);
            if (returnValue > 0)
            {
                lblMessage_CustomItems.Text = txtAttributeName.Text + " successfully saved.";
                txtAttributeName.Text = string.Empty;
                txtAttributeValue.Text = string.Empty;
                hfSelectedAttribute.Value = "";

                BindCustomItems(product_Id);
            }
            else
            {
                lblMessage_CustomItems.Text = txtAttributeName.Text + " already exists.";
            }

            CallTab(2);
        }

        /// <summary>
        /// Handles the attribute list's commands. EditAttribute copies the row's name and value
        /// labels into the edit boxes and keeps the row's id in hfSelectedAttribute for
        /// btnSaveAttribute_Click. DeleteAttribute deletes the row and rebinds the list. The id
        /// comes from CommandArgument, or 0 when it is not numeric.
        /// </summary>
        protected void rptCustomAttributeList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                int product_Id = 0;
                int.TryParse(Request.QueryString["product_Id"], out product_Id);
                int productCustomItem_Id = 0;
                int.TryParse(e.CommandArgument.ToString(), out productCustomItem_Id);
                if (e.CommandName == "EditAttribute")
                {
                    txtAttributeName.Text = ((Label)e.Item.FindControl("lblAttributeName")).Text;
                    txtAttributeValue.Text = ((Label)e.Item.FindControl("lblAttributeValue")).Text;
                    hfSelectedAttribute.Value = productCustomItem_Id.ToString();
                }
                else if (e.CommandName == "DeleteAttribute")
                {
                    bladminProduct = new BLAdminProduct();
                    bladminProduct.DelelteProductCustomItem(productCustomItem_Id, product_Id);
                    BindCustomItems(product_Id);
                }
            }

            CallTab(2);
        }

        /// <summary>
        /// Registers a script that opens tab tabsequence of the tabs-user-products element on
        /// document ready: 0 is the primary tab, 1 the long description and 2 the items and
        /// attributes. Registrations are keyed by type and the empty key, so only the first call in
        /// a request takes effect and later calls are ignored.
        /// </summary>
        private void CallTab(int tabsequence)
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script type='text/javascript'>  $(document).ready(function () { $(\"#tabs-user-products\").tabs({ selected:" + tabsequence + " });}); </script>");
        }
    }
}
