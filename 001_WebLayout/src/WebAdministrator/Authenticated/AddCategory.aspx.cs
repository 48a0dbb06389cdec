/*
 * Runs an admin form that creates a category or, when the query string carries category_Id, edits
 * that category. The category can be placed under up to three levels of parent categories, chosen
 * through cascading drop-down lists. On first load the level lists are filled;
 * BindSelectedCategory then reads the category and its ancestry through BLAdminCategory, and
 * SetupCurrentCategories turns that ancestry into level values that the selection handlers use to
 * rebuild each list in order. On submit the fields and the deepest chosen level go into a
 * PLAdminCategory that is updated or inserted, and uploaded banner and icon files are written to
 * disk only after the database call succeeds. Separate link buttons remove a stored banner or icon
 * from the record and from disk.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;

namespace WebAdministrator.Authenticated
{
    public partial class AddCategory : BaseAdminPage
    {
        
        /// <summary>
        /// Each method that uses these fields creates a new instance first, so no state is carried
        /// between calls through them.
        /// </summary>
        BLAdminCategory bladminCategory = null;
        PLAdminCategory pladminCategory = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // This work runs only on the first request; on postbacks the lists and fields keep
            // their posted and view-state values, and rebinding here would discard the user's
            // choices.
            if (!IsPostBack)
            {
                // The page starts with upload boxes shown and previews hidden;
                // BindSelectedCategory flips a pair when the edited category already has that
                // image.
                divBannerImageUpload.Style.Add("display", "block");
                divBannerImagePreview.Style.Add("display", "none");
                divIconImageUpload.Style.Add("display", "block");
                divIconImagePreview.Style.Add("display", "none");

                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";

                // The order matters: the level 1 list must be filled before BindSelectedCategory
                // sets its SelectedValue.
                BindCategories();
                BindSelectedCategory();
            }
        }

        private void BindSelectedCategory()
        {         
            // Without category_Id the page stays in add mode; a non-numeric or non-positive value
            // leaves category_Id at 0 and skips loading as well.
            if (Request.QueryString["category_Id"] != null)
            {
                int category_Id = 0;
                int.TryParse(Request.QueryString["category_Id"].ToString(), out category_Id);

                if (category_Id > 0)
                {
                    bladminCategory = new BLAdminCategory();

                    DataSet dataSet = bladminCategory.SelectCategory(category_Id);

                    #region bind text fields
                    // The data set must hold two tables, the category row read below and its
                    // ancestry passed to SetupCurrentCategories; with fewer tables the form stays
                    // blank.
                    if (dataSet.Tables.Count > 1)
                    {
                        txtCategoryName.Text = dataSet.Tables[0].Rows[0]["CategoryName"].ToString();
                        txtDescription.Text = dataSet.Tables[0].Rows[0]["Description"].ToString();
                        txtSEOTitle.Text = dataSet.Tables[0].Rows[0]["SEO_Title"].ToString();
                        txtSEOMetaKeyword.Text = dataSet.Tables[0].Rows[0]["SEO_MetaKeyword"].ToString();
                        txtSEOMetaDescription.Text = dataSet.Tables[0].Rows[0]["SEO_MetaDescription"].ToString();
                        txtSEOMarqueeText.Text = dataSet.Tables[0].Rows[0]["SEO_MarqueeText"].ToString();
                        // ddlPosition must already contain the stored Position value, and IsActive
                        // must hold Boolean text such as "True" or "False", or bool.Parse throws.
                        ddlPosition.SelectedValue = dataSet.Tables[0].Rows[0]["Position"].ToString();
                        chkbxActive.Checked = bool.Parse(dataSet.Tables[0].Rows[0]["IsActive"].ToString());

                        // A stored file name switches the banner area to preview mode, loading the
                        // image through ImageHandler.ashx from the banners folder btnSubmit saves
                        // into; an empty name keeps the upload box.
                        if (!string.IsNullOrEmpty(dataSet.Tables[0].Rows[0]["Banner"].ToString()))
                        {
                            imgBannerLogo.ImageUrl = "/ImageHandler.ashx?file=" + dataSet.Tables[0].Rows[0]["Banner"].ToString() + "&file_location=/Uploads/Common/Categories/Banners&h=70&w=400";
                            divBannerImageUpload.Style.Add("display", "none");
                            divBannerImagePreview.Style.Add("display", "block");
                        }
                        else
                        {
                            divBannerImageUpload.Style.Add("display", "block");
                            divBannerImagePreview.Style.Add("display", "none");
                        }

                        // The icon is handled the same way, read from the icons folder btnSubmit
                        // writes to.
                        if (!string.IsNullOrEmpty(dataSet.Tables[0].Rows[0]["Icon"].ToString()))
                        {
                            imgIconLogo.ImageUrl = "/ImageHandler.ashx?file=" + dataSet.Tables[0].Rows[0]["Icon"].ToString() + "&file_location=/Uploads/Common/Categories/Icons&h=32&w=32";
                            divIconImageUpload.Style.Add("display", "none");
                            divIconImagePreview.Style.Add("display", "block");
                        }
                        else
                        {
                            divIconImageUpload.Style.Add("display", "block");
                            divIconImagePreview.Style.Add("display", "none");
                        }

                        // A Parent_Id other than "0" means the category sits under a parent, so
                        // the level lists are restored from the ancestry table.
                        if (dataSet.Tables[0].Rows[0]["Parent_Id"].ToString() != "0")
                        {
                            SetupCurrentCategories(dataSet.Tables[1]);

                            // Each level is selected and then its change handler is called
                            // directly to load the children into the next list; the next
                            // SelectedValue can only match once those items exist, so this
                            // select-then-load order must be kept.
                            ddlCategory1.SelectedValue = Level1_categoryId;
                            ddlCategory1_SelectedIndexChanged(null, null);

                            ddlCategory2.SelectedValue = Level2_categoryId;
                            ddlCategory2_SelectedIndexChanged(null, null);

                            ddlCategory3.SelectedValue = Level3_categoryId;
                        }
                        else
                        {
                            // A top-level category gets only the placeholder in level 1 and the
                            // parent panel is hidden, so GetSelectedCategoryId returns 0 on submit
                            // and the category stays top level.
                            ddlCategory1.Items.Clear();
                            ddlCategory1.Items.Add(new ListItem("-select category-", "0"));
                            Panel_Category.Style.Add("display", "none");
                        }
                    }
                    #endregion
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {          
            // Page.IsValid reflects the page validators, such as reqCategoryName for the name;
            // when they fail, nothing is saved.
            if (this.Page.IsValid)
            {
                pladminCategory = new PLAdminCategory();

                #region check file formats
                //BANNER AND ICON ARE OPTIONAL

                //IS THERE ANY FILE INSERT
                string[] allowedFileExtentions =
                {
                    "bmp",
                    "gif",
                    "png",
                    "jpg",
                    "jpeg",
                };
                // GetExtension returns the extension with its leading dot, or an empty string when
                // no file was chosen; an empty string matches no allowed entry and leaves that
                // upload flag false.
                string bannerExtension = System.IO.Path.GetExtension(FUBanner.PostedFile.FileName);
                string iconExtension = System.IO.Path.GetExtension(FUIcon.PostedFile.FileName);

                bool uploadBannerOk = false;
                bool uploadIconOk = false;

                // Each allowed entry is compared with a dot prepended and case ignored, so
                // "photo.JPG" gives ".JPG", which equals ".jpg" and sets the banner flag.
                for (int i = 0; i < allowedFileExtentions.Length; i++)
                {
                    if (string.Equals(bannerExtension, "." + allowedFileExtentions[i], StringComparison.OrdinalIgnoreCase))
                    {
                        uploadBannerOk = true;
                    }
                    if (string.Equals(iconExtension, "." + allowedFileExtentions[i], StringComparison.OrdinalIgnoreCase))
                    {
                        uploadIconOk = true;
                    }
                }
                #endregion

                string bannerNewPath = string.Empty;
                string iconNewPath = string.Empty;

                if (uploadBannerOk)
                {
                    // The stored name is the first 15 characters of a new GUID plus the original
                    // extension; for example, GUID 3f2504e0-4f89-11d3-9a0c-0305e82c3301 and ".png"
                    // give "3f2504e0-4f89-1.png", so two uploads of the same file name get
                    // different stored names.
                    string UniqueId = System.Guid.NewGuid().ToString().Substring(0, 15);
                    string fileExtention = System.IO.Path.GetExtension(FUBanner.FileName);

                    // This creates the banner folder under /Uploads if it is missing; the full
                    // path is kept so the file can be saved once the database call succeeds.
                    bannerNewPath = GetUserUploadPath("Common/Categories/Banners");

                    bannerNewPath = bannerNewPath + "/" + UniqueId + fileExtention;

                    // Only the generated file name goes on the record; readers rebuild the folder
                    // path themselves, as BindSelectedCategory and the remove handlers do.
                    pladminCategory.Banner = UniqueId + fileExtention;
                }
                else
                {
                    // Banner and icon are optional, so this branch also runs when no file was
                    // chosen; the text is always replaced by the save result message set at the
                    // end of this handler.
                    LabelMessage.InnerHtml = "Banner invalid format.";
                }

                if (uploadIconOk)
                {
                    iconNewPath = string.Empty;

                    string UniqueId = System.Guid.NewGuid().ToString().Substring(0, 15);
                    string fileExtention = System.IO.Path.GetExtension(FUIcon.FileName);

                    iconNewPath = GetUserUploadPath("Common/Categories/Icons");

                    iconNewPath = iconNewPath + "/" + UniqueId + fileExtention;

                    pladminCategory.Icon = UniqueId + fileExtention;
                }
                else
                {
                    LabelMessage.InnerHtml = "Icon invalid format.";
                }

                bladminCategory = new BLAdminCategory();

                pladminCategory.CategoryName = txtCategoryName.Text;
                int category_Id = 0;
                // The id is read again from the query string on each submit: a positive id selects
                // update, and 0 selects insert.
                if (Request.QueryString["category_Id"] != null) int.TryParse(Request.QueryString["category_Id"].ToString(), out category_Id);
                pladminCategory.Category_Id = category_Id;
                pladminCategory.Description = txtDescription.Text;
                pladminCategory.SEO_Title = txtSEOTitle.Text;
                pladminCategory.SEO_MetaKeyword = txtSEOMetaKeyword.Text;
                pladminCategory.SEO_MetaDescription = txtSEOMetaDescription.Text;
                pladminCategory.SEO_MarqueeText = txtSEOMarqueeText.Text;
                // The parent is the deepest level chosen in the cascading lists, or 0 for a
                // top-level category.
                pladminCategory.Parent_Id = GetSelectedCategoryId();

                int position = 0;
                // A missing or non-numeric position value falls back to 0.
                int.TryParse(ddlPosition.SelectedItem.Value, out position);
                pladminCategory.Position = position;

                pladminCategory.IsActive = chkbxActive.Checked;

                //NOW UPDATE OR INSERT
                int rowInserted = 0;
                if (category_Id > 0)
                {
                    // After a successful update the lists and fields are reloaded from the
                    // database, so the form shows the stored state, including image previews.
                    rowInserted = bladminCategory.UpdateCategory(pladminCategory);
                    if (rowInserted > 0)
                    {
                        BindCategories();
                        BindSelectedCategory();
                    }
                }
                else
                {
                    rowInserted = bladminCategory.InsertCategory(pladminCategory);
                    // After an insert the form is reset for the next entry; category_Id stays 0
                    // because the query string is unchanged.
                    if (rowInserted > 0) ClearFields();
                }


                // Files are written only when the database reports at least one affected row, so a
                // failed save leaves no new file on disk.
                if (rowInserted > 0)
                {
                    if (uploadBannerOk)
                        FUBanner.SaveAs(bannerNewPath);

                    if (uploadIconOk)
                        FUIcon.SaveAs(iconNewPath);
                
                    LabelMessage.InnerHtml = "category successfully updated.";
                    LabelMessage.Style.Add("display","block");
                }
                else
                {
                    LabelMessage.InnerHtml = "category adding failed.";
                    LabelMessage.Style.Add("display", "block");
                }
            }
        }
        /// <summary>
        /// This resets the inputs after an insert; the "0" values select the placeholder items that
        /// BindCategories and the change handlers put at the top of every level list, ddlPosition
        /// needs an item with value "0", and Active defaults to checked.
        /// </summary>
        private void ClearFields()
        {
            txtCategoryName.Text =  string.Empty;
            txtDescription.Text =  string.Empty;
            txtSEOTitle.Text =  string.Empty;
            txtSEOMetaKeyword.Text =  string.Empty;
            txtSEOMetaDescription.Text =  string.Empty;
            txtSEOMarqueeText.Text =  string.Empty;
            ddlPosition.SelectedValue = "0";
            chkbxActive.Checked = true;

            ddlCategory1.SelectedValue = "0";
            ddlCategory2.SelectedValue = "0";
            ddlCategory3.SelectedValue = "0";
        }

        /// <summary>
        /// This maps /Uploads to a physical folder, then creates it and each slash-separated
        /// segment of uploadDirectory in turn, returning the deepest path without a trailing slash.
        /// For "Common/Categories/Banners" it ensures Uploads/Common, then
        /// Uploads/Common/Categories, then Uploads/Common/Categories/Banners, and returns the last.
        /// </summary>
        private string GetUserUploadPath(string uploadDirectory)
        {           
            //PREPARE THE DIRECTORY
            string appPath = Server.MapPath("/Uploads");
            
            if (!System.IO.Directory.Exists(appPath))
            {
                System.IO.Directory.CreateDirectory(appPath);
            }
            
            string directoryToCreate = uploadDirectory;
            string[] directoryArray = directoryToCreate.Split('/');
            foreach (string item in directoryArray)
            {
                // Empty segments from leading, trailing or doubled slashes are skipped, so
                // "/Icons/" yields the same path as "Icons".
                if (item.Length > 0)
                {
                    appPath = appPath + "/" + item;
                    if (!System.IO.Directory.Exists(appPath))
                    {
                        System.IO.Directory.CreateDirectory(appPath);
                    }
                }
            }
            return appPath;
        }

        #region SETUP CURRENT CATEGORIES for EDIT OF CATEGORIES
        /// <summary>
        /// These properties hold the ancestry ids set by SetupCurrentCategories, with Level1 the
        /// top-most; they live on this page instance only, so they are valid just within the
        /// request that set them.
        /// </summary>
        private string Level1_categoryId
        {
            get { return _level1_categoryId; }
            set { _level1_categoryId = value; }
        }

        private string Level2_categoryId
        {
            get { return _level2_categoryId; }
            set { _level2_categoryId = value; }
        }

        private string Level3_categoryId
        {
            get { return _level3_categoryId; }
            set { _level3_categoryId = value; }
        }

        private string Level4_categoryId
        {
            get { return _level4_categoryId; }
            set { _level4_categoryId = value; }
        }

        private string _level1_categoryId;
        private string _level2_categoryId;
        private string _level3_categoryId;
        private string _level4_categoryId;

        /// <summary>
        /// The first ancestry row is mapped onto the level slots so that the highest non-empty
        /// column becomes Level1, the rest follow downward, and unused levels are padded with "0".
        /// For example, an empty up3_recId with up2 "4", up1 "9" and node "17" gives Level1 "4",
        /// Level2 "9", Level3 "17" and Level4 "0". An empty table leaves the levels unchanged, and
        /// the method always returns "0".
        /// </summary>
        private string SetupCurrentCategories(DataTable dataTable)
        {
            if (dataTable.Rows.Count > 0)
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
            }
            return "0";
        }
        #endregion

        /// <summary>
        /// This checks the lists from level 3 up to level 1 and takes the first one that holds more
        /// than its placeholder and whose selection isn't "0", so the deepest choice wins. For
        /// example, level 1 = 5, level 2 = 12 and level 3 on the placeholder gives 12; with nothing
        /// chosen the result is 0.
        /// </summary>
        private int GetSelectedCategoryId()
        {
            int _category_id = 0;

            #region match up Level 3
            if (_category_id == 0)
            {
                //FK LEVEL3
                if (ddlCategory3.Items.Count > 1)//level3 has atleast 1 item
                {
                    if (ddlCategory3.SelectedItem.Value != "0")//level has atleast selected 1 value
                    {
                        _category_id = ConvertToInteger(ddlCategory3.SelectedItem.Value);
                    }

                }
            }
            #endregion
            #region match up Level 2
            if (_category_id == 0)
            {
                //FK LEVEL2
                if (ddlCategory2.Items.Count > 1)
                {
                    if (ddlCategory2.SelectedItem.Value != "0")
                    {
                        _category_id = ConvertToInteger(ddlCategory2.SelectedItem.Value);
                    }
                }
            }
            #endregion

            #region match up Level 1
            if (_category_id == 0)
            {
                //FK LEVEL1
                if (ddlCategory1.Items.Count > 1)
                {
                    if (ddlCategory1.SelectedItem.Value != "0")
                    {
                        _category_id = ConvertToInteger(ddlCategory1.SelectedItem.Value);
                    }
                }
            }
            #endregion

            return _category_id;
        }
        /// <summary>
        /// Text that isn't a whole number becomes 0, the same value the lists use for no selection.
        /// </summary>
        private int ConvertToInteger(string _strValue)
        {
            int _intValue = 0;
            int.TryParse(_strValue, out _intValue);
            return _intValue;
        }

        #region BIND CATEGORIES
        /// <summary>
        /// Top-level categories (parent 0) are loaded into level 1 after a placeholder;
        /// AppendDataBoundItems keeps that placeholder when DataBind adds the rows. Levels 2 and 3
        /// are reduced to the placeholder until a parent is picked.
        /// </summary>
        private void BindCategories()
        {
            bladminCategory = new BLAdminCategory();
            DataSet dataSet = bladminCategory.SelectCategoryByParent(0);

            ddlCategory1.Items.Clear();
            ddlCategory1.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory1.AppendDataBoundItems = true;
            ddlCategory1.DataSource = dataSet.Tables[0].DefaultView;
            ddlCategory1.DataTextField = "CategoryName";
            ddlCategory1.DataValueField = "Category_Id";
            ddlCategory1.DataBind();

            ddlCategory2.Items.Clear();
            ddlCategory2.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));

        }
        /// <summary>
        /// The returned data set is bound as is, so a list shows the rows of its first table.
        /// </summary>
        private DataSet BindChildCategories(int Parent_Id)
        {
            bladminCategory = new BLAdminCategory();
            DataSet dataSet = bladminCategory.SelectCategoryByParent(Parent_Id);
            return dataSet;
        }

        /// <summary>
        /// This handler is also called directly with null arguments from BindSelectedCategory, so
        /// it reads only the controls. int.Parse needs a numeric selected value, which the
        /// placeholder "0" and Category_Id values give. Picking the placeholder leaves level 2
        /// empty, and level 3 is always reset because its parent changed.
        /// </summary>
        protected void ddlCategory1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int level1_categoryId = int.Parse(ddlCategory1.SelectedItem.Value);
            ddlCategory2.Items.Clear();
            ddlCategory2.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory2.AppendDataBoundItems = true;
            if (level1_categoryId > 0)
            {//parentid 0 is master
                ddlCategory2.DataSource = BindChildCategories(level1_categoryId);
                ddlCategory2.DataTextField = "CategoryName";
                ddlCategory2.DataValueField = "Category_Id";
                ddlCategory2.DataBind();
            }
            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));
        }
        /// <summary>
        /// This is the same cascade one level down, filling level 3 with the children of the level
        /// 2 selection; the local variable hides the Level2_categoryId property.
        /// </summary>
        protected void ddlCategory2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Level2_categoryId = int.Parse(ddlCategory2.SelectedItem.Value);
            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory3.AppendDataBoundItems = true;
            if (Level2_categoryId > 0)
            {//parentid 0 is master
                ddlCategory3.DataSource = BindChildCategories(Level2_categoryId);
                ddlCategory3.DataTextField = "CategoryName";
                ddlCategory3.DataValueField = "Category_Id";
                ddlCategory3.DataBind();
            }
        }
        #endregion

        #region REMOVE CATEGORY PHOTO

        /// <summary>
        /// The category id comes from the query string; DeleteCategoryPhoto returns the affected
        /// row count and passes the removed banner's file name back through logo, which locates the
        /// file in the banners folder.
        /// </summary>
        protected void lnkbtnRemoveBannerPhoto_Click(object sender, EventArgs e)
        {
            bladminCategory = new BLAdminCategory();
            int category_Id = 0;
            if (Request.QueryString["category_Id"] != null) int.TryParse(Request.QueryString["category_Id"].ToString(), out category_Id);

            string logo = string.Empty;
            int isUpdated = bladminCategory.DeleteCategoryPhoto(category_Id, ref logo, "Banner");
            if (isUpdated > 0)
            {
                string deleteLogoToPath = Server.MapPath("/Uploads/Common/Categories/Banners/" + logo);
                // After a successful database update the upload box returns even when no file was
                // found on disk; when the update fails, the preview stays.
                if (System.IO.File.Exists(deleteLogoToPath))
                {
                    System.IO.File.Delete(deleteLogoToPath);
                    imgBannerLogo.ImageUrl = "";
                }
                divBannerImageUpload.Style.Add("display", "block");
                divBannerImagePreview.Style.Add("display", "none");
            }
            else
            {
                divBannerImageUpload.Style.Add("display", "none");
                divBannerImagePreview.Style.Add("display", "block");
            }
        }

        #endregion

        #region REMOVE CATEGORY PHOTO

        /// <summary>
        /// This mirrors the banner handler for the icon column and the icons folder.
        /// </summary>
        protected void lnkbtnRemoveIconPhoto_Click(object sender, EventArgs e)
        {
            bladminCategory = new BLAdminCategory();
            int category_Id = 0;
            if (Request.QueryString["category_Id"] != null) int.TryParse(Request.QueryString["category_Id"].ToString(), out category_Id);

            string logo = string.Empty;
            int isUpdated = bladminCategory.DeleteCategoryPhoto(category_Id, ref logo, "Icon");
            if (isUpdated > 0)
            {
                string deleteLogoToPath = Server.MapPath("/Uploads/Common/Categories/Icons/" + logo);
                if (System.IO.File.Exists(deleteLogoToPath))
                {
                    System.IO.File.Delete(deleteLogoToPath);
                    imgIconLogo.ImageUrl = "";
                }
                divIconImageUpload.Style.Add("display", "block");
                divIconImagePreview.Style.Add("display", "none");
            }
            else
            {
                divIconImageUpload.Style.Add("display", "none");
                divIconImagePreview.Style.Add("display", "block");
            }
        }

        #endregion
    }
}
