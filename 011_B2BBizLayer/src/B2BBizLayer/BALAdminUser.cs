using System;
using B2BDataLayer;
using B2BPropLayer;
using System.Data;

namespace B2BBizLayer
{
    /// <summary>
    /// Passes admin account calls to DALAdminUser and turns any exception into an empty DataSet or
    /// 0, so failures never reach the caller.
    /// </summary>
    public class BALAdminUser
    {
        private DALAdminUser daladminuser = null;
        public BALAdminUser()
        {
        }
        /// <summary>
        /// To Fetch Admin Users
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet FetchAdminUsers(int recId)
        {
            try
            {
                // A new data layer object is made per call and stays in the field until the next
                // call replaces it.
                daladminuser = new DALAdminUser();
                return daladminuser.FetchAdminUsers(recId);
            }
            catch
            {
                // On failure the DataSet has no tables, so check Tables.Count before reading
                // Tables[0].
                return new DataSet();
            }
        }

        /// <summary>
        /// To Save user details
        /// </summary>
        /// <param name="adminUser">Details of the User as AdminUser</param>
        /// <returns>Number of rows effected</returns>
        public int SaveUser(AdminUser adminUser)
        {
            try
            {
                daladminuser = new DALAdminUser();
                return daladminuser.SaveUser(adminUser);
            }
            catch (Exception exp)
            {
                // Zero is returned both on failure and when no row was affected.
                return 0;
            }
            finally
            {

            }
        }

        /// <summary>
        /// To verify member by EncryptedMail
        /// </summary>
        /// <param name="EncryptedMail">Encrypted Mail sent to the member</param>
        /// <returns>DataSet with the <code>User_Id</code></returns>
        public DataSet MemberVerification(string EncryptedMail)
        {
            try
            {
                daladminuser = new DALAdminUser();
                return daladminuser.MemberVerification(EncryptedMail);
            }
            catch
            {
                return new DataSet();
            }
        }

        public DataSet CheckLoginExists(AdminUser adminUser)
        {
            try
            {
                daladminuser = new DALAdminUser();
                return daladminuser.CheckLoginExists(adminUser);
            }
            catch (Exception exp)
            {
                return new DataSet();
            }
            finally
            {

            }
        }
    }
}
