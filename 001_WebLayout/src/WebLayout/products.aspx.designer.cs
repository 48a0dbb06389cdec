namespace WebLayout
{
    public partial class products
    {
        protected global::WebLayout.usercontrols.WUCProductListByCategoryID ProductList1;
    }
}
