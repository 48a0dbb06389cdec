/*
 * Product listing page that sets the base page's meta keywords and description and binds one page
 * of products into the feature repeater, on the first request only. BindProducts passes pageIndex
 * and pageSize to BLAdminProduct.SelectProduct, which writes the total row count back into
 * rowCount. On postbacks the repeater is not rebound and redisplays from view state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;

namespace Shopping
{
    public class Products : WebAdministrator.BaseAdminPage
    {
        protected Shopping.usercontrols.bindcategoriesmenu STPCategory1;
        protected Repeater rptFeatureItems;

        private BLAdminProduct bladminProduct = null;
        private PLAdminUser pladminUser = null;

        /// <summary>
        /// With these defaults, page 1 is requested at six rows per page. rowCount is only an
        /// output of SelectProduct, filled through ref.
        /// </summary>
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
            System.Data.DataSet dsProducts = bladminProduct.SelectProduct(pageIndex, pageSize, ref rowCount);
            // A DataSet with no tables leaves the repeater unbound.
            if (dsProducts.Tables.Count > 0)
            {
                this.rptFeatureItems.DataSource = dsProducts.Tables[0].DefaultView;
                this.rptFeatureItems.DataBind();
            }
        }

    }

}
