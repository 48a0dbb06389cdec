namespace WebLayout
{
    public partial class index
    {
        protected global::WebLayout.usercontrols.DefaultContentControl DefaultContent1;
    }
}
