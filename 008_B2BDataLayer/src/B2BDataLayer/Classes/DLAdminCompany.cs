/*
 * Reads and writes company profile data through one stored procedure, CheckWork_ManageCompanies,
 * where the @ActionName parameter picks the operation it runs. Every method follows the same
 * sequence on the shared dbManager field: open it, size the parameter list with CreateParameters,
 * fill each index, execute, read any output parameters, then Dispose in a finally block. Output
 * values reach callers through out arguments, which are read only after the procedure returns. Any
 * exception is caught and becomes a neutral result: an empty DataSet, 0 or false. Callers
 * therefore see a failure the same way as an empty or negative answer.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using B2BDataLayer.Interfaces;
using B2BPropLayer.Classes;
using DBMaster;

namespace B2BDataLayer.Classes
{
    public class DLAdminCompany : IDLAdminCompany
    {
        /// <summary>
        /// One manager per instance, created in the constructor and used by every method; each call
        /// opens it at the start and disposes it in its finally block, whether the call succeeds or
        /// fails.
        /// </summary>
        IDBManager dbManager = null;
        public DLAdminCompany()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            // ConfigurationManager returns null for a missing connection string entry, so without
            // that entry the constructor throws a NullReferenceException; no method's catch can
            // absorb it.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["BetaV01ConnectionString"].ConnectionString.ToString();
        }


        #region IDLCompany Members
        // This method is used to get Business Types
        public DataSet GetBusinessTypes()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                // The action name is the only parameter, so the list is sized to 1; the count
                // passed to CreateParameters must equal the number of indexes filled.
                dbManager.AddParameters(0, "@ActionName", "GetBusinessTypes");
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageCompanies");
            }
            catch (Exception ex)
            {
                // The exception is discarded, and the DataSet returned has no tables, so a caller
                // that reads Tables[0] must check the table count first.
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to Save Changes of Company Profile Detail
        public int CompanyDetailSaveChanges(PLAdminCompany plAdminCompany, out string randomId)
        {
            // Set before the try because an out argument must be assigned on every path, including
            // the catch that returns 0.
            randomId = string.Empty;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(9);
                dbManager.AddParameters(0, "@ActionName", "CompanyDetailSaveChanges");
                dbManager.AddParameters(1, "@CompanyName", plAdminCompany.CompanyName);
                dbManager.AddParameters(2, "@CompanyIntroduction", plAdminCompany.CompanyIntroduction);
                dbManager.AddParameters(3, "@CompanyLogo", plAdminCompany.CompanyLogo);
                dbManager.AddParameters(4, "@BusinessType_Id", plAdminCompany.BusinessTypeId);
                dbManager.AddParameters(5, "@Companyminiwebname", plAdminCompany.Companyminiwebname);
                dbManager.AddParameters(6, "@Company_Id", plAdminCompany.CompanyId);
                dbManager.AddParameters(7, "@User_Id", plAdminCompany.UserId);
                // The empty string only holds the slot; once Direction is Output the value is not
                // sent, and Size 50 caps the characters the procedure can write back.
                dbManager.AddParameters(8, "@RandomId", "");
                dbManager.Parameters[8].Size = 50;
                dbManager.Parameters[8].Direction = ParameterDirection.Output;
                int result = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageCompanies");
                // Read only after ExecuteNonQuery returns, because the call is what fills the
                // output; if anything throws before this, randomId stays empty and the method
                // returns 0.
                randomId = dbManager.Parameters[8].Value.ToString();
                return result;
            }
            catch (Exception ex)
            {
                // A caller gets 0 both for an exception and for whatever 0 the procedure itself
                // reports, and cannot tell the two apart.
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to get Company Profile Detail
        public DataSet GetCompanyProfileDetail(int user_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetCompanyProfileDetail");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageCompanies");
            }
            catch (Exception ex)
            {
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to validate MiniWebSite Name.
        public bool ValidateMiniWebSiteName(string minwebsitename, int user_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "ValidateMiniWebSiteName");
                dbManager.AddParameters(1, "@CompanyMiniWebName", minwebsitename);
                // false is only a placeholder for the output bit at index 2, which the procedure
                // writes its answer into.
                dbManager.AddParameters(2, "@ReturnBit", false);
                dbManager.AddParameters(3, "@User_Id", user_Id);
                dbManager.Parameters[2].Direction = ParameterDirection.Output;
                dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageCompanies");
                // The output goes through its string form: "True" or "False" parse, any other text
                // makes Convert.ToBoolean throw, and the catch then returns false, the same as a
                // false answer.
                return Convert.ToBoolean(dbManager.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                return (false);
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to delete Company Logo
        public int DeleteCompanyLogo(int user_Id, out string randomId, out string CompanyLogo)
        {
            randomId = string.Empty;
            CompanyLogo = string.Empty;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "DeleteCompanyLogo");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                // randomId and CompanyLogo are still empty here and only hold the slots for two
                // outputs, sized below to 50 and 100 characters.
                dbManager.AddParameters(2, "@RandomId", randomId);
                dbManager.AddParameters(3, "@CompanyLogo", CompanyLogo);
                dbManager.Parameters[2].Direction = ParameterDirection.Output;
                dbManager.Parameters[2].Size = 50;
                dbManager.Parameters[3].Direction = ParameterDirection.Output;
                dbManager.Parameters[3].Size = 100;
                int result = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageCompanies");
                // Both outs are copied only after the call succeeds; a caller that gets 0 from the
                // catch sees both still empty.
                randomId = dbManager.Parameters[2].Value.ToString();
                CompanyLogo = dbManager.Parameters[3].Value.ToString();
                return result;
            }
            catch (Exception ex)
            {
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }
        #endregion
    }
}
