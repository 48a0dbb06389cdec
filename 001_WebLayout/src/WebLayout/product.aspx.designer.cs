namespace WebLayout
{
    public partial class product
    {
        protected global::WebLayout.usercontrols.WUCPostProduct PostProduct1;
    }
}
