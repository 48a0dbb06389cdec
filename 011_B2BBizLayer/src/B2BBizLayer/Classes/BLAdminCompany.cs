/*
 * Serves the admin company-profile screens through DLAdminCompany: business types, saving company
 * details, reading a profile, checking a mini-website name and deleting the company logo. Each
 * method builds a new data-layer object, clears the field in finally and maps exceptions to 0,
 * false or an empty DataSet. Methods that report extra values take ref parameters, reset them to
 * empty first and forward them as out arguments.
 */
using System;
using System.Data;
using B2BDataLayer.Classes;
using B2BPropLayer.Classes;

namespace B2BBizLayer.Classes
{
    public class BLAdminCompany
    {
        /// <summary>
        /// Null except while a method runs.
        /// </summary>
        DLAdminCompany dlAdminCompany = null;
        public BLAdminCompany() { }

        #region Public Methods

        public DataSet GetBusinessTypes()
        {
            try
            {
                dlAdminCompany = new DLAdminCompany();
                return dlAdminCompany.GetBusinessTypes();
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlAdminCompany = null;
            }
        }

        public int CompanyDetailSaveChanges(PLAdminCompany plAdminCompany, ref string randomId)
        {
            // Cleared before the call so the caller never keeps an old value; because the variable
            // is forwarded as out, it holds the data layer's value on success and stays empty if
            // the call throws before assigning it.
            randomId = string.Empty;
            try
            {
                dlAdminCompany = new DLAdminCompany();
                return dlAdminCompany.CompanyDetailSaveChanges(plAdminCompany, out randomId);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dlAdminCompany = null;
            }
        }

        public DataSet GetCompanyProfileDetail(int user_Id)
        {
            try
            {
                dlAdminCompany = new DLAdminCompany();
                // Looks up by the user id; failure gives a DataSet with no tables.
                return dlAdminCompany.GetCompanyProfileDetail(user_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlAdminCompany = null;
            }
        }

        /// <summary>
        /// Returns false both when the data layer answers false and when it throws.
        /// </summary>
        public Boolean ValidateMiniWebSiteName(string minwebsitename, int user_Id)
        {
            try
            {
                dlAdminCompany = new DLAdminCompany();
                return dlAdminCompany.ValidateMiniWebSiteName(minwebsitename, user_Id);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                dlAdminCompany = null;
            }
        }

        public int DeleteCompanyLogo(int user_Id, ref string randomId, ref string CompanyLogo)
        {
            // Both outputs are cleared first; on success the data layer fills them through out,
            // and on a 0 return from the catch they stay empty unless written before the throw.
            randomId = string.Empty;
            CompanyLogo = string.Empty;
            try
            {
                dlAdminCompany = new DLAdminCompany();
                return dlAdminCompany.DeleteCompanyLogo(user_Id, out randomId, out CompanyLogo);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dlAdminCompany = null;
            }
        }
        #endregion
    }
}
