/*
 * Admin page that creates or edits one product category, chosen by the category_Id query value: a
 * positive id loads and updates that category, and anything else inserts a new one. The parent is
 * picked through three cascading drop-downs. Level 1 holds the top-level categories, each change
 * handler refills the level below, and GetSelectedCategoryId takes the deepest real selection as
 * Parent_Id. Banner and icon uploads are checked by extension and given random names, and they are
 * written to disk only after the database call succeeds. Previews and upload boxes are switched
 * through CSS display styles.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;
namespace WebAdministrator.Authenticated
{
    public class AddCategory : BaseAdminPage
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl LabelMessage;
        protected ValidationSummary ValidationSummary1;
        /// <summary>
        /// Wraps the parent drop-downs. It is hidden when the loaded category is top-level.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl Panel_Category;
        protected DropDownList ddlCategory1;
        protected DropDownList ddlCategory2;
        protected DropDownList ddlCategory3;
        protected TextBox txtCategoryName;
        protected RequiredFieldValidator reqCategoryName;
        protected TextBox txtDescription;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divBannerImageUpload;
        protected FileUpload FUBanner;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divBannerImagePreview;
        protected System.Web.UI.WebControls.Image imgBannerLogo;
        protected LinkButton lnkbtnRemoveBannerPhoto;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divIconImageUpload;
        protected FileUpload FUIcon;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divIconImagePreview;
        protected System.Web.UI.WebControls.Image imgIconLogo;
        protected LinkButton lnkbtnRemoveIconPhoto;
        protected TextBox txtSEOTitle;
        protected TextBox txtSEOMetaKeyword;
        protected TextBox txtSEOMetaDescription;
        protected TextBox txtSEOMarqueeText;
        protected DropDownList ddlPosition;
        protected CheckBox chkbxActive;
        protected Button btnSubmit;

        /// <summary>
        /// Both fields are recreated inside the methods that use them, so no business or property
        /// object carries over between handlers.
        /// </summary>
        private BLAdminCategory bladminCategory = null;
        private PLAdminCategory pladminCategory = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on the first request only. On postbacks the controls keep their values and
            // styles through view state, and the click and change handlers act on them.
            if (!IsPostBack)
            {
                // The form starts with both upload boxes shown and both previews hidden.
                // BindSelectedCategory reverses this for images the category already has.
                divBannerImageUpload.Style.Add("display", "block");
                divBannerImagePreview.Style.Add("display", "none");
                divIconImageUpload.Style.Add("display", "block");
                divIconImagePreview.Style.Add("display", "none");
                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";
                // BindCategories must run first. It fills level 1 and resets levels 2 and 3 to
                // their placeholder, and BindSelectedCategory can only select values that are
                // already in the lists.
                BindCategories();
                BindSelectedCategory();
            }
        }

        /// <summary>
        /// Loads the category named by the category_Id query value into the form. A missing,
        /// non-numeric or non-positive id leaves the form blank. SelectCategory must return at
        /// least two tables, or nothing is filled: table 0 holds the category's fields in its first
        /// row, and table 1 holds the ancestor row read by SetupCurrentCategories.
        /// </summary>
        private void BindSelectedCategory()
        {
            if (Request.QueryString["category_Id"] != null)
            {
                int category_Id = 0;
                int.TryParse(Request.QueryString["category_Id"].ToString(), out category_Id);
                if (category_Id > 0)
                {
                    this.bladminCategory = new BLAdminCategory();
                    System.Data.DataSet dataSet = this.bladminCategory.SelectCategory(category_Id);
                    if (dataSet.Tables.Count > 1)
                    {
                        this.txtCategoryName.Text = dataSet.Tables[0].Rows[0]["CategoryName"].ToString();
                        this.txtDescription.Text = dataSet.Tables[0].Rows[0]["Description"].ToString();
                        this.txtSEOTitle.Text = dataSet.Tables[0].Rows[0]["SEO_Title"].ToString();
                        this.txtSEOMetaKeyword.Text = dataSet.Tables[0].Rows[0]["SEO_MetaKeyword"].ToString();
                        this.txtSEOMetaDescription.Text = dataSet.Tables[0].Rows[0]["SEO_MetaDescription"].ToString();
                        this.txtSEOMarqueeText.Text = dataSet.Tables[0].Rows[0]["SEO_MarqueeText"].ToString();
                        // Setting SelectedValue requires ddlPosition to contain an item with this
                        // value; otherwise the assignment throws.
                        this.ddlPosition.SelectedValue = dataSet.Tables[0].Rows[0]["Position"].ToString();
                        // bool.Parse accepts the text of a boolean column, such as "True"; any
                        // other text in IsActive throws FormatException.
                        this.chkbxActive.Checked = bool.Parse(dataSet.Tables[0].Rows[0]["IsActive"].ToString());

                        // A non-empty stored file name switches the banner area to preview mode.
                        // The image is loaded through ImageHandler and scaled to fit 400 wide by
                        // 70 high. An empty name keeps the upload box visible.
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

                        // The icon uses the same preview logic, scaled to fit a 32 by 32 box.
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

                        // A Parent_Id of "0" marks a top-level category. Level 1 is reduced to its
                        // placeholder and Panel_Category is hidden, so every list holds only its
                        // placeholder and GetSelectedCategoryId returns 0 on submit.
                        if (dataSet.Tables[0].Rows[0]["Parent_Id"].ToString() != "0")
                        {
                            // The steps must run in this order, because each handler call reloads
                            // the next list from the value just selected, so the saved child id is
                            // present before it is selected. Both handlers ignore their arguments,
                            // so null is passed. For example, levels 5, 9 and 12 select 5, load
                            // the children of 5, select 9, load the children of 9, then select 12.
                            SetupCurrentCategories(dataSet.Tables[1]);
                            ddlCategory1.SelectedValue = Level1_categoryId;
                            this.ddlCategory1_SelectedIndexChanged(null, null);
                            ddlCategory2.SelectedValue = Level2_categoryId;
                            this.ddlCategory2_SelectedIndexChanged(null, null);
                            ddlCategory3.SelectedValue = Level3_categoryId;
                        }
                        else
                        {
                            this.ddlCategory1.Items.Clear();
                            this.ddlCategory1.Items.Add(new ListItem("-select category-", "0"));
                            Panel_Category.Style.Add("display", "none");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the form as a new category or as an update. Order matters: file names are chosen
        /// and set on pladminCategory first, the database call follows, and the uploaded files are
        /// written only when that call returns a positive value. A failed save therefore writes no
        /// new files.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                pladminCategory = new PLAdminCategory();
                // Extensions are compared case-insensitively with a leading dot added, so
                // "Logo.PNG" matches "png". An empty or unlisted extension fails the test, and the
                // matching property stays unset.
                string[] valid_ext = new string[] { "bmp", "gif", "png", "jpg", "jpeg" };
                string banner_ext = Path.GetExtension(FUBanner.PostedFile.FileName);
                string icon_ext = Path.GetExtension(FUIcon.PostedFile.FileName);
                bool isbanner_validext = false;
                bool isicon_validext = false;
                for (int i = 0; i < valid_ext.Length; i++)
                {
                    if (string.Equals(banner_ext, "." + valid_ext[i], StringComparison.OrdinalIgnoreCase))
                    {
                        isbanner_validext = true;
                    }
                    if (string.Equals(icon_ext, "." + valid_ext[i], StringComparison.OrdinalIgnoreCase))
                    {
                        isicon_validext = true;
                    }
                }

                string save_bannerTo = string.Empty;
                string save_iconTo = string.Empty;

                if (isbanner_validext)
                {
                    // The stored name is the first 15 characters of a new GUID's text, shaped like
                    // xxxxxxxx-xxxx-x, followed by the original extension. Only this name goes to
                    // the database; save_bannerTo keeps the full physical path for SaveAs later.
                    string random_bannername = System.Guid.NewGuid().ToString().Substring(0, 15);
                    string banner_fileExtension = Path.GetExtension(FUBanner.FileName);
                    save_bannerTo = this.GetUserUploadPath("Common/Categories/Banners");
                    save_bannerTo = save_bannerTo + "\\" + random_bannername + banner_fileExtension;
                    pladminCategory.Banner = random_bannername + banner_fileExtension;
                }
                else
                {
                    // This text is replaced by the outcome message set after the database call.
                    LabelMessage.InnerHtml = "Banner invalid format.";
                }

                if (isicon_validext)
                {
                    save_iconTo = string.Empty;
                    // The icon gets its own GUID-based name, built the same way as the banner
                    // name, and its path goes into save_iconTo.
                    string random_iconname = System.Guid.NewGuid().ToString().Substring(0, 15);
                    string icon_fileExtension = Path.GetExtension(FUIcon.FileName);
                    save_iconTo = this.GetUserUploadPath("Common/Categories/Icons");
                    save_iconTo = save_iconTo + "\\" + random_iconname + icon_fileExtension;
                    pladminCategory.Icon = random_iconname + icon_fileExtension;
                }
                else
                {
                    LabelMessage.InnerHtml = "Icon invalid format.";
                }

                bladminCategory = new BLAdminCategory();

                pladminCategory.CategoryName = txtCategoryName.Text;

                // The query value that chose the category on load also decides insert or update
                // here. A positive id updates that category; a missing or unparsable value gives 0
                // and an insert.
                int category_Id = 0;
                if (Request.QueryString["category_Id"] != null)
                    int.TryParse(Request.QueryString["category_Id"].ToString(), out category_Id);
                pladminCategory.Category_Id = category_Id;

                pladminCategory.Description = txtDescription.Text;

                pladminCategory.SEO_Title = txtSEOTitle.Text;
                pladminCategory.SEO_MetaKeyword = txtSEOMetaKeyword.Text;
                pladminCategory.SEO_MetaDescription = txtSEOMetaDescription.Text;
                pladminCategory.SEO_MarqueeText = txtSEOMarqueeText.Text;

                // Parent_Id is the deepest level with a real selection. A result of 0 makes the
                // category top-level.
                pladminCategory.Parent_Id = GetSelectedCategoryId();

                int nPosition = 0;
                // A non-numeric position value falls back to 0.
                int.TryParse(ddlPosition.SelectedItem.Value, out nPosition);
                pladminCategory.Position = nPosition;
                pladminCategory.IsActive = chkbxActive.Checked;

                int retVal = 0;

                // After a successful update, BindCategories resets the drop-downs and
                // BindSelectedCategory refills the form from the database, so the page shows the
                // saved state.
                if (category_Id > 0)
                {
                    retVal = bladminCategory.UpdateCategory(pladminCategory);
                    if (retVal > 0)
                    {
                        this.BindCategories();
                        this.BindSelectedCategory();
                    }
                }
                else
                {
                    // After a successful insert the fields are cleared for the next entry. The
                    // parent drop-downs keep their loaded items and return to their placeholder.
                    retVal = bladminCategory.InsertCategory(pladminCategory);
                    if (retVal > 0)
                        this.ClearFields();
                }

                // Files are saved only at this point. A retVal of 0 or less leaves the uploads
                // unsaved and shows the failure text. Insert and update show the same success
                // text.
                if (retVal > 0)
                {
                    if (isbanner_validext)
                        FUBanner.SaveAs(save_bannerTo);
                    if (isicon_validext)
                        FUIcon.SaveAs(save_iconTo);

                    LabelMessage.InnerHtml = "category successfully updated.";
                    LabelMessage.Style.Add("display", "block");
                }
                else
                {
                    LabelMessage.InnerHtml = "category adding failed.";
                    LabelMessage.Style.Add("display", "block");
                }
            }
        }

        /// <summary>
        /// Resets the form after an insert. Each SelectedValue of "0" needs an item with that
        /// value. The category lists always keep their placeholder, but ddlPosition must also
        /// contain one, or the assignment throws.
        /// </summary>
        private void ClearFields()
        {
            txtCategoryName.Text = string.Empty;
            txtDescription.Text = string.Empty;
            
            txtSEOTitle.Text = string.Empty;
            txtSEOMetaKeyword.Text = string.Empty;
            txtSEOMetaDescription.Text = string.Empty;
            txtSEOMarqueeText.Text = string.Empty;

            ddlPosition.SelectedValue = "0";
            chkbxActive.Checked = true;

            ddlCategory1.SelectedValue = "0";
            ddlCategory2.SelectedValue = "0";
            ddlCategory3.SelectedValue = "0";
        }

        /// <summary>
        /// Maps /Uploads to a physical folder, creates it and every missing subfolder named in
        /// uploadDirectory, and returns the deepest folder. For example,
        /// "Common/Categories/Banners" gives the mapped Uploads folder followed by
        /// \Common\Categories\Banners. Empty segments from doubled or edge slashes are skipped.
        /// </summary>
        private string GetUserUploadPath(string uploadDirectory)
        {
            string folder = Server.MapPath("/Uploads");
            if (!System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }

            string[] folders = uploadDirectory.Split('/');
            foreach (string dir in folders)
            {
                if (dir.Length > 0)
                {
                    folder = folder + "\\" + dir;
                    if (!System.IO.Directory.Exists(folder))
                    {
                        System.IO.Directory.CreateDirectory(folder);
                    }
                }
            }

            return folder;
        }

        #region icategories
        /// <summary>
        /// These properties hold the category ids of one ancestor chain, top level first, as filled
        /// by SetupCurrentCategories. "0" marks a level below the end of the chain. They exist only
        /// for the current request.
        /// </summary>
        private string Level1_categoryId
        {
            set;
            get;
        }

        private string Level2_categoryId
        {
            set;
            get;
        }

        private string Level3_categoryId
        {
            set;
            get;
        }

        private string Level4_categoryId
        {
            set;
            get;
        }

        /// <summary>
        /// Reads the first row of the ancestor table. Its up3_recId, up2_recId, up1_recId and
        /// node_recId columns hold ids from highest to lowest. The highest non-empty column becomes
        /// level 1 and the rest shift down; for example, up3 empty, up2 5, up1 9 and node 12 give
        /// levels 5, 9, 12 and "0". With no rows, or with all columns empty, the properties keep
        /// their earlier values. The method always returns "0".
        /// </summary>
        private string SetupCurrentCategories(System.Data.DataTable dataTable)
        {
            if (dataTable.Rows.Count > 0)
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
            }
            return "0";
        }

        /// <summary>
        /// Returns the id chosen in the deepest drop-down that is not on its placeholder, checking
        /// level 3, then 2, then 1. A list holding only its placeholder is skipped. For example,
        /// level 1 on 4, level 2 on 7 and level 3 on its placeholder give 7; all placeholders give
        /// 0.
        /// </summary>
        private int GetSelectedCategoryId()
        {
            int iSelectedId = 0;

            if (iSelectedId == 0)
            {
                if (ddlCategory3.Items.Count > 1)
                {
                    if (ddlCategory3.SelectedItem.Value != "0")
                    {
                        iSelectedId = ConvertToInteger(this.ddlCategory3.SelectedItem.Value);
                    }
                }
            }

            if (iSelectedId == 0)
            {
                if (ddlCategory2.Items.Count > 1)
                {
                    if (ddlCategory2.SelectedItem.Value != "0")
                    {
                        iSelectedId = ConvertToInteger(this.ddlCategory2.SelectedItem.Value);
                    }
                }
            }

            if (iSelectedId == 0)
            {
                if (ddlCategory1.Items.Count > 1)
                {
                    if (ddlCategory1.SelectedItem.Value != "0")
                    {
                        iSelectedId = ConvertToInteger(this.ddlCategory1.SelectedItem.Value);
                    }
                }
            }

            return iSelectedId;
        }

        /// <summary>
        /// Converts drop-down text to an int, giving 0 for anything that does not parse, which
        /// callers treat as no selection.
        /// </summary>
        private int ConvertToInteger(string _strValue)
        {
            int val = 0;
            int.TryParse(_strValue, out val);
            return val;
        }

        /// <summary>
        /// Fills level 1 with the categories under parent 0, after a "-select category-"
        /// placeholder with value "0". AppendDataBoundItems keeps that placeholder when DataBind
        /// adds the rows. Levels 2 and 3 are reduced to their placeholder, so they stay empty until
        /// a parent is chosen. SelectCategoryByParent must return at least one table.
        /// </summary>
        private void BindCategories()
        {
            bladminCategory = new BLAdminCategory();
            System.Data.DataSet dsCategory = bladminCategory.SelectCategoryByParent(0);

            this.ddlCategory1.Items.Clear();
            this.ddlCategory1.Items.Add(new ListItem("-select category-", "0"));

            this.ddlCategory1.AppendDataBoundItems = true;
            this.ddlCategory1.DataSource = dsCategory.Tables[0].DefaultView;
            ddlCategory1.DataTextField = "CategoryName";
            ddlCategory1.DataValueField = "Category_Id";
            ddlCategory1.DataBind();

            this.ddlCategory2.Items.Clear();
            this.ddlCategory2.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));
        }

        /// <summary>
        /// Fetches the children of Parent_Id. Callers bind the whole DataSet, and a list control
        /// with no DataMember uses its first table.
        /// </summary>
        private System.Data.DataSet BindChildCategories(int Parent_Id)
        {
            bladminCategory = new BLAdminCategory();
            System.Data.DataSet dsCategory = bladminCategory.SelectCategoryByParent(Parent_Id);
            return dsCategory;
        }

        /// <summary>
        /// Reloads level 2 with the children of the level 1 choice and always empties level 3, so
        /// no stale grandchild stays selectable. The placeholder value "0" leaves level 2 with only
        /// its placeholder. BindSelectedCategory also calls this directly with null arguments.
        /// int.Parse throws if the selected value is not numeric.
        /// </summary>
        protected void ddlCategory1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iParent_Id = int.Parse(this.ddlCategory1.SelectedItem.Value);

            this.ddlCategory2.Items.Clear();
            this.ddlCategory2.Items.Add(new ListItem("-select category-", "0"));

            this.ddlCategory2.AppendDataBoundItems = true;
            if (iParent_Id > 0)
            {
                this.ddlCategory2.DataSource = BindChildCategories(iParent_Id);
                ddlCategory2.DataTextField = "CategoryName";
                ddlCategory2.DataValueField = "Category_Id";
                ddlCategory2.DataBind();
            }

            this.ddlCategory3.Items.Clear();
            this.ddlCategory3.Items.Add(new ListItem("-select category-", "0"));
        }

        /// <summary>
        /// Applies the same cascade one level down: reloads level 3 with the children of the level
        /// 2 choice. The placeholder "0" leaves level 3 with only its placeholder.
        /// </summary>
        protected void ddlCategory2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iParent_Id = int.Parse(this.ddlCategory2.SelectedItem.Value);

            this.ddlCategory3.Items.Clear();
            this.ddlCategory3.Items.Add(new ListItem("-select category-", "0"));

            this.ddlCategory3.AppendDataBoundItems = true;
            if (iParent_Id > 0)
            {
                this.ddlCategory3.DataSource = BindChildCategories(iParent_Id);
                ddlCategory3.DataTextField = "CategoryName";
                ddlCategory3.DataValueField = "Category_Id";
                ddlCategory3.DataBind();
            }
        }
        #endregion

        /// <summary>
        /// Removes the stored banner. DeleteCategoryPhoto receives the column name "Banner" and
        /// returns the stored file name through filename. On a positive result the file is deleted
        /// from the banners folder if present, and the upload box is shown again; otherwise the
        /// preview stays. A missing query id is passed as 0.
        /// </summary>
        protected void lnkbtnRemoveBannerPhoto_Click(object sender, EventArgs e)
        {
            this.bladminCategory = new BLAdminCategory();
            int category_Id = 0;
            if (Request.QueryString["category_Id"] != null)
                int.TryParse(Request.QueryString["category_Id"].ToString(), out category_Id);

            string filename = string.Empty;
            int retVal = this.bladminCategory.DeleteCategoryPhoto(category_Id, ref filename, "Banner");
            if (retVal > 0)
            {
                // Only the bare name is stored, so the banners folder is added back here, matching
                // the path used on upload.
                string destFile = Server.MapPath("/Uploads/Common/Categories/Banners/" + filename);
                if (System.IO.File.Exists(destFile))
                {
                    System.IO.File.Delete(destFile);
                    this.imgBannerLogo.ImageUrl = "";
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

        /// <summary>
        /// Removes the stored icon the same way, using the column "Icon" and the icons folder.
        /// </summary>
        protected void lnkbtnRemoveIconPhoto_Click(object sender, EventArgs e)
        {
            this.bladminCategory = new BLAdminCategory();
            int category_Id = 0;
            if (Request.QueryString["category_Id"] != null)
                int.TryParse(Request.QueryString["category_Id"].ToString(), out category_Id);

            string filename = string.Empty;
            int retVal = this.bladminCategory.DeleteCategoryPhoto(category_Id, ref filename, "Icon");
            if (retVal > 0)
            {
                string destFile = Server.MapPath("/Uploads/Common/Categories/Icons/" + filename);
                if (System.IO.File.Exists(destFile))
                {
                    System.IO.File.Delete(destFile);
                    this.imgIconLogo.ImageUrl = "";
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
    }
}
