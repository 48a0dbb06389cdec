/*
 * Wraps DLUsers for account work: sign-up and sign-in along two paths (standard and fb), password
 * reset tokens and changes, profile data and pictures, paypal records, feedback, stories and
 * followers. Each method replaces the shared usersDLObj with a new DLUsers, returns the data
 * layer's result as is, and nulls the field in finally. Exceptions never escape: int methods
 * return 0, and DataSet methods return either null or an empty DataSet depending on the method, so
 * the caller's check must match the method used.
 */
using System;
using ZennoRio.classes;
using DLWelbefen.classes;
using System.Data;

namespace BLWelbefen.classes
{
    public class BLUsers
    {
        /// <summary>
        /// The parameters named usersPLObj in the methods below hide this field, so the field is
        /// never what gets passed to the data layer.
        /// </summary>
        PLUsers usersPLObj = new PLUsers();
        /// <summary>
        /// Set to null by the first method that finishes; only the assignment at the top of each
        /// method makes it usable again.
        /// </summary>
        DLUsers usersDLObj = new DLUsers();

        /// <summary>
        /// Inserts a user from the supplied PLUsers; 0 on any exception.
        /// </summary>
        public int InsertNewUser(PLUsers usersPLObj )
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.InsertNewUser(usersPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                // Runs after the return value is fixed, so nulling the field never changes what
                // the caller gets.
                usersDLObj = null;
            }

        }

        /// <summary>
        /// Returns null, not an empty DataSet, when the lookup throws, so sign-in code must
        /// null-check before reading rows.
        /// </summary>
        public DataSet GetSignInDetails(PLUsers usersPLObj)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.GetSignInDetails(usersPLObj);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                usersDLObj = null;
            }
        }

        /// <summary>
        /// Counterpart of InsertNewUser for the fb path, with the same rule of 0 on any exception.
        /// </summary>
        public int InsertfbUser(PLUsers usersPLObj)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.InsertfbUser(usersPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }

        }

        public DataSet GetfbSignInDetails(PLUsers usersPLObj)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.GetfbSignInDetails(usersPLObj);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                usersDLObj = null;
            }
        }

        /// <summary>
        /// Checks a forgot-password email through the data layer; it returns null on failure,
        /// unlike the profile lookups, which return an empty DataSet.
        /// </summary>
        public DataSet GetForgotPassEmailAvailbCheck(string ForgotPassemail)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.GetForgotPassEmailAvailbCheck(ForgotPassemail);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                usersDLObj = null;
            }
        }


        /// <summary>
        /// Forwards to DLUsers.GetProfileDetails, not to a method of the same name; returns an
        /// empty DataSet on failure.
        /// </summary>
        public DataSet getprofileinformation(int UserId)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.GetProfileDetails(UserId);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                usersDLObj = null;
            }
        }
        public int UpdateProfileTable(userprofile objuserprofile)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.UpdateProfileTable(objuserprofile);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }
        }
        /// <summary>
        /// Takes the same userprofile type as UpdateProfileTable but calls updateProfilePicture;
        /// both return 0 on failure.
        /// </summary>
        public int updateProfilePicture(userprofile objuserprofile)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.updateProfilePicture(objuserprofile);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }
        }

        /// <summary>
        /// Stores password reset token data taken from the PLUsers object; 0 on failure.
        /// </summary>
        public int InsertPasswordTokenData(PLUsers usersPLObj)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.InsertPasswordTokenData(usersPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }
        }

        /// <summary>
        /// An email lookup that, unlike the sign-in lookups, returns an empty DataSet when it
        /// throws.
        /// </summary>
        public DataSet GetUserId(string email)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.GetUserId(email);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                usersDLObj = null;
            }
        }

        /// <summary>
        /// Looks up a user by a reset token value; null means the data layer threw, while a token
        /// with no match yields whatever the data layer returns.
        /// </summary>
        public DataSet GetForgotUser_Id(string hdfntokenvalue)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.GetForgotUser_Id(hdfntokenvalue);

            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                usersDLObj = null;
            }
        }

        public DataSet viewprofile(int UserId)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.viewprofile(UserId);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                usersDLObj = null;
            }
        }
        /// <summary>
        /// The password string and the date reach the data layer exactly as given.
        /// </summary>
        public int changepassword(string password, int userid, DateTime date)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.changepassword(password, userid, date);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }
        }


        /// <summary>
        /// A second password-update path that takes a PLUsers object; returns the data layer's int,
        /// or 0 on failure.
        /// </summary>
        public int UpdateUserPwd(PLUsers usersPLObj)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.UpdateUserPwd(usersPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }
        }

        /// <summary>
        /// Records an email against a user with the supplied date; 0 on failure.
        /// </summary>
        public int insertpaypal(string email, int userid, DateTime date)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.insertpaypal(email, userid, date);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }
        }

        public DataSet getpaypalaccount(int UserId)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.getpaypalaccount(UserId);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                usersDLObj = null;
            }
        }

        /// <summary>
        /// Removes the user's paypal record through the data layer; 0 is returned when that call
        /// throws.
        /// </summary>
        public int deletepaypalaccount(int userid)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.deletepaypalaccount(userid);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }
        }

        /// <summary>
        /// Saves feedback with its type, approval status and IsTeacher flag, all passed as ints
        /// with no checks here.
        /// </summary>
        public int userfeedback(int user_id, string discription, int feedback_type, int approval_status,int IsTeacher)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.userfeedback(user_id, discription, feedback_type, approval_status,IsTeacher);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }
        }
        /// <summary>
        /// topstories and teachertopstories are parameterless queries that differ only in the
        /// data-layer method they call; both give an empty DataSet on failure.
        /// </summary>
        public DataSet topstories()
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.topstories();
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                usersDLObj = null;
            }
        }
         public DataSet teachertopstories()
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.teachertopstories();
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                usersDLObj = null;
            }
        }



         /// <summary>
         /// Forwards userid and followerid in that order; returns 0 on failure.
         /// </summary>
         public int InsertFollowers(int userid, int followerid)
         {
             try
             {
                 usersDLObj = new DLUsers();
                 return usersDLObj.InsertFollowers(userid, followerid);
             }
             catch (Exception)
             {
                 return 0;
             }
             finally
             {
                 usersDLObj = null;
             }
         }


        /// <summary>
        /// Returns follow details for the logged-in id and the other id, or an empty DataSet on
        /// failure.
        /// </summary>
        public DataSet getfollowdetails(int loggedid , int followid)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.getfollowdetails(loggedid , followid);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                usersDLObj = null;
            }
        }

         /// <summary>
         /// Removes a follow link using the same argument order as InsertFollowers; 0 on failure.
         /// </summary>
         public int DeleteFollowers(int userid, int followerid)
         {
             try
             {
                 usersDLObj = new DLUsers();
                 return usersDLObj.DeleteFollowers(userid, followerid);
             }
             catch (Exception)
             {
                 return 0;
             }
             finally
             {
                 usersDLObj = null;
             }
         }


        public DataSet getfollwers(int userid)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.getfollwers(userid);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                usersDLObj = null;
            }
        }


        /// <summary>
        /// Takes many friend ids in one string; it is forwarded unparsed, so its format is whatever
        /// the data layer expects.
        /// </summary>
        public int InsertFBFollowers(string friend_Ids,int user_Id)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.InsertFBFollowers(friend_Ids,user_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }
        }


        /// <summary>
        /// Null on failure, like GetForgotPassEmailAvailbCheck.
        /// </summary>
        public DataSet GetProfileImageExistorNot(string fb_email)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.GetProfileImageExistorNot(fb_email);

            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                usersDLObj = null;
            }
        }

        /// <summary>
        /// Sets a user's picture file name for the fb path; the name is stored as given, and 0 is
        /// returned on failure.
        /// </summary>
        public int updateprofilefbpicutre(int user_id, string FileName)
        {
            try
            {
                usersDLObj = new DLUsers();
                return usersDLObj.updateprofilefbpicutre(user_id, FileName);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                usersDLObj = null;
            }
        }


    }
}
