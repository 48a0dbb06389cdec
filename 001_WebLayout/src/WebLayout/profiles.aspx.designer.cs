namespace WebLayout
{
    public partial class profiles
    {
        protected global::WebLayout.usercontrols.personalprofile PersonalProfile1;
        protected global::WebLayout.usercontrols.companyprofile CompanyProfile1;
    }
}
