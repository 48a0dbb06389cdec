namespace WebLayout
{
    public partial class categories
    {
        protected global::WebLayout.usercontrols.ProductCategories ProductCategories1;
    }
}
