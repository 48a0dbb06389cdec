/*
 * Lets an administrator set the item options and the custom name/value attributes for one product,
 * chosen by the "pId" query string. On first load it binds the custom attributes and the items.
 * The item DataSet is kept in session under "Product_Items" so that rptItems_ItemDataBound can
 * fill each row's dropdown from Tables[0] and preselect the saved choice from Tables[1]. Submit
 * saves every repeater row. Saving, editing and deleting attributes share one textbox pair, with
 * hfSelectedAttribute holding the id being edited.
 */
using B2BBizLayer.Classes;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using B2BPropLayer.Classes;
using System.Data;

namespace WebAdministrator.Authenticated
{
    public partial class ProductItemList : BaseAdminPage
    {

        /// <summary>
        /// Each method that needs this creates a new instance and assigns it here, so no instance
        /// is carried from one request to the next.
        /// </summary>
        BLAdminProduct bladminProduct = null;
        PLAdminUser pladminUser = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The label stays hidden until a submit handler sets its display to block.
                lblMessage_ProductItems.Style.Add("display", "none");
                LoadData();

            }
        }

        #region Binding Methods
        private void LoadData()
        {
            if (Request.QueryString["pId"] != null)
            {
                int product_Id = 0;
                // A non-numeric pId leaves product_Id at 0, and 0 is passed on to both binders.
                int.TryParse(Request.QueryString["pId"].ToString(),out product_Id);
                BindCustomItems(product_Id);
                BindItems(product_Id);
            }

        }

        private void BindCustomItems(int product_Id) {
            bladminProduct = new BLAdminProduct();
            DataSet dsCustoms = bladminProduct.GetProductCustomItems(product_Id);

            // The repeater is bound to the first table of the returned DataSet.
            rptCustomAttributeList.DataSource = dsCustoms.Tables[0].DefaultView;
            rptCustomAttributeList.DataBind();

        }

        private void BindItems(int product_Id)
        {
            bladminProduct = new BLAdminProduct();
            DataSet dsItems = bladminProduct.GetItems(product_Id);
            if (dsItems.Tables[0].Rows.Count > 0)
            {
                // This must be stored before DataBind, because rptItems_ItemDataBound reads it
                // while binding. With no rows the repeater has no items, so the handler never
                // reads it.
                Session["Product_Items"] = dsItems;

                // Tables[0] has one row per option, so Item_Id and ItemName repeat. The distinct
                // copy gives one repeater row per item. For example, rows (1, Color, Red), (1,
                // Color, Blue) and (2, Size, S) produce two rows, for items 1 and 2.
                DataTable dt = dsItems.Tables[0].DefaultView.ToTable(true, new string[] { "Item_Id", "ItemName" });
                rptItems.DataSource = dt.DefaultView;
                rptItems.DataBind();
            }
            else
            {
                rptItems.DataSource = null;
                rptItems.DataBind();
            }
        }

        protected void rptItems_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows have none of these controls and are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {

                DropDownList ddlItemList = (DropDownList)e.Item.FindControl("ddlItemList");
                HiddenField hfItem_Id = (HiddenField)e.Item.FindControl("hfItem_Id");
                HiddenField hfProductItem_Id = (HiddenField)e.Item.FindControl("hfProductItem_Id");
                int selectedItemList_Id = 0;
                if (hfProductItem_Id != null)
                {
                    DataSet dsAllItems = (DataSet)Session["Product_Items"];
                    if (dsAllItems.Tables[1].Rows.Count > 0)
                    {
                        // Tables[1] holds the links already saved for this product. If several
                        // rows match, the last one wins.
                        DataRow[] drExisting = dsAllItems.Tables[1].Select("Item_Id = " + hfItem_Id.Value);
                        foreach (DataRow dr in drExisting)
                        {
                            hfProductItem_Id.Value = dr["ProductItem_Id"].ToString();
                            // With no saved link, selectedItemList_Id stays 0 and the "-select-"
                            // placeholder stays chosen.
                            int.TryParse(dr["ItemList_Id"].ToString(), out selectedItemList_Id); 
                        }
                    }
                }
                if (ddlItemList != null)
                {
                    DataSet dsItems = (DataSet)Session["Product_Items"];
                    // The options are this item's rows from Tables[0]. Because hfItem_Id came from
                    // that same table, at least one row matches.
                    DataRow[] dr = dsItems.Tables[0].Select("Item_Id" + "=" + hfItem_Id.Value);
                    DataTable dt = dr.CopyToDataTable();
                    ddlItemList.Items.Clear();
                    ddlItemList.Items.Add(new ListItem("-select-", "0"));
                    // AppendDataBoundItems keeps the placeholder when DataBind adds the options
                    // after it.
                    ddlItemList.AppendDataBoundItems = true;
                    ddlItemList.DataSource = dt.DefaultView;
                    ddlItemList.DataTextField = "ListItemName";
                    ddlItemList.DataValueField = "ListItem_Id";
                    ddlItemList.DataBind();
                    // This is set after DataBind so that the matching option already exists.
                    ddlItemList.SelectedValue = selectedItemList_Id.ToString();
                }

            }

        }
        #endregion


        protected void btnProductItem_Submit_Click(object sender, EventArgs e)
        {
            int product_Id = 0;
            int item_Id = 0;
            int itemList_Id = 0;
            int productItem_Id = 0;
            // The product id is parsed from the query string again on the postback.
            int.TryParse(Request.QueryString["pId"].ToString(), out product_Id);
            bladminProduct = new BLAdminProduct();

            foreach (RepeaterItem repeaterItem in rptItems.Items)
            {
                HiddenField hfItem_Id = (HiddenField)repeaterItem.FindControl("hfItem_Id");
                HiddenField hfProductItem_Id = (HiddenField)repeaterItem.FindControl("hfProductItem_Id");
                DropDownList ddlItemlist = (DropDownList)repeaterItem.FindControl("ddlItemList");
                int.TryParse(hfItem_Id.Value, out item_Id);
                // If no option was chosen, the placeholder value "0" is passed.
                int.TryParse(ddlItemlist.SelectedItem.Value, out itemList_Id);
                int.TryParse(hfProductItem_Id.Value, out productItem_Id);

                // Each row is saved on its own. productItem_Id is 0 when the row had no saved
                // link. The message is shown only if the repeater has at least one row.
                int savedItem = bladminProduct.SaveProductItems(product_Id, item_Id, itemList_Id,productItem_Id);
                lblMessage_ProductItems.Style.Add("display", "block");
            }

            
        }

        protected void btnSaveAttribute_Click(object sender, EventArgs e) {
            int product_Id = 0;
            int productCustom_Id = 0;
            int.TryParse(Request.QueryString["pId"].ToString(), out product_Id);
            // An empty hidden field gives 0, which marks a new attribute. The field is set by the
            // EditAttribute command.
            int.TryParse(hfSelectedAttribute.Value.ToString(), out productCustom_Id);
            
            bladminProduct = new BLAdminProduct();

            lblMessage_CustomItems.Style.Add("display", "block");
            // A result above 0 counts as saved; any other result is reported as an existing name.
            if (bladminProduct.SaveProductCustomItems(productCustom_Id, txtAttributeName.Text, txtAttributeValue.Text,product_Id) > 0)
            {
                lblMessage_CustomItems.Text = txtAttributeName.Text + " successfully saved.";
                txtAttributeName.Text = string.Empty;
                txtAttributeValue.Text = string.Empty;
                // Clearing the id makes the next save create a new attribute instead of updating
                // this one.
                hfSelectedAttribute.Value = "";
                BindCustomItems(product_Id);
            }
            else { 
                lblMessage_CustomItems.Text = txtAttributeName.Text + " already exists.";
            }

        }

        private void LoggedAccount()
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

        protected void rptCustomAttributeList_ItemCommand(object source, RepeaterCommandEventArgs e) {
            // Only data rows carry the edit and delete buttons.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item) {
                int product_Id = 0;
                int.TryParse(Request.QueryString["pId"].ToString(),out product_Id);
                int productCustomItem_Id = 0; 
                // CommandArgument holds the id of the custom item in that row.
                int.TryParse(e.CommandArgument.ToString(),out productCustomItem_Id);

                if (e.CommandName == "EditAttribute")
                {
                    // Edit only copies the row's labels into the form; nothing is saved until
                    // btnSaveAttribute_Click runs.
                    txtAttributeName.Text = ((Label)e.Item.FindControl("lblAttributeName")).Text;
                    txtAttributeValue.Text = ((Label)e.Item.FindControl("lblAttributeValue")).Text;
                    hfSelectedAttribute.Value = productCustomItem_Id.ToString();
                }
                else if (e.CommandName == "DeleteAttribute")
                {
                    bladminProduct = new BLAdminProduct();
                    bladminProduct.DelelteProductCustomItem(productCustomItem_Id,product_Id);
                    // Rebinding drops the deleted attribute from the list.
                    BindCustomItems(product_Id);

                }

            
            }
        
        }




    }
}
