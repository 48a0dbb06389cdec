/*
 * Routes front-end member actions to DLFEUser: email availability checks, registration, login,
 * email verification and its resend, roles, and saving personal and company profiles. Each method
 * creates a new data-layer object in the shared field, returns its result and nulls the field in
 * finally. Exceptions are caught and mapped to 0 for integer results and to an empty DataSet or
 * DataTable otherwise. A caller reading 0 cannot tell a failure from a data-layer result of 0.
 */
using B2BDLFE.Classes;
using B2BPLFE.Classes;
using System;
using System.Data;
using System.Data.SqlClient;

namespace B2BBLFE.Classes
{
    public class BLFEUser
    {
        /// <summary>
        /// Set only while a method runs; null before and after every call.
        /// </summary>
        DLFEUser _userDLObj = null;

        public BLFEUser()
        { }

        /// <summary>
        /// Passes the whole PLFEUser through, so which of its fields are read is decided in the
        /// data layer; any exception gives 0.
        /// </summary>
        public int CheckEmailAvailability(PLFEUser PLFEUser)
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.CheckEmailAvailability(PLFEUser);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                _userDLObj = null;
            }
        }

        /// <summary>
        /// Returns the data layer's integer result for the registration, or 0 if it throws.
        /// </summary>
        public int RegisterAccount(PLFEUser PLFEUser)
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.RegisterAccount(PLFEUser);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                _userDLObj = null;
            }
        }

        /// <summary>
        /// The login result comes back as a DataSet; a thrown error yields one with no tables, so
        /// Tables.Count must be checked before reading rows.
        /// </summary>
        public DataSet VerifyLogin(PLFEUser PLFEUser)
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.VerifyLogin(PLFEUser);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                _userDLObj = null;
            }
        }

        /// <summary>
        /// Takes the email and the new verification code as plain strings rather than a PLFEUser; 0
        /// on failure.
        /// </summary>
        public int UpdateResendMailVerification(string _Email, string _EmailVerificationCode)
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.UpdateResendMailVerification(_Email, _EmailVerificationCode);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                _userDLObj = null;
            }
        }

        /// <summary>
        /// Only the verification code string is passed; failure gives a DataSet with no tables.
        /// </summary>
        public DataSet UpdateMailVerification(string _EmailVerificationCode)
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.UpdateMailVerification(_EmailVerificationCode);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                _userDLObj = null;
            }
        }

        /// <summary>
        /// Returns an int from the data layer, forced to 0 on any exception.
        /// </summary>
        public int MemberCheckLogin(PLFEUser PLFEUser)
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.MemberCheckLogin(PLFEUser);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                _userDLObj = null;
            }
        }

        /// <summary>
        /// Saves from the PLFEUser object; the integer result becomes 0 when the call throws.
        /// </summary>
        public int SavePersonalDetail(PLFEUser PLFEUser)
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.SavePersonalDetail(PLFEUser);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                _userDLObj = null;
            }
        }

        /// <summary>
        /// Takes no arguments; a failure yields an empty DataTable with no columns.
        /// </summary>
        public DataTable UserRoles()
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.UserRoles();
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                _userDLObj = null;
            }
        }

        /// <summary>
        /// Keyed by the email id string; an exception gives a table-less DataSet.
        /// </summary>
        public DataSet GetPersonalProfile(string emailid)
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.GetPersonalProfile(emailid);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                _userDLObj = null;
            }
        }

        /// <summary>
        /// Same shape as SavePersonalDetail, with 0 on failure.
        /// </summary>
        public int SaveCompanyProfile(PLFEUser PLFEUser)
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.SaveCompanyProfile(PLFEUser);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                _userDLObj = null;
            }
        }

        /// <summary>
        /// Keyed by the email id string; returns an empty DataTable on failure.
        /// </summary>
        public DataTable GetMemberVerificationCode(string emailid)
        {
            try
            {
                _userDLObj = new DLFEUser();
                return _userDLObj.GetMemberVerificationCode(emailid);
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                _userDLObj = null;
            }
        }
    }
}
