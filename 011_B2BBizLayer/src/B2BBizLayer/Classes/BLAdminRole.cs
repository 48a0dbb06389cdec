using System;
using B2BDataLayer.Classes;
using B2BPropLayer.Classes;
using System.Data;

namespace B2BBizLayer.Classes
{
    /// <summary>
    /// Admin role operations over DLAdminRole. Each call builds its own data layer object and
    /// clears the field in finally, so no instance outlives a call, whether it returns or throws.
    /// </summary>
    public class BLAdminRole
    {
        //Declaration of Data Layer
        private DLAdminRole dladminRole = null;
        public BLAdminRole() { }

        /// <summary>
        /// This Method is used to insert role 
        /// </summary>
        /// <param name="role">Role Details</param>
        /// <returns>int</returns>
        public int InsertRole(PLAdminRole role)
        {
            try
            {
                dladminRole = new DLAdminRole();
                return dladminRole.InsertRole(role);
            }
            catch (Exception exp)
            {
                // A failed insert returns 0, the same value as an insert that affected no rows.
                return 0;
            }
            finally
            {
                // The finally block runs after the return value is computed, so clearing the field
                // does not change the result.
                dladminRole = null;
            }
        }


        /// <summary>
        /// This Method is used to update role 
        /// </summary>
        /// <param name="role">Role Details</param>
        /// <returns>int</returns>
        public int UpdateRole(PLAdminRole role)
        {
            try
            {
                dladminRole = new DLAdminRole();
                return dladminRole.UpdateRole(role);
            }
            catch (Exception exp)
            {
                // An update that fails and one that matches no row both return 0.
                return 0;
            }
            finally
            {
                dladminRole = null;
            }
        }

        /// <summary>
        /// This Method is used to delete role 
        /// </summary>
        /// <param name="User_Id">User_Id</param>
        /// <returns>int</returns>
        public int DeleteRole(int User_Id)
        {
            try
            {
                dladminRole = new DLAdminRole();
                return dladminRole.DeleteRole(User_Id);
            }
            catch (Exception exp)
            {
                return 0;
            }
            finally
            {
                dladminRole = null;
            }
        }

        /// <summary>
        /// This Method is used to Select Admin role by id
        /// </summary>
        /// <param name="User_Id">User id</param>
        /// <returns>DataSet</returns>
        public DataSet SelectRole( int User_Id)
        {
            try
            {
                dladminRole = new DLAdminRole();
                return dladminRole.SelectRole(User_Id);
            }
            catch (Exception exp)
            {
                // Failure gives a DataSet with no tables, so read Tables[0] only when Tables.Count
                // is above zero.
                return new DataSet();
            }
            finally
            {
                dladminRole = null;
            }
        }

        /// <summary>
        /// This Method is used to Select Admin role
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet SelectRole()
        {
            try
            {
                dladminRole = new DLAdminRole();
                return dladminRole.SelectRole();
            }
            catch (Exception exp)
            {
                return new DataSet();
            }
            finally
            {
                dladminRole = null;
            }
        }


    }
}
