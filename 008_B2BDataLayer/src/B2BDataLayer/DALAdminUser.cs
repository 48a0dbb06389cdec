/*
 * Handles admin user sign-in, registration and email verification against the sp_adminusers stored
 * procedure, plus two category-content reads from sp_categoriescontents. Passwords and emails go
 * through StringManipulation.Encrypt with hashing on before they reach the database, so lookups
 * compare encrypted values rather than plain text. Every method opens the shared IDBManager, sets
 * @CallMethod and its parameters, executes, and disposes the manager in finally. Exceptions become
 * an empty DataSet or 0.
 */
using System;
using System.Configuration;
using System.Data;
using DBMaster;
using B2BPropLayer;
using Utilities;

namespace B2BDataLayer
{
    public class DALAdminUser
    {
        #region Variables
        IDBManager dbManager = null;
        #endregion

        #region Constructors
        public DALAdminUser()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["BetaV01ConnectionString"].ConnectionString.ToString();
        }
        #endregion
        public DataSet FetchAdminUsers(int recId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                // Runs the categorycontent branch of sp_categoriescontents for recId, without
                // paging values.
                dbManager.AddParameters(0, "@CallMethod", "categorycontent");
                dbManager.AddParameters(1, "@recId", recId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_categoriescontents");
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet FetchAdminUsers(int recId, int pageindex, int pagesize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@CallMethod", "categorycontent");
                dbManager.AddParameters(1, "@recId", recId);
                // Adds paging to the same branch, with the page index and page size in slots 2 and
                // 3.
                dbManager.AddParameters(2, "@pageindex", pageindex);
                dbManager.AddParameters(3, "@pagesize", pagesize);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_categoriescontents");
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet CheckLoginExists(AdminUser adminUser)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@CallMethod", "CheckLogin");
                dbManager.AddParameters(1, "@EmailID", adminUser.EmailID);
                // Encrypt uses a fixed key and ECB mode, so the same password always gives the
                // same text. This is what lets the submitted value be compared with the one
                // SaveUser stored.
                dbManager.AddParameters(2, "@Password1", StringManipulation.Encrypt(adminUser.Password1, true));
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_adminusers");
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public int SaveUser(AdminUser adminUser)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@CallMethod", "SaveUser");
                dbManager.AddParameters(1, "@EmailID", adminUser.EmailID);
                // Both the plain email and its encrypted form are stored; the encrypted form is
                // what MemberVerification later looks up.
                dbManager.AddParameters(2, "@EncryptedEmail", StringManipulation.Encrypt(adminUser.EmailID, true));
                dbManager.AddParameters(3, "@Password1", StringManipulation.Encrypt(adminUser.Password1, true));
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_adminusers");
            }
            catch (Exception ex)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet MemberVerification(string EncryptedMail)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@CallMethod", "EmailVerification");
                // EncryptedMail is sent as given, not encrypted again, so callers must pass the
                // exact string that Encrypt(email, true) produced at save time.
                dbManager.AddParameters(1, "@EncryptedEmail", EncryptedMail);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_adminusers");
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }
    }
}
