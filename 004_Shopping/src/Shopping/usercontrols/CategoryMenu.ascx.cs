/*
 * User control that fetches the first page of up to ten categories from
 * BLAdminCategory.GetCategoryList and binds them to the menu repeater, on its first load only.
 * rowCount receives the total category count through ref. On postbacks the repeater is not rebound
 * and depends on view state to keep its items.
 */
using System;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;
using System.Data;

namespace Shopping.usercontrols
{
    public class CategoryMenu : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Repeater rptMenu;

        public int pageSize = 10; 
        public int rowCount = 0;
        public int pageIndex = 1;

        private BLAdminCategory bladminCategory = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindCategories();
            }
        }

        private void BindCategories()
        {
            bladminCategory = new BLAdminCategory();
            DataSet dsCategory = bladminCategory.GetCategoryList(pageIndex, pageSize, ref rowCount);

            // A DataSet with no tables leaves the menu unbound and empty.
            if (dsCategory.Tables.Count > 0)
            {
                this.rptMenu.DataSource = dsCategory.Tables[0].DefaultView;
                this.rptMenu.DataBind();
            }
        }

    }
}
