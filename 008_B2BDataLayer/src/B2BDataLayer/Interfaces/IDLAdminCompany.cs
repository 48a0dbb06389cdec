/*
 * Declares the company-profile data calls: business types, saving company details and deleting the
 * logo (each handing a randomId back through out), the profile by user, and mini-site name
 * validation.
 */
using B2BPropLayer.Classes;
using System.Data;

namespace B2BDataLayer.Interfaces
{
    public interface IDLAdminCompany
    {
        DataSet GetBusinessTypes();
        int CompanyDetailSaveChanges(PLAdminCompany plAdminCompany, out string randomId);
        DataSet GetCompanyProfileDetail(int user_Id);
        bool ValidateMiniWebSiteName(string minwebsitename, int user_Id);
        int DeleteCompanyLogo(int user_Id, out string randomId, out string CompanyLogo);
    }
}
