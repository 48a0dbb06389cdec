/*
 * Stores and reads user accounts, checks admin logins and lists roles, using three stored
 * procedures: CheckWork_ManageUsers for user records, CheckWork_AdminLogin for login and
 * CheckWork_ManageRoles for roles. Each method opens the shared dbManager and fills a parameter
 * list whose first entry is @ActionName. It then executes, copies any outputs to out arguments and
 * disposes the manager in a finally block. Exceptions are caught and become 0 or an empty DataSet,
 * and out arguments keep the defaults set before the try.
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
    public class DLAdminUser : IDLAdminUser
    {
        /// <summary>
        /// One manager per instance, reused by every method; each call opens it first and disposes
        /// it in its finally block.
        /// </summary>
        IDBManager dbManager = null;
        public DLAdminUser()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            // Reads the same connection string entry as the company class; if that entry is
            // missing, ConfigurationManager returns null and the constructor throws before any
            // method can catch it.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["BetaV01ConnectionString"].ConnectionString.ToString();
        }


        #region IDLAdminUser Members
        //This method is used to insert User
        public int InsertUser(PLAdminUser member, out int userId)
        {
            userId = 0;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(11);
                dbManager.AddParameters(0, "@ActionName", "INSERT_USER");
                dbManager.AddParameters(1, "@RandomId", member.RandomId);
                dbManager.AddParameters(2, "@Email_Id", member.Email_Id);
                dbManager.AddParameters(3, "@hashedPassword", member.hashedPassword);
                dbManager.AddParameters(4, "@First_Name", member.First_Name);
                dbManager.AddParameters(5, "@Last_Name", member.Last_Name);
                dbManager.AddParameters(6, "@IsActive", member.IsActive);
                dbManager.AddParameters(7, "@IsAnonymous", member.IsAnonymous);
                dbManager.AddParameters(8, "@Role_Id", member.RoleId);
                // member.User_Id is added, but the Output direction set below means it is not
                // sent; the procedure writes the new user id into index 9.
                dbManager.AddParameters(9, "@User_Id", member.User_Id);
                dbManager.AddParameters(10, "@MyPhoto", member.MyPhoto);
                dbManager.Parameters[9].Direction = ParameterDirection.Output;
                int result = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageUsers");
                // TryParse leaves userId at 0 when the output is not a whole number, so userId 0
                // stands both for a failure and for an id that could not be read.
                int.TryParse(dbManager.Parameters[9].Value.ToString(), out userId);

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

        //This method is used to update User
        public int UpdateUser(PLAdminUser member, out string randomId)
        {
            randomId = string.Empty;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(11);
                dbManager.AddParameters(0, "@ActionName", "UPDATE_USER");
                dbManager.AddParameters(1, "@User_Id", member.User_Id);
                // Index 2 is made an output below, so member.RandomId is not sent; the value the
                // procedure writes back, up to 50 characters, is returned in randomId.
                dbManager.AddParameters(2, "@RandomId", member.RandomId);
                dbManager.AddParameters(3, "@Email_Id", member.Email_Id);
                dbManager.AddParameters(4, "@hashedPassword", member.hashedPassword);
                dbManager.AddParameters(5, "@First_Name", member.First_Name);
                dbManager.AddParameters(6, "@Last_Name", member.Last_Name);
                dbManager.AddParameters(7, "@IsActive", member.IsActive);
                dbManager.AddParameters(8, "@IsAnonymous", member.IsAnonymous);
                dbManager.AddParameters(9, "@Role_Id", member.RoleId);
                dbManager.AddParameters(10, "@MyPhoto", member.MyPhoto);
                dbManager.Parameters[2].Direction = ParameterDirection.Output;
                dbManager.Parameters[2].Size = 50;
                int result = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageUsers");
                // Copied only after the call succeeds; on an exception randomId stays empty and
                // the method returns 0.
                randomId = dbManager.Parameters[2].Value.ToString();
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

        //This method is used to delete User
        public int DeleteUser(int User_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "DELETE_USER");
                dbManager.AddParameters(1, "@User_Id", User_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageUsers");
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

        //This method is used to get a specific User
        public DataSet SelectUser(int User_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "SELECT_USER");
                dbManager.AddParameters(1, "@User_Id", User_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageUsers");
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

        //This method is used to get All User
        public DataSet SelectUser(int pageIndex, int pageSize, out int rowCount)
        {
            rowCount = 0;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "SELECT_USERS");
                dbManager.AddParameters(1, "@PageIndex", pageIndex);
                dbManager.AddParameters(2, "@PageSize", pageSize);
                // rowCount, still 0, is only the placeholder for the output count at index 3.
                dbManager.AddParameters(3, "@RecordCount", rowCount);
                dbManager.Parameters[3].Direction = ParameterDirection.Output;
                DataSet memberSet = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageUsers");
                // Read once ExecuteDataSet has returned; a non-numeric value leaves rowCount at 0.
                int.TryParse(dbManager.Parameters[3].Value.ToString(), out rowCount);
                return memberSet;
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

        //This method is used to Admin Login
        public DataSet AdminLogin(string username, string emailId, string hashedPassword)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "Login");
                dbManager.AddParameters(1, "@Email_Id", emailId);
                // The username argument is sent as @RandomId, alongside the email and the
                // password; the password arrives already hashed, and no hashing happens in this
                // method.
                dbManager.AddParameters(2, "@RandomId", username);
                dbManager.AddParameters(3, "@hashedPassword", hashedPassword);
                // On an exception the result has no tables at all, so a caller must check the
                // table count before reading rows.
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_AdminLogin");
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

        // This method is used to Get Roles
        public DataSet GetRoles()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@ActionName", "SELECT_ROLES");
                // Roles come from their own procedure, with only the action sent.
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageRoles");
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

        // This method is used to Delete My Photo
        public int DeleteMyPhoto(int user_Id, out string randomId, out string primaryPhoto)
        {
            randomId = string.Empty;
            primaryPhoto = string.Empty;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "DeleteMyPhoto");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                // Both out arguments are still empty here and only hold the slots for two outputs,
                // sized below to 50 and 100 characters, which the procedure fills.
                dbManager.AddParameters(2, "@RandomId", randomId);
                dbManager.AddParameters(3, "@MyPhoto", primaryPhoto);
                dbManager.Parameters[2].Direction = ParameterDirection.Output;
                dbManager.Parameters[2].Size = 50;
                dbManager.Parameters[3].Direction = ParameterDirection.Output;
                dbManager.Parameters[3].Size = 100;
                int result = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageUsers");
                // Copied only after the call succeeds; on an exception both outs stay empty and 0
                // is returned.
                randomId = dbManager.Parameters[2].Value.ToString();
                primaryPhoto = dbManager.Parameters[3].Value.ToString();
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
