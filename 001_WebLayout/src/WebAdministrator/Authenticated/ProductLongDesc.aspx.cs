/*
 * Admin page for editing one product's long description in a CKEditor control, with the product
 * chosen by the pId query value. On the first request it hides the status label, restricts the
 * editor toolbar and loads the stored text. The submit button writes the editor contents back and
 * reports whether any row changed.
 */
namespace WebAdministrator.Authenticated
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.UI.WebControls;
    using B2BBizLayer.Classes;
    using System.Web.UI.HtmlControls;
    using B2BPropLayer.Classes;
    using CKEditor.NET;

    public partial class ProductLongDesc : BaseAdminPage
    {
        BLAdminProduct bladminProduct = null;
        PLAdminUser pladminUser = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The label is hidden through an inline style rather than Visible, so it is still
                // rendered and the submit handler can reveal it.
                lblMessage_LongDesc.Style.Add("display", "none");
                // Defines a single toolbar row limited to these buttons; the "-" entries are
                // separators.
                this.txtLongDescription.config.toolbar = new object[]{new object[]
                   { "Bold", "Italic", "-", 
                   "NumberedList", "BulletedList", "-", "Link","Unlink","Cut","Copy","Paste","PasteText","PasteFromWord", "-", "Print", "SpellChecker", "Styles", "Format", "Font", "FontSize", "TextColor", "BGColor", "Maximize", "ShowBlocks"}};
                LoadData();
            }
        }

        private void LoadData()
        {
            if (Request.QueryString["pId"] != null)
            {
                int product_Id = 0;
                // A non-numeric pId leaves product_Id at 0, and that value is still passed on.
                int.TryParse(Request.QueryString["pId"].ToString(), out product_Id);
                BindDescription(product_Id);
            }
        }

        private void BindDescription(int product_Id)
        {
            bladminProduct = new BLAdminProduct();
            DataSet dsProduct = bladminProduct.GetProductLongDescription(product_Id);
            // Cleared first so the editor stays empty when no row comes back.
            this.txtLongDescription.Text = string.Empty;
           
            if (dsProduct.Tables[0].Rows.Count > 0)
            {
                this.txtLongDescription.Text = dsProduct.Tables[0].Rows[0]["LongDescription"].ToString();
            }
        }

        protected void btnSubmitLongDesc_Click(object sender, EventArgs e)
        {
            int product_Id = 0;
            // On postback pId is read again from the query string rather than kept in view state.
            int.TryParse(Request.QueryString["pId"].ToString(), out product_Id);

            bladminProduct = new BLAdminProduct();
            int affectedRow = bladminProduct.SaveProductLongDescriptionChanges(product_Id, this.txtLongDescription.Text);
            lblMessage_LongDesc.Style.Add("display", "block");

            // Success is judged only by the affected-row count; zero means nothing was updated.
            if (affectedRow > 0)
            {
                lblMessage_LongDesc.Text = "saved successfully.";
            }
            else
            {
                lblMessage_LongDesc.Text = "saved failed.";
            }
        }

        /// <summary>
        /// Loads the signed-in admin from Session["AdminLoginDetails"], or creates an empty
        /// PLAdminUser when the session holds none.
        /// </summary>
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
    }
}
