namespace WebLayout
{
    public partial class usersettings
    {
        protected global::WebLayout.usercontrols.FEMyProfileMenu Menu1;
    }
}
