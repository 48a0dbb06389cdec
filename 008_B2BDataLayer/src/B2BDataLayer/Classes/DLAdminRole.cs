/*
 * Inserts, updates, deletes and reads admin roles through the CheckWork_ManageRoles stored
 * procedure, choosing the branch with an @ActionName value such as INSERT_ROLE or SELECT_ROLES.
 * One IDBManager, created from the BetaV01ConnectionString entry, is shared by all methods. Each
 * method opens it, runs one command and disposes it in finally. Writes return the ExecuteNonQuery
 * count and reads return a DataSet, with 0 or an empty DataSet returned when an exception occurs.
 */
using System;
using System.Configuration;
using System.Data;
using DBMaster;
using B2BDataLayer.Interfaces;
using B2BPropLayer.Classes;

namespace B2BDataLayer.Classes
{
    public class DLAdminRole : IDLAdminRole
    {
        #region Variables
        IDBManager dbManager = null;
        #endregion

        #region Constructors
        public DLAdminRole()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["BetaV01ConnectionString"].ConnectionString.ToString();
        }
        #endregion

        #region DLRole Members

        public int InsertRole(PLAdminRole role)
        {
            try
            {
                dbManager.Open();
                // Four slots: insert sends no @Role_Id, so any id the role object carries is not
                // passed here.
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "INSERT_ROLE");
                dbManager.AddParameters(1, "@RoleName", role.RoleName);
                dbManager.AddParameters(2, "@TypeName", role.TypeName);
                dbManager.AddParameters(3, "@Description", role.Description);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageRoles");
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

        public int UpdateRole(PLAdminRole role)
        {
            try
            {
                dbManager.Open();
                // Same fields as InsertRole, plus @Role_Id in slot 4, which identifies the role to
                // the UPDATE_ROLE branch.
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@ActionName", "UPDATE_ROLE");
                dbManager.AddParameters(1, "@RoleName", role.RoleName);
                dbManager.AddParameters(2, "@TypeName", role.TypeName);
                dbManager.AddParameters(3, "@Description", role.Description);
                dbManager.AddParameters(4, "@Role_Id", role.Role_Id);
                // A result of 0 can mean either that no role matched or that an exception was
                // caught.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageRoles");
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

        public int DeleteRole(int Role_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "DELETE_ROLE");
                dbManager.AddParameters(1, "@Role_Id", Role_Id);
                // Only the role id is sent; the count of affected rows comes back, or 0 on
                // failure.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageRoles");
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

        /// <summary>
        /// This overload reads one role by id under SELECT_ROLE; the parameterless overload below
        /// reads all roles.
        /// </summary>
        public DataSet SelectRole(int Role_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "SELECT_ROLE");
                dbManager.AddParameters(1, "@Role_Id", Role_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageRoles");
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

        public DataSet SelectRole()
        {
            try
            {
                dbManager.Open();
                // Only the action is sent, so the SELECT_ROLES branch runs with no filter.
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@ActionName", "SELECT_ROLES");
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageRoles");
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
        #endregion
    }
}
