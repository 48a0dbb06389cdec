namespace MiniWebSites
{
    public partial class companyprofile
    {
        protected global::MiniWebSites.UserControls.MinWebWUCCompanyProfile CompanyProfil1;
    }
}
