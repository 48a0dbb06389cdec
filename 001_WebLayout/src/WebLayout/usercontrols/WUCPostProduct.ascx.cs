/*
 * Two-step form for posting a product. On the first request it sends anonymous users to the
 * sign-in page, fills the top category list and every lookup list, and shows only the category
 * step. Each category list's selection handler reloads the next level, clears deeper levels and
 * breadcrumb anchors, and enables Next only when the pick has no children. Next switches to the
 * product step. Submit reads the deepest chosen category and every field into a PLProduct, saves
 * it through BLProduct.PostOrSave, then stores the uploaded photo or shows a duplicate-name error.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using B2BBLFE.Classes;
using B2BPLFE.Classes;
using System.Data;

namespace WebLayout.usercontrols
{
    public partial class WUCPostProduct : System.Web.UI.UserControl
    {
        /// <summary>
        /// These fields are assigned afresh in each handler that uses them, so nothing carries
        /// between requests through them.
        /// </summary>
        private BLCommon blCommon = null;
        private PLProduct plProduct = null;
        private BLProduct blProduct = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only the redirect matters here: for anonymous users Response.Redirect ends the
                // request, so nothing below runs; the returned name is discarded.
                GetLoggedEmailId();
                LoadData();

                // Breadcrumb anchors start blank; the level handlers fill them as categories are
                // picked.
                aCategoryLevel1.InnerHtml = String.Empty;
                aCategoryLevel2.InnerHtml = String.Empty;
                aCategoryLevel3.InnerHtml = String.Empty;
                aCategoryLevel4.InnerHtml = String.Empty;

                // Only the category step is visible at first; divProduct, divError and divMessage
                // are switched on later by the Next and Submit handlers.
                divAllCategories.Style.Add("display", "block");
                divProduct.Style.Add("display", "none");
                divError.Style.Add("display", "none");
                divMessage.Style.Add("display", "none");
            }
        }

        private void LoadData()
        {
            // Next stays disabled until a level handler finds that the selected category has no
            // further children.
            btnCategoryNext.Attributes.Add("disabled", "disabled");
            btnCategoryNext.CssClass = "cssbutton-disabled";            

            LoadDefaultData();
        }

        private void LoadDefaultData()
        {
            LoadLevel1Categories();
            LoadDropDownList();
        }        

        /// <summary>
        /// Every list is bound to Text/Value columns (countries use CountryName/CountryId) and then
        /// set to -1. Setting SelectedValue to a value not in the list throws, so each source must
        /// contain a -1 entry, the not-chosen item that btnSubmit maps to 0.
        /// </summary>
        private void LoadDropDownList()
        {
            blCommon = new BLCommon();

            ddlFOBPriceCurrency.DataSource = blCommon.GetFOBPriceCurrency();
            ddlFOBPriceCurrency.DataTextField = "Text";
            ddlFOBPriceCurrency.DataValueField = "Value";
            ddlFOBPriceCurrency.DataBind();
            ddlFOBPriceCurrency.SelectedValue = "-1";

            ddlFOBPriceUnitType.DataSource = blCommon.GetFOBPriceUnitType();
            ddlFOBPriceUnitType.DataTextField = "Text";
            ddlFOBPriceUnitType.DataValueField = "Value";
            ddlFOBPriceUnitType.DataBind();
            ddlFOBPriceUnitType.SelectedValue = "-1";

            // Industrial use, material, sealing type and surface handling are all bound to
            // GetMaterialList, so they offer the same items.
            ddlIndustrialUse.DataSource = blCommon.GetMaterialList();
            ddlIndustrialUse.DataTextField = "Text";
            ddlIndustrialUse.DataValueField = "Value";
            ddlIndustrialUse.DataBind();
            ddlIndustrialUse.SelectedValue = "-1";

            ddlMaterial.DataSource = blCommon.GetMaterialList();
            ddlMaterial.DataTextField = "Text";
            ddlMaterial.DataValueField = "Value";
            ddlMaterial.DataBind();
            ddlMaterial.SelectedValue = "-1";

            ddlMinOrderUnitType.DataSource = blCommon.GetMinOrderUnitType();
            ddlMinOrderUnitType.DataTextField = "Text";
            ddlMinOrderUnitType.DataValueField = "Value";
            ddlMinOrderUnitType.DataBind();
            ddlMinOrderUnitType.SelectedValue = "-1";

            ddlPlaceofOrigin.DataSource = blCommon.GetCountries();
            ddlPlaceofOrigin.DataTextField = "CountryName";
            ddlPlaceofOrigin.DataValueField = "CountryId";
            ddlPlaceofOrigin.DataBind();
            ddlPlaceofOrigin.SelectedValue = "-1";

            ddlProductionCapacityUnitType.DataSource = blCommon.GetProductionCapacityUnitType();
            ddlProductionCapacityUnitType.DataTextField = "Text";
            ddlProductionCapacityUnitType.DataValueField = "Value";
            ddlProductionCapacityUnitType.DataBind();
            ddlProductionCapacityUnitType.SelectedValue = "-1";

            ddlProductionCapicityTime.DataSource = blCommon.GetProductCapacityTimePeriod();
            ddlProductionCapicityTime.DataTextField = "Text";
            ddlProductionCapicityTime.DataValueField = "Value";
            ddlProductionCapicityTime.DataBind();
            ddlProductionCapicityTime.SelectedValue = "-1";

            ddlSealingType.DataSource = blCommon.GetMaterialList();
            ddlSealingType.DataTextField = "Text";
            ddlSealingType.DataValueField = "Value";
            ddlSealingType.DataBind();
            ddlSealingType.SelectedValue = "-1";

            ddlSurfaceHandling.DataSource = blCommon.GetMaterialList();
            ddlSurfaceHandling.DataTextField = "Text";
            ddlSurfaceHandling.DataValueField = "Value";
            ddlSurfaceHandling.DataBind();
            ddlSurfaceHandling.SelectedValue = "-1";

            chkboxlstPaymentTerms.DataSource = blCommon.GetPaymentTerms();
            chkboxlstPaymentTerms.DataTextField = "Text";
            chkboxlstPaymentTerms.DataValueField = "Value";
            chkboxlstPaymentTerms.DataBind();
            chkboxlstPaymentTerms.SelectedValue = "-1";
        }

        /// <summary>
        /// The top level comes from GetParentCategory's first table, shown by CategoryName and
        /// keyed by recId, with the -1 placeholder selected.
        /// </summary>
        private void LoadLevel1Categories()
        {
            blCommon = new BLCommon();

            DataSet dsLevel1Category = new DataSet();

            dsLevel1Category = blCommon.GetParentCategory();

            lbCategoryLevel1.DataSource = dsLevel1Category.Tables[0].DefaultView;
            lbCategoryLevel1.DataTextField = "CategoryName";
            lbCategoryLevel1.DataValueField = "recId";
            lbCategoryLevel1.DataBind();
            lbCategoryLevel1.SelectedValue = "-1";
        }

        /// <summary>
        /// Deeper lists are emptied first so children of an earlier pick can't be read by Next or
        /// Submit; then level 2 is loaded for the new pick.
        /// </summary>
        protected void lbCategoryLevel1_SelectedIndexChanged(object sender, EventArgs e)
        {
            EmptyListBox(lbCategoryLevel2);
            EmptyListBox(lbCategoryLevel3);
            EmptyListBox(lbCategoryLevel4);

            blCommon = new BLCommon();

            DataSet dsLevel2Category = new DataSet();

            int intParentId = 0;
            // A value that doesn't parse leaves 0, which is not -1, so children of 0 are
            // requested.
            int.TryParse(lbCategoryLevel1.SelectedItem.Value, out intParentId);            

            // -1 is the placeholder item; choosing it loads nothing and keeps Next disabled.
            if (intParentId != -1)
            {
                dsLevel2Category = blCommon.GetChildCategory(intParentId);

                lbCategoryLevel2.DataSource = dsLevel2Category.Tables[0].DefaultView;
                lbCategoryLevel2.DataTextField = "CategoryName";
                lbCategoryLevel2.DataValueField = "recId";
                lbCategoryLevel2.DataBind();

                lbCategoryLevel2.SelectedValue = "-1";                
                aCategoryLevel1.InnerHtml = String.Empty;
                aCategoryLevel2.InnerHtml = String.Empty;
                aCategoryLevel3.InnerHtml = String.Empty;
                aCategoryLevel4.InnerHtml = String.Empty;

                // InnerText encodes the category name; level 1 gets a leading space, deeper levels
                // a leading >>.
                aCategoryLevel1.InnerText = " " + lbCategoryLevel1.SelectedItem.Text;

                // The count includes the -1 placeholder, so more than one item means real
                // subcategories exist and the user must go deeper. For example, a pick with three
                // children binds four items and Next stays disabled. A pick whose result holds
                // only the placeholder, or nothing, enables Next.
                if (lbCategoryLevel2.Items.Count > 1)
                {
                    btnCategoryNext.Attributes.Add("disabled", "disabled");
                    btnCategoryNext.CssClass = "cssbutton-disabled";
                }
                else
                {
                    btnCategoryNext.Attributes.Remove("disabled");
                    btnCategoryNext.CssClass = "cssbutton";
                }
            }
            else
            {
                btnCategoryNext.Attributes.Add("disabled", "disabled");
                btnCategoryNext.CssClass = "cssbutton-disabled";
            }
        }

        private void EmptyListBox(ListBox lbox)
        {
            lbox.Items.Clear();
        }

        /// <summary>
        /// Same steps as level 1, one level down: levels 3 and 4 and their anchors are cleared, and
        /// the level 2 anchor gets the &gt;&gt; prefix.
        /// </summary>
        protected void lbCategoryLevel2_SelectedIndexChanged(object sender, EventArgs e)
        {
            EmptyListBox(lbCategoryLevel3);
            EmptyListBox(lbCategoryLevel4);

            blCommon = new BLCommon();

            DataSet dsLevel3Category = new DataSet();

            int intParentId = 0;
            int.TryParse(lbCategoryLevel2.SelectedItem.Value, out intParentId);

            if (intParentId != -1)
            {
                dsLevel3Category = blCommon.GetChildCategory(intParentId);

                lbCategoryLevel3.DataSource = dsLevel3Category.Tables[0].DefaultView;
                lbCategoryLevel3.DataTextField = "CategoryName";
                lbCategoryLevel3.DataValueField = "recId";
                lbCategoryLevel3.DataBind();

                lbCategoryLevel3.SelectedValue = "-1";                
                // Anchors 1 and 2 are left as they were set, so the breadcrumb keeps the path
                // above this level.
                aCategoryLevel3.InnerHtml = String.Empty;
                aCategoryLevel4.InnerHtml = String.Empty;

                aCategoryLevel2.InnerText = " >> " + lbCategoryLevel2.SelectedItem.Text;

                if (lbCategoryLevel3.Items.Count > 1)
                {
                    btnCategoryNext.Attributes.Add("disabled", "disabled");
                    btnCategoryNext.CssClass = "cssbutton-disabled";
                }
                else
                {
                    btnCategoryNext.Attributes.Remove("disabled");
                    btnCategoryNext.CssClass = "cssbutton";
                }
            }
            else
            {
                btnCategoryNext.Attributes.Add("disabled", "disabled");
                btnCategoryNext.CssClass = "cssbutton-disabled";
            }
        }

        /// <summary>
        /// Clears level 4, loads it for the new pick and updates the level 3 anchor; level 4 has no
        /// selection handler, so its anchor is set by Next.
        /// </summary>
        protected void lbCategoryLevel3_SelectedIndexChanged(object sender, EventArgs e)
        {
            EmptyListBox(lbCategoryLevel4);

            blCommon = new BLCommon();

            DataSet dsLevel4Category = new DataSet();

            int intParentId = 0;
            int.TryParse(lbCategoryLevel3.SelectedItem.Value, out intParentId);

            if (intParentId != -1)
            {
                dsLevel4Category = blCommon.GetChildCategory(intParentId);

                lbCategoryLevel4.DataSource = dsLevel4Category.Tables[0].DefaultView;
                lbCategoryLevel4.DataTextField = "CategoryName";
                lbCategoryLevel4.DataValueField = "recId";
                lbCategoryLevel4.DataBind();

                lbCategoryLevel4.SelectedValue = "-1";                
                aCategoryLevel4.InnerHtml = String.Empty;

                aCategoryLevel3.InnerText = " >> " + lbCategoryLevel3.SelectedItem.Text;

                if (lbCategoryLevel4.Items.Count > 1)
                {
                    btnCategoryNext.Attributes.Add("disabled", "disabled");
                    btnCategoryNext.CssClass = "cssbutton-disabled";
                }
                else
                {
                    btnCategoryNext.Attributes.Remove("disabled");
                    btnCategoryNext.CssClass = "cssbutton";
                }
            }
            else
            {
                btnCategoryNext.Attributes.Add("disabled", "disabled");
                btnCategoryNext.CssClass = "cssbutton-disabled";
            }
        }

        /// <summary>
        /// Level 4's anchor is filled here because no handler runs on a level 4 selection. The
        /// switch to the product step checks only that level 1 holds a non-placeholder pick.
        /// </summary>
        protected void btnCategoryNext_Click(object sender, EventArgs e)
        {
            if (lbCategoryLevel4.SelectedValue != "-1" && lbCategoryLevel4.Items.Count>0)            
            {
                aCategoryLevel4.InnerText = " >> " + lbCategoryLevel4.SelectedItem.Text;
            }

            if (lbCategoryLevel1.SelectedValue != "-1" && lbCategoryLevel1.Items.Count > 0)
            {
                divAllCategories.Style.Add("display", "none");
                divProduct.Style.Add("display", "block");
            }
        }

        /// <summary>
        /// Returns the signed-in user's name, which is stored as the product's EmailID; anyone
        /// unauthenticated is redirected to /SignIn, which ends the request.
        /// </summary>
        private string GetLoggedEmailId()
        {
            if (HttpContext.Current.User.Identity.IsAuthenticated)
                return HttpContext.Current.User.Identity.Name;
            else
            {
                Response.Redirect("/SignIn");
                return string.Empty;
            }
        }

        /// <summary>
        /// Assembles a PLProduct from the form and saves it; every lookup left at -1, and every
        /// number that doesn't parse, is sent as 0.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            plProduct = new PLProduct();
            blProduct = new BLProduct();
            
            // Also guards the submit: an expired sign-in redirects before anything is saved.
            plProduct.EmailID = GetLoggedEmailId();

            int productBusinessCatId = 0;

            int materialId = 0;
            int industrialUseId = 0;
            int sealingTypeId = 0;
            int surfaceHandlingId = 0;
            int placeofOriginId = 0;

            int minOrderUnitTypeId = 0;
            int fobPriceCurrencyId = 0;

            decimal fobPriceStart = 0;
            decimal fobPriceEnd = 0;

            int fobPriceUnitTypeId = 0;

            int paymentTermsId = 0;
            int productionCapacityUnitTypeId = 0;
            int productionCapacityTimeId = 0;

            // Prices that are empty or not numbers become 0.
            decimal.TryParse(txtFOBPriceStarts.Text, out fobPriceStart);
            decimal.TryParse(txtFOBPriceEnds.Text, out fobPriceEnd);

            int intProductId = 0;

            // An empty or unparsable hidden value sends ProductId 0 to PostOrSave.
            if (hfProductId.Value != String.Empty)
                int.TryParse(hfProductId.Value, out intProductId);

            // Levels are read top to bottom and each chosen level overwrites the last, so the
            // deepest real pick wins; a list with one item holds only the placeholder and is
            // skipped. Example: level 1 recId 5, level 2 recId 12 and level 3 at -1 give
            // CategoryId 12.
            if (lbCategoryLevel1.Items.Count > 1)
            {
                if (lbCategoryLevel1.SelectedItem.Value != "-1")
                    int.TryParse(lbCategoryLevel1.SelectedItem.Value, out productBusinessCatId);
            }

            if (lbCategoryLevel2.Items.Count > 1)
            {
                if (lbCategoryLevel2.SelectedItem.Value != "-1")
                    int.TryParse(lbCategoryLevel2.SelectedItem.Value, out productBusinessCatId);
            }

            if (lbCategoryLevel3.Items.Count > 1)
            {
                if (lbCategoryLevel3.SelectedItem.Value != "-1")
                    int.TryParse(lbCategoryLevel3.SelectedItem.Value, out productBusinessCatId);
            }

            if (lbCategoryLevel4.Items.Count > 1)
            {
                if (lbCategoryLevel4.SelectedItem.Value != "-1")
                    int.TryParse(lbCategoryLevel4.SelectedItem.Value, out productBusinessCatId);
            }

            if (ddlMaterial.SelectedItem.Value != "-1")
                int.TryParse(ddlMaterial.SelectedItem.Value, out materialId);

            if (ddlIndustrialUse.SelectedItem.Value != "-1")
                int.TryParse(ddlIndustrialUse.SelectedItem.Value, out industrialUseId);

            if (ddlSealingType.SelectedItem.Value != "-1")
                int.TryParse(ddlSealingType.SelectedItem.Value, out sealingTypeId);

            if (ddlSurfaceHandling.SelectedItem.Value != "-1")
                int.TryParse(ddlSurfaceHandling.SelectedItem.Value, out surfaceHandlingId);

            if (ddlPlaceofOrigin.SelectedItem.Value != "-1")
                int.TryParse(ddlPlaceofOrigin.SelectedItem.Value, out placeofOriginId);

            if (ddlMinOrderUnitType.SelectedItem.Value != "-1")
                int.TryParse(ddlMinOrderUnitType.SelectedItem.Value, out minOrderUnitTypeId);

            if (ddlFOBPriceCurrency.SelectedItem.Value != "-1")
                int.TryParse(ddlFOBPriceCurrency.SelectedItem.Value, out fobPriceCurrencyId);

            if (ddlFOBPriceUnitType.SelectedItem.Value != "-1")
                int.TryParse(ddlFOBPriceUnitType.SelectedItem.Value, out fobPriceUnitTypeId);

            // A CheckBoxList's SelectedItem is its first checked item in list order, so one
            // payment term is stored even if several are checked; with none checked it is null and
            // the ID stays 0.
            if (chkboxlstPaymentTerms.SelectedItem != null && chkboxlstPaymentTerms.SelectedItem.Value != "-1")
                int.TryParse(chkboxlstPaymentTerms.SelectedItem.Value, out paymentTermsId);

            if (ddlProductionCapacityUnitType.SelectedItem.Value != "-1")
                int.TryParse(ddlProductionCapacityUnitType.SelectedItem.Value, out productionCapacityUnitTypeId);

            if (ddlProductionCapicityTime.SelectedItem.Value != "-1")
                int.TryParse(ddlProductionCapicityTime.SelectedItem.Value, out productionCapacityTimeId);

            plProduct.ProductName = txtProductName.Text;
            plProduct.ProductKeyword = txtProductKeyword.Text;
            plProduct.ListDesc = txtListingDesc.Text;
            // Only the client file name is stored; it is empty when no file was posted, and the
            // same name is used when the file is saved below.
            plProduct.ProductPhoto = FUProductPhoto.FileName;
            plProduct.CategoryId = productBusinessCatId;
            plProduct.MaterialId = materialId;
            plProduct.IndustrialUseId = industrialUseId;
            plProduct.SealingTypeId = sealingTypeId;
            plProduct.SurfaceHandlingId = surfaceHandlingId;
            plProduct.PlaceofOriginId = placeofOriginId;
            plProduct.BrandName = txtBrandName.Text;
            plProduct.ModelNumber = txtModelNumber.Text;
            plProduct.ProductDesc = txtProductDetailDesc.Text;
            plProduct.MinOrder = txtMinOrderQuantity.Text;
            plProduct.MinOrderUnitTypeId = minOrderUnitTypeId;
            plProduct.FOBPriceCurrencyId = fobPriceCurrencyId;
            plProduct.FOBPriceStart = fobPriceStart;
            plProduct.FOBPriceEnd = fobPriceEnd;
            plProduct.FOBPriceUnitTypeId = fobPriceUnitTypeId;
            plProduct.Port = txtPort.Text;
            plProduct.PaymentTermsId = paymentTermsId;
            plProduct.ProductionCapacity = txtProductionCapacity.Text;
            plProduct.ProductionCapacityUnitTypeId = productionCapacityUnitTypeId;
            plProduct.ProductionCapacityTimeId = productionCapacityTimeId;
            plProduct.DeliveryTime = txtDeliveryTime.Text;
            plProduct.PackagingDetails = txtPackagingDetails.Text;
            plProduct.ProductId = intProductId;

            // A result above 0 counts as saved; anything else is reported as a duplicate product
            // name.
            if (blProduct.PostOrSave(plProduct) > 0)
            {
                // the photo goes where productdetail's image handler reads it: /Uploads/{RandomId}/ProductImages
                DataTable loggedAccount = (DataTable)Session["LoggedAccount"];
                // The file is written only after the product record is saved, only when a file was
                // posted, and only when the session holds the account table; that table's
                // first-row RandomId picks the folder.
                if (FUProductPhoto.HasFile && loggedAccount != null)
                {
                    string photoFolder = Server.MapPath("/Uploads/" + loggedAccount.Rows[0]["RandomId"].ToString() + "/ProductImages");
                    // CreateDirectory does nothing if the folder already exists, so repeat uploads
                    // reuse it; a file of the same name is replaced.
                    System.IO.Directory.CreateDirectory(photoFolder);
                    FUProductPhoto.SaveAs(photoFolder + "/" + plProduct.ProductPhoto);
                }
                // On success the detail form gives way to the message; on failure the form stays
                // so the user can change the name and resubmit.
                divProductDetail.Style.Add("display", "none");
                divMessage.Style.Add("display", "block");
                divError.Style.Add("display", "none");
            }
            else
            {
                divError.Style.Add("display", "block");
                divError.InnerHtml = "Product Name already exists";
                divProductDetail.Style.Add("display", "block");
                divMessage.Style.Add("display", "none");
            }
        }
    }
}
