/*
 * Runs the admin side of the application through stored procedures on a SQL Server database:
 * course and search listings, admin login and password change, pending videos, payments and
 * refunds, feedback moderation, registered users and course orders. Every method follows one
 * sequence on the shared dbManager field: Open, CreateParameters with its own count, AddParameters
 * for each index, one Execute call, and Dispose in finally. Every call sends an @ActionName string
 * that picks the operation inside a multi-purpose procedure, so one procedure name serves many
 * methods. Exceptions raised inside the try blocks are caught, and each method returns its own
 * fallback instead: an empty DataSet, null, 0 or string.Empty. Callers must check for the fallback
 * their method uses.
 */
using System;
using System.Collections.Generic;
using DBMaster;
using System.Configuration;
using System.Data;
using ZennoRio.classes;
namespace DLWelbefen.classes
{
    public class DLAdmin
    {
        /// <summary>
        /// Shared by every method. Each method opens it, calls CreateParameters with its own count
        /// before adding values, runs one command and disposes it in finally. Because of this, no
        /// method relies on state left by an earlier call.
        /// </summary>
        private IDBManager dbManager = null;
        /// <summary>
        /// Constructor Function for the class DLAdmin
        /// </summary>
        public DLAdmin()
        {
            // Every stored procedure named in this class runs on SQL Server, against the database
            // named by the WelbefenDBConn connection string.
            dbManager = new DBManager(DataProvider.SqlServer);
            // A missing WelbefenDBConn entry throws here, outside any try, so the object cannot be
            // built without it.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.ToString();
        }

        /// <summary>
        /// ActionName is passed straight through and selects the branch of Welbefen_CourseViews. An
        /// error returns an empty DataSet.
        /// </summary>
        public DataSet Get_New_Courses(string ActionName)
        {
            try
            {
                dbManager.Open();
                // This call fills a single slot and sends no paging values. Get_CoursesPageWise
                // calls the same procedure and also sends @PageIndex and @PageSize.
                dbManager.CreateParameters(1);             
                dbManager.AddParameters(0, "@ActionName", ActionName);               
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                // This runs after the return value has been computed, on both the success path and
                // the error path, so the manager is released before the caller receives the
                // DataSet.
                dbManager.Dispose();
            }
        }


        /// <summary>
        /// Used to Get the Course Details page by Page
        /// </summary>
        /// <param name="ActionName"></param>
        /// <param name="PageIndex">
        /// Current Page Index
        /// </param>
        /// <param name="PageSize">
        /// Size of the records of each page
        /// </param>
        /// <returns>
        /// Dataset
        /// </returns>
        public DataSet Get_CoursesPageWise(string ActionName, int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                // ActionName comes from the caller, so the choice of branch in
                // Welbefen_CourseViews is made outside this class. The paging pair is sent as
                // plain ints with no range check: for example, PageIndex 2 and PageSize 10 go
                // through exactly as given.
                dbManager.AddParameters(0, "@ActionName", ActionName);
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds =dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds; 


            }
            catch (Exception ex)
            {

                // An error gives an empty DataSet, not null. A caller can therefore read
                // ds.Tables.Count, which is 0 here, without first checking for null.
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }
        /// <summary>
        /// Used to Get the Course Details page by Page
        /// </summary>
        /// <param name="ActionName"></param>
        /// <param name="PageIndex">
        /// Current Page Index
        /// </param>
        /// <param name="PageSize">
        /// Size of the records of each page
        /// </param>
        /// <returns>
        /// Dataset
        /// </returns>
        public DataSet Get_SearchPageWise(string ActionName, int PageIndex, int PageSize)
        {
            // The body matches Get_CoursesPageWise line for line. Any difference in results comes
            // only from the ActionName the caller passes.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", ActionName);
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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
        /// <summary>
        /// To Get Admin Details
        /// </summary>
        /// <param name="AdminPLObj">
        /// Admin email and password
        /// </param>
        /// <returns>
        /// Dataset with the admin details
        /// Null if Errored Exceptionaly
        /// </returns>
        public DataSet GetAdminDetails(PLAdmin AdminPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                // The action name is fixed to AdminLogin. The email and password are sent exactly
                // as AdminPLObj holds them, and this method does no conversion.
                dbManager.AddParameters(0, "@ActionName", "AdminLogin");
                // A null AdminPLObj throws a NullReferenceException here, and the bare catch turns
                // it into a null result.
                dbManager.AddParameters(1, "@email", AdminPLObj.Admin_Email);
                dbManager.AddParameters(2, "@password", AdminPLObj.Admin_Password);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");
            }
            catch
            {
                // GetAdminEmailInfo calls the same procedure but returns an empty DataSet on
                // error, so callers of the two methods must test for different failure values.
                return null;
            }
            finally
            {
                dbManager.Dispose();
            }
        }


        /// <summary>
        /// Gets the admin info by email
        /// </summary>
        /// <param name="adminemail"></param>
        /// <returns></returns>
        public DataSet GetAdminEmailInfo(string adminemail)
        {
            try
            {
                dbManager.Open();
                // Two slots are filled: the GetAdminInfo action and the email. No password is
                // sent, so the lookup uses the email alone.
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetAdminInfo");
                dbManager.AddParameters(1, "@email", adminemail);               
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");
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

        /// <summary>
        /// change password of admin
        /// </summary>
        /// <param name="adminpwd"></param>
        /// <param name="adminuserid"></param>
        /// <returns>
        /// Number of rows affected
        /// 0 - Not Executed
        /// </returns>
        public int Adminchangepassword(string adminpwd, int adminuserid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                // The new password is paired with the id in @user_id. That name is lower case
                // here, while the other procedures in this class receive ids as @User_Id.
                dbManager.AddParameters(0, "@ActionName", "UpdateAdminUserPwd");
                dbManager.AddParameters(1, "@password", adminpwd);
                dbManager.AddParameters(2, "@user_id", adminuserid);
                // The result is whatever ExecuteNonQuery reports. Zero can mean a caught error or
                // a run that changed no rows, and the number alone cannot tell these apart.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageUsers");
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
        /// To Get the pending videos page by Page
        /// </summary>
        /// <param name="PageIndex">
        /// Current Page index
        /// </param>
        /// <param name="PageSize">
        /// Count Size of the records of each page
        /// </param>
        /// <returns>
        /// Dataset Contains the pending videos.
        /// Null if Errored Exceptionaly
        /// </returns>
        public DataSet GetPendingVideos(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "GetPendingVideosList");
                // PageIndex and PageSize go through without range checks, so values such as 0 or
                // negative numbers reach the procedure unchanged.
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);
                
                
                // This is the only method here that calls Welbefen_ManageVideoLessons. It returns
                // null on error.
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");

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
        /// To Get Course Details page by Page
        /// </summary>
        /// <param name="PageIndex">
        /// Current Page index
        /// </param>
        /// <param name="PageSize">
        /// Size of the records of each page
        /// </param>
        /// <returns>
        /// Dataset Contains Course List
        /// Null if Errored Exceptionaly
        /// </returns>
        public DataSet GetApprovedCourses(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                // This uses the same procedure as the course listings above, but the action name
                // is fixed to GetApprovedCourses, so callers choose only the page.
                dbManager.AddParameters(0, "@ActionName", "GetApprovedCourses");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");

            }
            catch (Exception ex)
            {
                // This returns null on error, unlike Get_CoursesPageWise on the same procedure,
                // which returns an empty DataSet.
                return null;
            }
            finally
            {
                dbManager.Dispose();
            }
        }
    

        /// <summary>
        /// To Get the payment history
        /// </summary>
        /// <returns>
        /// Dataset Contains Payments
        /// </returns>

        public DataSet PaymentHistory()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);

                // The only slot is the action name, so no course or teacher filter is sent. The
                // ByCourse and ByTeacher variants each add one id slot.
                dbManager.AddParameters(0, "@ActionName", "PaymentHistory");

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManagePayment");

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

        /// <summary>
        /// This adds one course id to the PaymentHistory call. The id is sent even when it is 0 or
        /// negative, because no check is made here.
        /// </summary>
        public DataSet PaymentHistoryByCourse(int courseId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);

                dbManager.AddParameters(0, "@ActionName", "PaymentHistoryByCourse");
                // Welbefen_ManagePayment expects the course as @Course_Id.
                dbManager.AddParameters(1, "@Course_Id", courseId);


                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManagePayment");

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

        /// <summary>
        /// To Get the payment history by Teacher
        /// </summary>
        /// <param name="teacherId"></param>
        /// <returns>
        /// Dataset Contains Payments
        /// </returns>

        public DataSet PaymentHistoryByTeacher(int teacherId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);

                dbManager.AddParameters(0, "@ActionName", "PaymentHistoryByTeacher");
                // The teacher id goes in @User_Id, the same slot the payment-settings methods
                // below use for the admin id.
                dbManager.AddParameters(1, "@User_Id", teacherId);


                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManagePayment");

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

        /// <summary>
        /// This takes the nested PLAdmin.PLPaymentSettings type plus a separate admin id. One
        /// action name, InsertUpdatePaymentSettingsInfo, is sent in every case, so the same call is
        /// made whether settings already exist or not.
        /// </summary>
        public DataSet InsertorUpdatePaymentSettingsInfo(PLAdmin.PLPaymentSettings AdminPLObj, int Admin_UserId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "InsertUpdatePaymentSettingsInfo");
                dbManager.AddParameters(1, "@Paypal_email", AdminPLObj.Paypal_Email);
                // CommPerCourse is sent in @Commpercourse in whatever type the property holds,
                // with no conversion in this method.
                dbManager.AddParameters(2, "@Commpercourse", AdminPLObj.CommPerCourse);
                dbManager.AddParameters(3, "@User_Id", Admin_UserId);
                // This returns a DataSet rather than a row count, even though the action writes
                // data. An error gives an empty DataSet.
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManagePayment");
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
        /// <summary>
        /// This sends the admin id with the paymentsetngsInfoaccountcheck action, whose text equals
        /// the method name. An error gives an empty DataSet rather than null, so a caller testing
        /// for existing settings should check table and row counts.
        /// </summary>
        public DataSet paymentsetngsInfoaccountcheck(int Admin_UserId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "paymentsetngsInfoaccountcheck");
                dbManager.AddParameters(1, "@User_Id", Admin_UserId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManagePayment");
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

        /// <summary>
        /// This is one of four paged user-feedback lists that differ only in the action name:
        /// GetUsersFeedbackForApproval here, then GetFeedbackApprovalRejected, GetFeedbackApproval
        /// and GetFeedbackRejected. All four return null on error.
        /// </summary>
        public DataSet UsersFeedbackForApproval(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "GetUsersFeedbackForApproval");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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
        /// This has the same shape as UsersFeedbackForApproval; only the
        /// GetFeedbackApprovalRejected action differs.
        /// </summary>
        public DataSet UsersFeedbackForApprovalRejected(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "GetFeedbackApprovalRejected");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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
        /// This has the same shape again, with the GetFeedbackApproval action.
        /// </summary>
        public DataSet UsersFeedbackForApprovallist(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "GetFeedbackApproval");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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
        /// This is the last of the four lists, with the GetFeedbackRejected action.
        /// </summary>
        public DataSet UsersFeedbackForRejected(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "GetFeedbackRejected");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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


        public int  SetApprovalStatus(int id, int status)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "SetApprovalStatusForFeedback");
                dbManager.AddParameters(1, "@User_Id", id);
                dbManager.AddParameters(2, "@ApprovalStatus", status);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_CourseViews");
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
        public int SetApprovalStatusforrejected(int id, int status, int isactive)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "SetApprovalStatusForFeedbackRejected");
                dbManager.AddParameters(1, "@User_Id", id);
                dbManager.AddParameters(2, "@ApprovalStatus", status);
                dbManager.AddParameters(3, "@IsActive", isactive);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_CourseViews");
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

        public DataSet getuserfeedback(int id)
        {

            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);

                dbManager.AddParameters(0, "@ActionName", "GetAUserFeedback");
                dbManager.AddParameters(1, "@User_Id", id);
                
                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;
                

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

        public DataSet Activecount()
        {

            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);

                // No paging or id is sent, only the GetFeedbackactivecount action. The DataSet
                // holds whatever that branch of the procedure selects.
                dbManager.AddParameters(0, "@ActionName", "GetFeedbackactivecount");
               
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                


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

        public int updateactivestatus(int feedbackid, int isactive)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                // Here @IsActive takes slot 1 and the id takes slot 2, the reverse of
                // SetApprovalStatusforrejected. Each value is still paired with its own name.
                dbManager.AddParameters(0, "@ActionName", "UpdateActiveStatus");
                dbManager.AddParameters(1, "@IsActive", isactive);
                dbManager.AddParameters(2, "@User_Id", feedbackid);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_CourseViews");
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
        /// A null CourseReviewPLObj throws at the first property read. It then yields an empty
        /// DataSet, not null, unlike the feedback lists above.
        /// </summary>
        public DataSet GetCourseReviewsapprovedrejected(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                dbManager.Open();
                // Eight slots are created, and seven are filled from CourseReviewPLObj. Every
                // property is sent whether set or not, so defaults for unset properties reach the
                // procedure too.
                dbManager.CreateParameters(8);
                dbManager.AddParameters(0, "@ActionName", "GetCourseReviewsapprovedandrejected");
                dbManager.AddParameters(1, "@CourseReview_Id", CourseReviewPLObj.CourseReview_Id);
                dbManager.AddParameters(2, "@ReviewDescription", CourseReviewPLObj.ReviewDescription);
                dbManager.AddParameters(3, "@RatingStar", CourseReviewPLObj.RatingStar);
                dbManager.AddParameters(4, "@Course_Id", CourseReviewPLObj.Course_Id);
                dbManager.AddParameters(5, "@User_Id", CourseReviewPLObj.User_Id);
                dbManager.AddParameters(6, "@PageIndex", CourseReviewPLObj.PageIndex);
                dbManager.AddParameters(7, "@PageSize", CourseReviewPLObj.PageSize);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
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

        
        /// <summary>
        /// The teacher-feedback methods mirror the user ones on Welbefen_CourseViews, each with its
        /// own action name. All return null on error.
        /// </summary>
        public DataSet TeachersFeedbackForApproval(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "GetTeachersFeedbackForApproval");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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
        /// This matches TeachersFeedbackForApproval except for the
        /// GetTeachersFeedbackApprovalRejected action text.
        /// </summary>
        public DataSet TeachersFeedbackForApprovalRejected(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "GetTeachersFeedbackApprovalRejected");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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
        /// This is the teacher counterpart of Activecount: one slot, the
        /// GetTeacherFeedbackactivecount action, and null on error.
        /// </summary>
        public DataSet TeacherActivecount()
        {

            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);

                dbManager.AddParameters(0, "@ActionName", "GetTeacherFeedbackactivecount");

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");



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
        /// This has the same paging pattern, with the GetTeacherFeedbackApproval action.
        /// </summary>
        public DataSet TeacherFeedbackForApprovallist(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "GetTeacherFeedbackApproval");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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
        /// This has the same paging pattern, with the GetTeacherFeedbackRejected action.
        /// </summary>
        public DataSet TeacherFeedbackForRejected(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "GetTeacherFeedbackRejected");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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
        /// This is the third count-style call after Activecount and TeacherActivecount. Only the
        /// GetWelcomeEmailactivecount action is sent.
        /// </summary>
        public DataSet WelcomeEmailActivecount()
        {

            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);

                dbManager.AddParameters(0, "@ActionName", "GetWelcomeEmailactivecount");

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");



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

        public int updateWelcomeEmailactivestatus(int Course_Id, int isactive)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "UpdateWelcomeEmailActiveStatus");
                dbManager.AddParameters(1, "@IsActive", isactive);
                dbManager.AddParameters(2, "@Course_Id", Course_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_CourseViews");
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
        public DataSet Getallregisteredusers(int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                // The action string GetAllRegisterdUsers is sent exactly as spelled here. Any edit
                // to it changes the text the procedure receives.
                dbManager.AddParameters(0, "@ActionName", "GetAllRegisterdUsers");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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

        public DataSet Getaregistereduser(int user)
        {

            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);

                dbManager.AddParameters(0, "@ActionName", "GetAParticularUserDetails");
                dbManager.AddParameters(1, "@User_Id", user);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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
        /// This combines paging with a user filter: slots 1 and 2 carry the page and slot 3 carries
        /// the user id, under the GetUserCourseDetails action.
        /// </summary>
        public DataSet Getaregisteredusercourse(int PageIndex, int PageSize,int userid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);

                dbManager.AddParameters(0, "@ActionName", "GetUserCourseDetails");
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);

                dbManager.AddParameters(3, "@User_Id", userid);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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

        public DataSet UsersEnrollCourseList()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);

                // This call is unpaged, with only the UsersEnrollCourseList action, so the whole
                // result comes back in one DataSet.
                dbManager.AddParameters(0, "@ActionName", "UsersEnrollCourseList");
               
                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
                return ds;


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
        public DataTable GetSubscribedUsers(int CourseId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetSubscribedUsers");
                // Welbefen_ManageCourseOrders names this @CourseId, without the underscore that
                // Welbefen_CourseViews and Welbefen_ManagePayment use.
                dbManager.AddParameters(1, "@CourseId", CourseId);
                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourseOrders");
                // Only the first table is returned. If the procedure yields no table, Tables[0]
                // throws, and the bare catch turns that into null, the same value a database error
                // gives.
                return ds.Tables[0];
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
        /// RefundAmount is a string and is sent unconverted, so its format is whatever the caller
        /// supplies. RefundDate is a non-nullable DateTime, so a date is always sent.
        /// </summary>
        public int SaveRefundDetails(string RefundAmount, string ModeOfPayment, string RefundPayRefNo, string RefundComments, DateTime RefundDate, int UserId, int CourseId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(8);
                // The action string SaveRefundDetials is sent exactly as spelled here.
                dbManager.AddParameters(0, "@ActionName", "SaveRefundDetials");
                dbManager.AddParameters(1, "@RefundAmount", RefundAmount);
                dbManager.AddParameters(2, "@ModeOfPayment", ModeOfPayment);
                // The RefundComments argument is sent under the singular name @RefundComment.
                dbManager.AddParameters(3, "@RefundComment", RefundComments);
                dbManager.AddParameters(4, "@RefundDate", RefundDate);
                dbManager.AddParameters(5, "@UserId", UserId);
                dbManager.AddParameters(6, "@CourseId", CourseId);
                // RefundPayRefNo is the third argument but takes the last slot. Each value is tied
                // to its own name, so argument order and slot order differ here.
                dbManager.AddParameters(7, "@RefundPayRefNo", RefundPayRefNo);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourseOrders");
            }
            catch
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public string GetPaidAmount(int CourseId, int UserId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "GetPaidAmount");
                dbManager.AddParameters(1, "@CourseId", CourseId);
                dbManager.AddParameters(2, "@UserId", UserId);
                // If the scalar result is null, calling ToString throws and the catch returns
                // string.Empty. A DBNull result also becomes "" through ToString. An empty string
                // therefore covers no value and error alike, and a paid amount comes back as text.
                return dbManager.ExecuteScalar(CommandType.StoredProcedure, "Welbefen_ManageCourseOrders").ToString();
            }
            catch
            {
                return string.Empty;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet RefundHistory(string ActionName, string ParameterName, int Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", ActionName);
                dbManager.AddParameters(1, ParameterName, Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManagePayment");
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
        public DataSet RefundHistory(string ActionName, string ParameterName, int Id,int pageindex,int pagesize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", ActionName);
                // Slots 2 and 3 are filled before slot 1. All four slots created by
                // CreateParameters(4) still receive a value, including the caller-named id in slot
                // 1.
                dbManager.AddParameters(2, "@PageIndex", pageindex);
                dbManager.AddParameters(3, "@PageSize", pagesize);
                dbManager.AddParameters(1, ParameterName, Id);
                
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManagePayment");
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
        /// This overload fixes the action to RefundHistory and sends no id, so no filter is passed.
        /// </summary>
        public DataSet RefundHistory()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@ActionName", "RefundHistory");
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManagePayment");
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

        public DataSet GetRefundDetailsForEdit(int PaymentHistoryId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetRefundDetailsForEdit");
                // The same @PaymentHistoryId name and id are used by DeleteRefundDetails, so the
                // id shown for editing is the one a delete would send.
                dbManager.AddParameters(1, "@PaymentHistoryId", PaymentHistoryId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManagePayment");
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
        /// get admin mail id for sending mail
        /// </summary>
        /// <returns>
        /// DataSet having the admin email
        /// </returns>
        public DataSet Getadminemailforemail()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);

                dbManager.AddParameters(0, "@ActionName", "Getadminemailformailsend");

                // This reads from Welbefen_ManageUsers, not Welbefen_ManagePayment. It returns an
                // empty DataSet on error.
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageUsers");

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


        public void DeleteRefundDetails(int PaymentHistoryId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "DeleteRefundHistory");
                dbManager.AddParameters(1, "@PaymentHistoryId", PaymentHistoryId);
                // The delete runs through ExecuteDataSet and the result is discarded. With no
                // return value and an empty catch, the caller gets no sign of whether a row was
                // removed or an error occurred.
                dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManagePayment");
            }
            catch
            {
                
            }
            finally
            {
                dbManager.Dispose();
            }
        }

    }
}
