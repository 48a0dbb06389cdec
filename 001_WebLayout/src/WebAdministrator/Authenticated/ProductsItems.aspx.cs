/*
 * Admin form that files a product item under a four-level category chain picked from cascading
 * drop-downs. On first load the top list is bound to the categories whose parent is 0, and the
 * three lower lists are reset to a lone placeholder with value "0". Choosing a category at one
 * level binds the next level to that category's children and resets every level below it, so a
 * lower list never shows children of an earlier choice. Submit saves the item name with the
 * fourth-level category id and reports the outcome in LabelMessage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using B2BBizLayer.Classes;

namespace WebAdministrator.Authenticated
{
    public partial class ProductItems : BaseAdminPage
    {
        #region Common Properties


        /// <summary>
        /// Both business objects are created afresh in the methods that use them, so the fields
        /// carry no state between calls.
        /// </summary>
        BLAdminCategory bladminCategory = null;
        BLAdminProduct bladminProduct = null;

        #endregion

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists persist across postbacks in view state, so they are bound only on the
            // first request; rebinding on a postback would reset them and lose the posted
            // selections.
            if (!IsPostBack)
            {
                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";
                BindCategories();
            }
        }

        #endregion

        #region Common Methods

        private void BindCategories()
        {
            bladminCategory = new BLAdminCategory();
            DataSet dataset = bladminCategory.SelectCategoryByParent(0);
            ddlCategory1.Items.Clear();
            ddlCategory1.Items.Add(new ListItem("-select category-", "0"));
            // AppendDataBoundItems keeps the placeholder added above as the first entry instead of
            // letting DataBind replace the items.
            ddlCategory1.AppendDataBoundItems = true;
            ddlCategory1.DataSource = dataset.Tables[0].DefaultView;
            ddlCategory1.DataTextField = "CategoryName";
            ddlCategory1.DataValueField = "Category_Id";
            ddlCategory1.DataBind();


            ddlCategory2.Items.Clear();
            ddlCategory2.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));
            
            ddlCategory4.Items.Clear();
            ddlCategory4.Items.Add(new ListItem("-select category-", "0"));
        }

        private DataSet BindChildCategories(int Parent_Id)
        {
            bladminCategory = new BLAdminCategory();
            DataSet dataset = bladminCategory.SelectCategoryByParent(Parent_Id);
            return dataset;
        }

       #endregion

        #region Button and control events
        protected void ddlCategory1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Value "0" is the placeholder, so Parent_Id > 0 means a real category; for the
            // placeholder the next level keeps only its own placeholder. Example: picking category
            // 12 binds ddlCategory2 to the children of 12 and resets levels 3 and 4.
            int Parent_Id = int.Parse(ddlCategory1.SelectedItem.Value);
            ddlCategory2.Items.Clear();
            ddlCategory2.Items.Add(new ListItem("-select category-", "0"));
            ddlCategory2.AppendDataBoundItems = true;
            if (Parent_Id > 0)
            {
                ddlCategory2.DataSource = BindChildCategories(Parent_Id);
                ddlCategory2.DataTextField = "CategoryName";
                ddlCategory2.DataValueField = "Category_Id";
                ddlCategory2.DataBind();
            }

            // The levels below the next one are reset because their contents came from the
            // previous selection chain.
            ddlCategory3.Items.Clear();
            ddlCategory3.Items.Add(new ListItem("-select category-", "0"));

            ddlCategory4.Items.Clear();
            ddlCategory4.Items.Add(new ListItem("-select category-", "0"));
        }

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
                ddlCategory3.DataValueField = "Category_Id";
                ddlCategory3.DataBind();
            }

            ddlCategory4.Items.Clear();
            ddlCategory4.Items.Add(new ListItem("-select category-", "0"));
        }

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
                ddlCategory4.DataValueField = "Category_Id";
                ddlCategory4.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            bladminProduct = new BLAdminProduct();
            int ProductItem_Id = 0;
            int ProductCategory_Id = 0;

            // TryParse leaves the id at 0 when the hidden field is empty or not a number, and that
            // 0 is what SaveItems receives.
            int.TryParse(hfProductItem_Id.Value, out ProductItem_Id); 
            // The category is taken only from the fourth list; if that list still shows its
            // placeholder, the id passed is 0.
            int.TryParse(ddlCategory4.SelectedItem.Value, out ProductCategory_Id);            

            int result = bladminProduct.SaveItems(ProductItem_Id, ProductCategory_Id, txtProductItemName.Text);
            // A positive result counts as saved. The name box is cleared only then, so a failed
            // entry stays in place to resubmit.
            if (result > 0)
            {
                LabelMessage.InnerText = txtProductItemName.Text + " saved successfully.";
                txtProductItemName.Text = string.Empty;
            }
            else
                LabelMessage.InnerText = txtProductItemName.Text + " saving failed.";
        }
        #endregion
    }
}
