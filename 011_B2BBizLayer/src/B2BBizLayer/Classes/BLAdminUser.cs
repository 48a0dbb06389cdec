/*
 * Handles admin user accounts through DLAdminUser: insert, update, delete, single and paged
 * selection, admin login, role lookup and photo deletion. Each method creates a new data-layer
 * object, clears it in finally and maps exceptions to 0 or an empty DataSet. Extra outputs travel
 * through ref parameters that are reset first and then forwarded as out arguments.
 */
using System;
using System.Data;
using B2BDataLayer.Classes;
using B2BPropLayer.Classes;
namespace B2BBizLayer.Classes
{
    public class BLAdminUser
    {
        /// <summary>
        /// Null outside a method call.
        /// </summary>
        DLAdminUser dladminUser = null;
        public BLAdminUser()
        { }

        /// <summary>
        /// userId is reset to 0, then receives the data layer's out value; it stays 0 when the
        /// insert throws before assigning it.
        /// </summary>
        public int InsertUser(PLAdminUser member, ref int userId)
        {
            userId = 0;
            try
            {
                dladminUser = new DLAdminUser();
                return dladminUser.InsertUser(member, out userId);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminUser = null;
            }
        }

        /// <summary>
        /// randomId starts empty and is filled by the data layer on success.
        /// </summary>
        public int UpdateUser(PLAdminUser member, ref string randomId)
        {
            randomId = string.Empty;
            try
            {
                dladminUser = new DLAdminUser();
                return dladminUser.UpdateUser(member, out randomId);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminUser = null;
            }
        }

        /// <summary>
        /// Deletes by user id; 0 on any exception.
        /// </summary>
        public int DeleteUser(int User_Id)
        {
            try
            {
                dladminUser = new DLAdminUser();
                return dladminUser.DeleteUser(User_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminUser = null;
            }
        }        

        /// <summary>
        /// Selects one user by id; failure yields a DataSet with no tables.
        /// </summary>
        public DataSet SelectUser(int User_Id)
        {
            try
            {
                dladminUser = new DLAdminUser();
                return dladminUser.SelectUser(User_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminUser = null;
            }
        }

        /// <summary>
        /// Paged listing; rowCount follows the same reset-then-out rule as userId.
        /// </summary>
        public DataSet SelectUser(int pageIndex, int pageSize, ref int rowCount)
        {
            rowCount = 0;
            try
            {
                dladminUser = new DLAdminUser();
                return dladminUser.SelectUser(pageIndex, pageSize, out rowCount);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminUser = null;
            }
        }

        /// <summary>
        /// Receives the password already hashed and forwards it unchanged with the user name and
        /// email; an exception yields a DataSet with no tables.
        /// </summary>
        public DataSet AdminLogin(string username, string emailId, string hashedPassword)
        {
            try
            {
                dladminUser = new DLAdminUser();
                return dladminUser.AdminLogin(username, emailId, hashedPassword);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminUser = null;
            }
        }

        /// <summary>
        /// Role list with the usual empty-DataSet fallback.
        /// </summary>
        public DataSet GetRoles()
        {
            try
            {
                dladminUser = new DLAdminUser();
                return dladminUser.GetRoles();
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminUser = null;
            }
        }

        /// <summary>
        /// Both outputs are cleared before the call and filled through out by the data layer; on
        /// failure they stay empty unless written before the throw.
        /// </summary>
        public int DeleteMyPhoto(int user_Id, ref string randomId, ref string primaryPhoto)
        {
            randomId = string.Empty;
            primaryPhoto = string.Empty;
            try
            {
                dladminUser = new DLAdminUser();
                return dladminUser.DeleteMyPhoto(user_Id, out randomId, out primaryPhoto);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminUser = null;
            }
        }
    }
}
