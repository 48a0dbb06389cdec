namespace WebLayout
{
    public partial class usermembership
    {
        protected global::WebLayout.usercontrols.FEMyProfileMenu Menu1;
    }
}
