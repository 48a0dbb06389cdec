namespace MiniWebSites
{
    public partial class contact
    {
        protected global::MiniWebSites.UserControls.MiniWebWUContactus ContactUs1;
    }
}
