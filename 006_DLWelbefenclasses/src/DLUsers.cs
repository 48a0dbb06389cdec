/*
 * Data access for user accounts through the Welbefen_ManageUsers stored procedure, with the
 * feedback and top story calls sent to Welbefen_CourseViews instead. It covers registration by
 * email or Facebook, sign-in lookups, password reset tokens and password changes, reading and
 * updating profiles, a PayPal email per user, and follower links. Every method runs the same
 * sequence on the instance's single dbManager: Open, CreateParameters(n), AddParameters for slots
 * 0 to n-1 with the action name in slot 0, execute, and Dispose in finally. Failures are caught
 * and turned into 0, an empty DataSet or null depending on the method, so callers must allow for
 * all three.
 */
using System;
using System.Configuration;
using DBMaster;
using System.Data;
using DLWelbefen.interfaces;
using ZennoRio.classes;

namespace DLWelbefen.classes
{
    public class DLUsers
    {
        /// <summary>
        /// Shared by every method of the instance. Each call opens it and disposes it in finally,
        /// and the next call opens the same object again.
        /// </summary>
        IDBManager dbManager = null;

        public DLUsers()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            // If "WelbefenDBConn" is missing from configuration, the indexer returns null and this
            // line throws, so the object is never built.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.ToString();
        }

        public int InsertNewUser(PLUsers usersPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(7);
                dbManager.AddParameters(0, "@ActionName", "UserRegistration");
                dbManager.AddParameters(1, "@email", usersPLObj.Email);
                dbManager.AddParameters(2, "@password", usersPLObj.Password);
                dbManager.AddParameters(3, "@datetime", usersPLObj.Createddate);
                dbManager.AddParameters(4, "@firstname", usersPLObj.FirstName);
                dbManager.AddParameters(5, "@lastname", usersPLObj.LastName);
                dbManager.AddParameters(6, "@id", usersPLObj.UserId);
                // Slot 6 is switched to output after it is added, so the procedure can write the
                // new id into it. Size 10 sets the maximum size of that output value.
                dbManager.Parameters[6].Direction = ParameterDirection.Output;
                dbManager.Parameters[6].Size = 10;
                dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");
                int insertid = 0;
                // Worked case: if the procedure writes 42, Value.ToString() gives "42" and
                // insertid becomes 42. A DBNull gives an empty string, so TryParse fails and
                // insertid stays 0. A null Value would throw here, be caught, and also give 0.
                int.TryParse(dbManager.Parameters[6].Value.ToString(), out insertid);
                return insertid;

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
        /// Looks up an account by email and password for login. On any exception it returns null,
        /// not an empty DataSet, so callers must check for null before reading tables.
        /// </summary>
        public DataSet GetSignInDetails(PLUsers usersPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "UserLogin");
                dbManager.AddParameters(1, "@email", usersPLObj.Email);
                dbManager.AddParameters(2, "@password", usersPLObj.Password);



                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");


            }
            catch 
            {
                return null;
            }
            finally
            {
                dbManager.Dispose();
            }
        }


        public int InsertfbUser(PLUsers usersPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(8);
                dbManager.AddParameters(0, "@ActionName", "UserfbRegistration");
                dbManager.AddParameters(1, "@email", usersPLObj.Email);
                dbManager.AddParameters(2, "@password", usersPLObj.Password);
                dbManager.AddParameters(3, "@firstname", usersPLObj.FirstName);
                dbManager.AddParameters(4, "@lastname", usersPLObj.LastName);
                dbManager.AddParameters(5, "@id", usersPLObj.UserId);
                dbManager.AddParameters(6, "@facebookid", usersPLObj.FacebookId);
                dbManager.AddParameters(7, "@facebookimagepath", usersPLObj.FacebookImagepath);
                // The index here must match the @id slot, or the id read below would come from a
                // different parameter.
                dbManager.Parameters[5].Direction = ParameterDirection.Output;
                dbManager.Parameters[5].Size = 10;
                dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");
                int insertid = 0;
                // The parse rules are the same as in InsertNewUser: a non-numeric or DBNull value
                // leaves insertid at 0.
                int.TryParse(dbManager.Parameters[5].Value.ToString(), out insertid);
                return insertid;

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
        /// Facebook login finds the account by email alone, with no password sent. It returns null
        /// on failure.
        /// </summary>
        public DataSet GetfbSignInDetails(PLUsers usersPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "UserfbLogin");
                dbManager.AddParameters(1, "@email", usersPLObj.Email);



                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");


            }
            catch
            {
                return null;
            }
            finally
            {
                dbManager.Dispose();
            }
        }


        /// <summary>
        /// Checks an email for the forgot-password flow. The result set is returned as it is, and
        /// null on failure, so an empty table and an error can be told apart.
        /// </summary>
        public DataSet GetForgotPassEmailAvailbCheck(string ForgotPassemail)
        {
            try
            {
                dbManager.Open();

                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "ForgotPassEmailAvalCheck");
                dbManager.AddParameters(1, "@forgotpassemail", ForgotPassemail);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");





            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                dbManager.Dispose();
            }
        }


        /// <summary>
        /// Stores a reset token with its expiry date for a user. It returns the ExecuteNonQuery
        /// result or 0 on exception, so 0 can mean either a failure or a returned zero.
        /// </summary>
        public int InsertPasswordTokenData(PLUsers usersPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "Insertpasswordtoken");
                dbManager.AddParameters(1, "@TokenData", usersPLObj.TokenData);
                dbManager.AddParameters(2, "@ExpiryDate", usersPLObj.ExpirtyDate);
                dbManager.AddParameters(3, "@user_id", usersPLObj.UserId);

                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");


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


        public DataSet GetForgotUser_Id(string hdfntokenvalue)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetForgotUser_Id");
                dbManager.AddParameters(1, "@TokenData", hdfntokenvalue);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");




            }
            catch
            {
                return null;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Reads a profile by user id. It sends the same action and the same single parameter as
        /// viewprofile, and returns an empty DataSet on failure.
        /// </summary>
        public DataSet GetProfileDetails(int UserId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "UserProfile");
                dbManager.AddParameters(1, "@user_id", UserId);

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");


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

        public int UpdateProfileTable(userprofile usersPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(14);

                dbManager.AddParameters(0, "@ActionName", "UpdateProfileTable");
                dbManager.AddParameters(1, "@firstname", usersPLObj.userFirstName);

                dbManager.AddParameters(2, "@lastname", usersPLObj.userLastName);
                dbManager.AddParameters(3, "@email", usersPLObj.userEmailaddress);

                dbManager.AddParameters(4, "@Title", usersPLObj.Title);
                dbManager.AddParameters(5, "@Description", usersPLObj.Description);

                dbManager.AddParameters(6, "@Country", usersPLObj.Country);
                dbManager.AddParameters(7, "@Language", usersPLObj.Language);

                dbManager.AddParameters(8, "@FaceBookAccount", usersPLObj.facebookurl);
                dbManager.AddParameters(9, "@TwitterAccount", usersPLObj.Twitterurl);

                dbManager.AddParameters(10, "@LinkedInAccount", usersPLObj.Linkedinurl);
                dbManager.AddParameters(11, "@LinkedInAccount", usersPLObj.Linkedinurl);
                dbManager.AddParameters(11, "@ModifiedDate", usersPLObj.datemodified);

                dbManager.AddParameters(12, "@City", usersPLObj.city);
                dbManager.AddParameters(13, "@user_id", usersPLObj.PUserId);

                // The status is passed back without checking it, so a returned 0 is treated the
                // same as a caught exception.
                int status = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");
                return status;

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
        /// Sends only the picture name and the user id, with no other profile fields.
        /// </summary>
        public int updateProfilePicture(userprofile usersPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "UpdateProfileImage");
                dbManager.AddParameters(1, "@ProfilePhoto", usersPLObj.profilepicname);

                dbManager.AddParameters(2, "@user_id", usersPLObj.PUserId);

                int status = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");
                return status;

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
        /// Gets the user id row for an email. It returns an empty DataSet on failure rather than
        /// null, unlike the sign-in lookups.
        /// </summary>
        public DataSet GetUserId(string Email)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetUserId");
                dbManager.AddParameters(1, "@email", Email);



                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");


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
        /// Sends the same request as GetProfileDetails: the same action and the same single
        /// parameter.
        /// </summary>
        public DataSet viewprofile(int UserId)
        {
            try
            {
                dbManager.Open();


                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "UserProfile");
                dbManager.AddParameters(1, "@user_id", UserId);

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");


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
        /// Sets a new password and timestamp through the UpdateUserPwd action, taking plain
        /// arguments. UpdateUserPwd below sends the same three named values from a PLUsers, filled
        /// in a different slot order.
        /// </summary>
        public int changepassword(string password, int userid, DateTime date)
        {
            try
            {
                dbManager.Open();

                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "UpdateUserPwd");
                dbManager.AddParameters(1, "@password", password);
                dbManager.AddParameters(2, "@user_id", userid);
                dbManager.AddParameters(3, "@datetime", date);



                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");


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
        /// Takes the password, the modified date and the user id from the PLUsers object.
        /// </summary>
        public int UpdateUserPwd(PLUsers usersPLObj)
        {
            try
            {
                dbManager.Open();

                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "UpdateUserPwd");
                dbManager.AddParameters(1, "@password", usersPLObj.Password);
                dbManager.AddParameters(2, "@datetime", usersPLObj.ModifiedDate);
                dbManager.AddParameters(3, "@user_id", usersPLObj.UserId);



                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");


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

        public int insertpaypal(string email, int userid, DateTime date)
        {
            try
            {
                dbManager.Open();


                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "paypalaccount");
                dbManager.AddParameters(1, "@email", email);
                dbManager.AddParameters(2, "@id", userid);
                dbManager.AddParameters(3, "@datetime", date);




                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");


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


        public DataSet getpaypalaccount(int userid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetPayPalAccount");
                dbManager.AddParameters(1, "@id", userid);


                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");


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
        /// Removes the PayPal account for a user id. It returns the ExecuteNonQuery result, or 0 on
        /// exception.
        /// </summary>
        public int deletepaypalaccount(int userid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "deletepaypalaccount");
                dbManager.AddParameters(1, "@id", userid);





                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");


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
        /// This runs on Welbefen_CourseViews, not Welbefen_ManageUsers, although it belongs to the user
        /// class.
        /// </summary>
        public int userfeedback(int user_id, string discription, int feedback_type, int approval_status, int IsTeacher)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(6);
                // All five values are passed exactly as the caller gives them. No defaults or
                // checks are applied here.
                dbManager.AddParameters(0, "@ActionName", "UsersFeedback");

                dbManager.AddParameters(1, "@User_Id", user_id);
                dbManager.AddParameters(2, "@FeedbackDiscription", discription);
                dbManager.AddParameters(3, "@FeedbackType", feedback_type);
                dbManager.AddParameters(4, "@ApprovalStatus", approval_status);
                dbManager.AddParameters(5, "@IsTeacher", IsTeacher);

                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_CourseViews");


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
        /// The story lists need no input beyond the action name. This method and teachertopstories
        /// both return an empty DataSet on failure.
        /// </summary>
        public DataSet topstories()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@ActionName", "UsersTopStories");

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");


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



        public DataSet teachertopstories()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@ActionName", "TeachersTopStories");

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");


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


        public int InsertFBFollowers(string friend_Ids, int user_Id)
        {
            try
            {
                dbManager.Open();

                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "InsertFBFollowers");
                dbManager.AddParameters(1, "@FacebookIdsList", friend_Ids);
                dbManager.AddParameters(2, "@user_id", user_Id);

                int status = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");
                return status;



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
        public int InsertFollowers(int userid, int followerid)
        {
            try
            {
                dbManager.Open();

                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "InsertFollowers");
                dbManager.AddParameters(1, "@FollowerId", followerid);
                dbManager.AddParameters(2, "@user_id", userid);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");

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
        /// Reads the record linking a user to one follower id. It returns an empty DataSet on
        /// failure.
        /// </summary>
        public DataSet getfollowdetails(int UserId, int followid)
        {
            try
            {




                dbManager.Open();


                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "GetFollower");
                dbManager.AddParameters(1, "@FollowerId", followid);
                dbManager.AddParameters(2, "@user_id", UserId);

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");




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
        /// Removes a follow link, sending the same two named values as InsertFollowers.
        /// </summary>
        public int DeleteFollowers(int userid, int followerid)
        {
            try
            {
                dbManager.Open();

                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "DeleteFollowers");
                dbManager.AddParameters(1, "@FollowerId", followerid);
                dbManager.AddParameters(2, "@user_id", userid);

                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");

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
        /// Lists the follow records for one user id. It returns an empty DataSet on failure.
        /// </summary>
        public DataSet getfollwers(int UserId)
        {
            try
            {




                dbManager.Open();


                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetFollowers");

                dbManager.AddParameters(1, "@user_id", UserId);

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");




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
        /// Reads the profile image state for an email. It returns null on failure, like the sign-in
        /// lookups.
        /// </summary>
        public DataSet GetProfileImageExistorNot(string fb_email)
        {
            try
            {
                dbManager.Open();


                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "Getprofileimageexstornot");
                dbManager.AddParameters(1, "@email", fb_email);



                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");


            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                dbManager.Dispose();
            }
        }


        /// <summary>
        /// Writes a new Facebook image path for a user id and returns the ExecuteNonQuery status,
        /// or 0.
        /// </summary>
        public int updateprofilefbpicutre(int user_id, string FileName)
        {
            try
            {
                dbManager.Open();


                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "UpdateFBimagepath");
                dbManager.AddParameters(1, "@user_id", user_id);
                dbManager.AddParameters(2, "@facebookimagepath", FileName);
                int status = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");
                return status;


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
    }
}
