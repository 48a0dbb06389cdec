namespace MiniWebSites
{
    public partial class Default
    {
        protected global::MiniWebSites.UserControls.MiniWebWUCHome Home1;
    }
}
