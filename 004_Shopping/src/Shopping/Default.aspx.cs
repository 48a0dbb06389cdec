/*
 * Home page code-behind that sets the base page's meta keywords and description and binds one page
 * of products into the feature repeater, on the first request only. BindProducts passes pageIndex
 * and pageSize to BLAdminProduct.SelectProduct and gets the total row count back through rowCount.
 */
using System;
using System.Web.UI;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;
using System.Data;

namespace Shopping
{
    public class _Default : WebAdministrator.BaseAdminPage
    {
        protected System.Web.UI.WebControls.Repeater rptFeatureItems;

        private BLAdminProduct bladminProduct = null;
        private PLAdminUser pladminUser = null;

        public int pageSize = 6; // visible page size, in repeater control
        public int rowCount = 0; // total rows, in database 
        public int pageIndex = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";
                BindProducts();
            }
        }

        private void BindProducts()
        {
            bladminProduct = new BLAdminProduct();
            DataSet dsProducts = bladminProduct.SelectProduct(pageIndex, pageSize, ref rowCount);
            // A DataSet with no tables leaves the repeater unbound, so it renders no product
            // items.
            if (dsProducts.Tables.Count > 0)
            {
                this.rptFeatureItems.DataSource = dsProducts.Tables[0].DefaultView;
                this.rptFeatureItems.DataBind();
            }
        }

    }
}
