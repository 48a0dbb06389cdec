/*
 * Reads and writes front-end user account data through two stored procedures, FE_ManageMyAccounts
 * and sp_members, each call choosing its operation by a selector parameter (@ActionName or
 * @callmethod). The constructor builds one SQL Server DBManager from the configured connection
 * string, and every method shares that instance: it opens it, sizes and fills the parameter slots,
 * executes, and disposes it in finally. Input comes from a PLFEUser object or plain strings, and
 * VerifyLogin also writes output parameters back into the PLFEUser it receives. Every method
 * catches any exception and returns an empty DataTable or DataSet, or 0, so a failure reads the
 * same as an empty result.
 */
using System;
using B2BDLFE.Interfaces;
using System.Data;
using DBMaster;
using System.Configuration;
using B2BPLFE.Classes;

namespace B2BDLFE.Classes
{
    public class DLFEUser : IDLFEUser
    {
        /// <summary>
        /// Created once in the constructor and reused by every method; each method opens it at the
        /// start and disposes it in its finally block.
        /// </summary>
        IDBManager dbManager = null;

        public DLFEUser()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            // If the named connection string is missing from configuration, the indexer yields
            // null and reading ConnectionString on it throws from the constructor.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["BetaV01ConnectionString"].ConnectionString.ToString();
        }
        /// <summary>
        /// Returns the first result table of the GET_ROLES action; a result with no tables, or any
        /// exception, gives an empty DataTable with no columns.
        /// </summary>
        public DataTable UserRoles()
        {
            try
            {
                dbManager.Open();
                // The slot count given to CreateParameters equals the number of AddParameters
                // calls that follow, at indexes 0 to count-1, so adding a parameter means raising
                // both.
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@ActionName", "GET_ROLES");
                DataSet _dsRoles = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "FE_ManageMyAccounts");
                if (_dsRoles.Tables.Count > 0)
                {
                    return _dsRoles.Tables[0];
                }
                else
                {
                    return new DataTable();
                }
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// A null scalar converts to 0, while a DBNull scalar throws and is caught, also giving 0;
        /// so 0 stands both for no matching account and for a failed call.
        /// </summary>
        public int CheckEmailAvailability(PLFEUser _userPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "CHECK_EMAIL_AVAILABILITY");
                dbManager.AddParameters(1, "@Email", _userPLObj.Email);
                // the procedure selects the number of accounts that hold the email
                return Convert.ToInt32(dbManager.ExecuteScalar(CommandType.StoredProcedure, "sp_members"));
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }
        /// <summary>
        /// Inserts the account via REGISTER_ACCOUNT and returns the count reported by
        /// ExecuteNonQuery; 0 covers both a failed call and a procedure that reports no affected
        /// rows.
        /// </summary>
        public int RegisterAccount(PLFEUser _userPLObj)
        {
            try
            {
                dbManager.Open();
                // Eleven slots for indexes 0 to 10 below.
                dbManager.CreateParameters(11);
                dbManager.AddParameters(0, "@ActionName", "REGISTER_ACCOUNT");
                dbManager.AddParameters(1, "@RandomId", _userPLObj.RandomId);
                dbManager.AddParameters(2, "@Email", _userPLObj.Email);
                dbManager.AddParameters(3, "@hashedPassword", _userPLObj.hashedPassword);
                dbManager.AddParameters(4, "@FirstName", _userPLObj.FirstName);
                dbManager.AddParameters(5, "@LastName", _userPLObj.LastName);
                dbManager.AddParameters(6, "@MyPhoto", _userPLObj.MyPhoto);
                dbManager.AddParameters(7, "@IsActive", _userPLObj.IsActive);
                dbManager.AddParameters(8, "@IsAnonymous", _userPLObj.IsAnonymous);
                dbManager.AddParameters(9, "@Role_Id", _userPLObj.RoleId);
                dbManager.AddParameters(10, "@Email_VerificationCode", _userPLObj.Email_VerificationCode);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "FE_ManageMyAccounts");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Returns the result sets of VERIFY_LOGIN and copies the procedure's two output values
        /// back into the same PLFEUser, so callers read HasEmailVerified and OUTPUT_MSG from that
        /// object after the call. On an exception an empty DataSet is returned and those two fields
        /// may keep their earlier values.
        /// </summary>
        public DataSet VerifyLogin(PLFEUser _userPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@ActionName", "VERIFY_LOGIN");
                dbManager.AddParameters(1, "@Email", _userPLObj.Email);
                dbManager.AddParameters(2, "@hashedPassword", _userPLObj.hashedPassword);
                // Slots 3 and 4 carry the object's current values but are switched to output just
                // below, so what the procedure returns replaces them.
                dbManager.AddParameters(3, "@HasEmailVerified", _userPLObj.HasEmailVerified);
                dbManager.AddParameters(4, "@OUTPUT_MSG", _userPLObj.OUTPUT_MSG);
                dbManager.Parameters[3].Direction = ParameterDirection.Output;
                dbManager.Parameters[4].Direction = ParameterDirection.Output;
                // An output string parameter needs a Size to receive its value; the message read
                // back is limited to 100 characters.
                dbManager.Parameters[4].Size = 100;
                DataSet _returnDs = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "FE_ManageMyAccounts");
                // Parses the flag through its text: "True" or "false" parse, while text such as
                // "1", or the empty text of DBNull, leaves _hasEmailVerified false.
                bool _hasEmailVerified; bool.TryParse(dbManager.Parameters[3].Value.ToString(), out _hasEmailVerified);
                _userPLObj.HasEmailVerified = _hasEmailVerified;
                _userPLObj.OUTPUT_MSG = dbManager.Parameters[4].Value.ToString();
                return _returnDs;
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Stores a new verification code for the given email; returns the ExecuteNonQuery count,
        /// or 0 on any exception.
        /// </summary>
        public int UpdateResendMailVerification(string _Email, string _EmailVerificationCode)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "UPDATE_RESEND_MAIL_VERIFICATION");
                dbManager.AddParameters(1, "@Email", _Email);
                dbManager.AddParameters(2, "@Email_VerificationCode", _EmailVerificationCode);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "FE_ManageMyAccounts");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Matches on the verification code alone and returns the procedure's result sets
        /// unchanged, so the DataSet may hold no tables; an exception yields an empty DataSet.
        /// </summary>
        public DataSet UpdateMailVerification(string _EmailVerificationCode)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "UPDATE_MAIL_VERIFICATION");
                dbManager.AddParameters(1, "@Email_VerificationCode", _EmailVerificationCode);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "FE_ManageMyAccounts");
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Returns the value reported by ExecuteNonQuery on sp_members, or 0 when any step throws.
        /// </summary>
        public int MemberCheckLogin(PLFEUser member)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.Parameters[2].Direction = ParameterDirection.Output;
                dbManager.Parameters[3].Direction = ParameterDirection.Output;
                int returnValue = dbManager.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "sp_members");
                bool isUnApproved; bool.TryParse(dbManager.Parameters[2].Value.ToString(), out isUnApproved);
                bool isVerificationNeeded; bool.TryParse(dbManager.Parameters[3].Value.ToString(), out isVerificationNeeded);
                return returnValue;
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataTable MemberRoles()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@callmethod", "memberroles");
                DataSet _dsRoles = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_members");
                if (_dsRoles.Tables.Count > 0)
                {
                    return _dsRoles.Tables[0];
                }
                else
                {
                    return new DataTable();
                }
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public int SavePersonalDetail(B2BPLFE.Classes.PLFEUser _userPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(7);
                dbManager.AddParameters(0, "@ActionName", "SavePersonalDetail");
                dbManager.AddParameters(1, "@User_Id", _userPLObj.User_Id);
                dbManager.AddParameters(2, "@FirstName", _userPLObj.FirstName);
                dbManager.AddParameters(3, "@LastName", _userPLObj.LastName);
                dbManager.AddParameters(4, "@Gender", _userPLObj.Gender);
                dbManager.AddParameters(5, "@DOB", _userPLObj.DateOfBirth);
                dbManager.AddParameters(6, "@MyPhoto", _userPLObj.MyPhoto);
                
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "FE_ManageMyAccounts");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public int SaveCompanyProfile(PLFEUser PLFEUser)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(17);
                dbManager.AddParameters(0, "@callmethod", "savecompanyprofile");
                dbManager.AddParameters(1, "@memberemail", PLFEUser.Email);
                dbManager.AddParameters(2, "@CompanyName", PLFEUser.CompanyName);
                dbManager.AddParameters(3, "@CompanyIntroduction", PLFEUser.CompanyIntroduction);
                dbManager.AddParameters(4, "@BusinessTypeId", PLFEUser.BusinessTypeId);
                dbManager.AddParameters(5, "@CompanyLogo", PLFEUser.CompanyLogo);
                dbManager.AddParameters(6, "@ContactTypeId", PLFEUser.ContactTypeId);
                dbManager.AddParameters(7, "@Address1", PLFEUser.Address1);
                dbManager.AddParameters(8, "@Address2", PLFEUser.Address2);
                dbManager.AddParameters(9, "@TelephoneNo", PLFEUser.TelephoneNo);
                dbManager.AddParameters(10, "@MobileNo", PLFEUser.MobileNo);
                dbManager.AddParameters(11, "@FaxNo", PLFEUser.FaxNo);
                dbManager.AddParameters(12, "@Website", PLFEUser.Website);
                dbManager.AddParameters(13, "@ZipCode", PLFEUser.ZipCode);
                dbManager.AddParameters(14, "@CityId", PLFEUser.CityId);
                dbManager.AddParameters(15, "@StateId", PLFEUser.StateId);
                dbManager.AddParameters(16, "@CountryId", PLFEUser.CountryId);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_members");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }
        /// <summary>
        /// Returns the whole DataSet for the email without checking its table count, so callers
        /// must check Tables.Count themselves; an exception gives an empty DataSet.
        /// </summary>
        public DataSet GetPersonalProfile(string emailid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@callmethod", "getpersonalprofile");
                dbManager.AddParameters(1, "@memberemail", emailid);
                DataSet _dsMemberInfo = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_members");
                return _dsMemberInfo;
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }
        /// <summary>
        /// Returns the first table that ResendMemberVerificationLink yields for the email, or an
        /// empty DataTable when there are no tables or the call fails.
        /// </summary>
        public DataTable GetMemberVerificationCode(string emailid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@callmethod", "ResendMemberVerificationLink");
                dbManager.AddParameters(1, "@memberemail", emailid);
                DataSet _dsMember = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_members");
                if (_dsMember.Tables.Count > 0)
                {
                    return _dsMember.Tables[0];
                }
                else
                {
                    return new DataTable();
                }
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dbManager.Dispose();
            }
        }
    }
}
