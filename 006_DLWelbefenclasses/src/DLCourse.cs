/*
 * Turns each course, lesson, learning, wishlist and approval request into a call to one of three
 * SQL Server stored procedures: Welbefen_ManageCourses, Welbefen_CourseViews or
 * Welbefen_ManageVideoLessons. The @ActionName parameter tells the procedure which operation to
 * run. Every method follows the same steps on the shared dbManager field: Open, CreateParameters
 * with the exact count, AddParameters at indexes counting up from 0, one Execute call, and Dispose
 * in finally whether the call succeeded or not. Reads return a DataSet and writes return the
 * integer from ExecuteNonQuery. Exceptions are swallowed and replaced by an empty DataSet, null or
 * 0 depending on the method, so callers see a failure only through those values.
 */
using System;
using System.Data;
using DBMaster;
using ZennoRio.classes;
using ZennoRio.Enumerator;
using System.Configuration;



namespace DLWelbefen.classes
{
    public class DLCourse
    {
        /// <summary>
        /// One manager per DLCourse, built by the constructor and reused by every method. Each
        /// method opens it at the start and disposes it in its finally block, so no method carries
        /// open work into the next call.
        /// </summary>
        private IDBManager dbManager = null;
        public DLCourse()
        {
            // Fixes the provider to SQL Server, which is where every CommandType.StoredProcedure
            // call below is sent.
            dbManager = new DBManager(DataProvider.SqlServer);
            // A missing "WelbefenDBConn" entry makes the indexer return null, so construction
            // throws here instead of inside a query.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.ToString();
        }

        public DataSet GetCategory(Category category)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetCategory");
                // The cast sends the enum's underlying integer, so renumbering or reordering
                // Category members changes the value the procedure receives.
                dbManager.AddParameters(1, "@ActiveStatus", (int)category);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourses");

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
        public int SubmitCourseProposal(PLCourseProposal CourseProposalPLObj)
        {
            try
            {
                dbManager.Open();
                // This count must equal the number of AddParameters calls that follow, here seven
                // at indexes 0 to 6. Adding a parameter means raising this number as well.
                dbManager.CreateParameters(7);
                dbManager.AddParameters(0, "@ActionName", "SubmitCourseProposal");
                dbManager.AddParameters(1, "@Title", CourseProposalPLObj.CourseName);
                dbManager.AddParameters(2, "@CourseDescription", CourseProposalPLObj.CourseDescription);
                dbManager.AddParameters(3, "@Category_Id", CourseProposalPLObj.CategoryId);
                dbManager.AddParameters(4, "@TicketPrice", CourseProposalPLObj.Price);
                dbManager.AddParameters(5, "@User_Id", CourseProposalPLObj.User_Id);
                dbManager.AddParameters(6, "@Language", CourseProposalPLObj.Language);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourses");

            }
            catch (Exception ex)
            {
                // The exception is discarded, so the caller learns nothing about the cause, only
                // that the result is 0.
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// CourseDetails and ApprovedCourseDetails take the same input and differ only in the
        /// action name sent to Welbefen_CourseViews.
        /// </summary>
        public DataSet CourseDetails(int course_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "CourseDetails");
                dbManager.AddParameters(1, "@Course_Id", course_Id);
                // The same id can also go to GetCourse, which calls Welbefen_ManageCourses, and to
                // GetMyCourses, which calls Welbefen_ManageVideoLessons; these reach different
                // procedures.
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");

            }
            catch (Exception ex)
            {
                // An empty DataSet here has no tables at all, not an empty table.
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }
        public DataSet ApprovedCourseDetails(int course_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "ApprovedCourseDetails");
                dbManager.AddParameters(1, "@Course_Id", course_Id);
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
        /// Same two-parameter shape as CourseDetails, but the action GetCourse is sent to
        /// Welbefen_ManageCourses.
        /// </summary>
        public DataSet GetCourse(int course_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetCourse");
                dbManager.AddParameters(1, "@Course_Id", course_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourses");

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

        public DataSet GetMyLearnings(int User_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetMyLearnings");
                dbManager.AddParameters(1, "@User_Id", User_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourses");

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

        public DataSet GetMyTeachings(int User_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetMyTeachings");
                dbManager.AddParameters(1, "@User_Id", User_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourses");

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
        /// Links one user to one course through the action InsertLearnings. It returns the
        /// affected-row count, or 0 when an exception is caught.
        /// </summary>
        public int InsertLearnings(int userId,int courseId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "InsertLearnings");
                dbManager.AddParameters(1, "@User_Id", userId);
                dbManager.AddParameters(2, "@Course_Id", courseId);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourses");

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

        public DataSet InsertLearnings(int UserId, string CourseIdList)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "InsertCheckoutLearnings");
                dbManager.AddParameters(1, "@User_Id", UserId);
                dbManager.AddParameters(2, "@Course_IdsList", CourseIdList);

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourses");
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


        public DataSet LearningsData(int course_Id,int user_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "LearningsData");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                dbManager.AddParameters(2, "@Course_Id", course_Id);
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
        /// Stores a lesson by its VideoLink together with Course_Id, Title and Random_Id. It sends
        /// none of the file name, duration or type fields that SaveVideo and SaveVideoLesson send.
        /// </summary>
        public int SaveVideoLessonAsLink(PLVideoLesson VideoLessonPLObj)
        {
            try
            {
                dbManager.Open();
                // Five parameters for indexes 0 to 4. The blank-line grouping has no effect on the
                // count.
                dbManager.CreateParameters(5);

                dbManager.AddParameters(0, "@ActionName", "SaveVideoLessonAsLink");
                dbManager.AddParameters(1, "@Course_Id", VideoLessonPLObj.Course_Id);
                dbManager.AddParameters(2, "@Title", VideoLessonPLObj.Title);
                dbManager.AddParameters(3, "@Random_Id", VideoLessonPLObj.Random_Id);
                dbManager.AddParameters(4, "@VideoLink", VideoLessonPLObj.VideoLink);

                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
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
        /// Takes a course id and sends the action GetMyCourse to the video lessons procedure.
        /// GetMyAttachments below differs only in sending GetMyAttachment. Both use a bare catch
        /// that returns an empty DataSet.
        /// </summary>
        public DataSet GetMyCourses(int courseid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetMyCourse");
                dbManager.AddParameters(1, "@Course_Id", courseid);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet GetMyAttachments(int courseid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetMyAttachment");
                dbManager.AddParameters(1, "@Course_Id", courseid);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Removes a course by id through Welbefen_ManageCourses and returns the affected-row
        /// count.
        /// </summary>
        public int DeleteCourse(int Course_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "DeleteCourse");
                dbManager.AddParameters(1, "@Course_Id", Course_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourses");
            }
            catch (Exception ex)
            {
            }
            finally
            {
                dbManager.Dispose();
            }
            return 0;
        }


        /// <summary>
        /// Records the promo image's random id and file extension against the course and returns
        /// the procedure's DataSet. The image file itself is not touched here.
        /// </summary>
        public DataSet SavePromoImage(int courseid, string file_randomid, string file_extension)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);

                dbManager.AddParameters(0, "@ActionName", "SavePromoImage");
                dbManager.AddParameters(1, "@Course_Id", courseid);
                dbManager.AddParameters(2, "@PromoImageRandom_Id", file_randomid);
                // The extension is sent as @PromoImageType, whereas SaveVideoLesson sends its
                // extension as @VideoType.
                dbManager.AddParameters(3, "@PromoImageType", file_extension);


                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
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

        public DataSet SaveVideo(PLVideoLesson _plVideoLesson)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(10);

                dbManager.AddParameters(0, "@ActionName", "SaveVideo");
                dbManager.AddParameters(1, "@Video_Id", _plVideoLesson.Video_Id);
                dbManager.AddParameters(2, "@Title", _plVideoLesson.Title);
                dbManager.AddParameters(3, "@Random_Id", _plVideoLesson.Random_Id);
                dbManager.AddParameters(4, "@FileName", _plVideoLesson.FileName);
                dbManager.AddParameters(5, "@VideoGroup", _plVideoLesson.VideoGroup);
                dbManager.AddParameters(6, "@Duration", _plVideoLesson.Duration);
                dbManager.AddParameters(7, "@hashed_Id", _plVideoLesson.hashed_Id);
                dbManager.AddParameters(8, "@thumbnail", _plVideoLesson.thumbnail);

                dbManager.AddParameters(9, "@VideoLink", _plVideoLesson.VideoLink);

                // Unlike SaveVideoLessonAsLink, which returns a count, this returns the
                // procedure's DataSet. On an exception the DataSet is empty.
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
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
        /// Clears the promo video by course id alone. It returns the affected-row count, or 0 on an
        /// exception.
        /// </summary>
        public int RemovePromoVideo(int courseid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "RemovePromoVideo");
                dbManager.AddParameters(1, "@Course_Id", courseid);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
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

        public DataSet SaveVideoLesson(int courseid, int video_id, string video_title, string file_randomid, string file_extension)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(6);

                dbManager.AddParameters(0, "@ActionName", "SaveVideoLesson");
                dbManager.AddParameters(1, "@Course_Id", courseid);
                dbManager.AddParameters(2, "@Title", video_title);
                dbManager.AddParameters(3, "@Random_Id", file_randomid);
                dbManager.AddParameters(4, "@VideoType", file_extension);
                dbManager.AddParameters(5, "@Video_Id", video_id);

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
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

        public int DeleteVideoLesson(int video_id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "DeleteVideoLesson");
                dbManager.AddParameters(1, "@Video_Id", video_id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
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
        /// Reads from Welbefen_CourseViews, while GetVideoDetail for the same id reads from
        /// Welbefen_ManageVideoLessons.
        /// </summary>
        public DataSet GetVideoHashIdList(int video_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetVideoHashIdList");
                dbManager.AddParameters(1, "@Video_Id", video_Id);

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

        public DataSet GetVideoDetail(int video_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetVideoDetail");
                dbManager.AddParameters(1, "@Video_Id", video_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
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


        public int Approval_Status(int courseid, int Approval_Status)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", "UpdateApprovalStatus");
                dbManager.AddParameters(1, "@Course_Id", courseid);
                dbManager.AddParameters(2, "@ApprovalStatus", Approval_Status);

                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourses");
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
        /// Goes to Welbefen_ManageCourses, not to the video lessons procedure used by the other
        /// lesson reads.
        /// </summary>
        public DataSet GetVideosLessons(int Course_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetVideosLessons");
                dbManager.AddParameters(1, "@Course_Id", Course_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourses");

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
        /// Returns only the first table of the result. If the procedure yields no table, Tables[0]
        /// throws and the bare catch turns that into null, so callers get null both for errors and
        /// for a result with no tables.
        /// </summary>
        public DataTable GetCartCourseDetails(int CourseId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetCartDetails");
                dbManager.AddParameters(1, "@Course_Id", CourseId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews").Tables[0];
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
        /// Adds a user-course pair to the wishlist. RemoveWishlist below sends the same two ids
        /// under the action RemoveWishlist. Both return the affected-row count, or 0 on an
        /// exception.
        /// </summary>
        public int InsertWishlist(int user_Id, int course_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "InsertWishlist");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                dbManager.AddParameters(2, "@Course_Id", course_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourses");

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

        public int RemoveWishlist(int user_Id, int course_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "RemoveWishlist");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                dbManager.AddParameters(2, "@Course_Id", course_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourses");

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
        /// Reads wishlist data for one user-course pair and returns its DataSet, or an empty one on
        /// failure. GetMyWishlist below reads by user alone.
        /// </summary>
        public DataSet Wishlist(int user_Id, int course_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "Wishlist");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                dbManager.AddParameters(2, "@Course_Id", course_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourses");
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

        public DataSet GetMyWishlist(int User_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetMyWishlist");
                dbManager.AddParameters(1, "@User_Id", User_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourses");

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

        public int CourseStartedStatus(int course_Id, int user_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "CourseStartedStatus");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                dbManager.AddParameters(2, "@Course_Id", course_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourses");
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

        public int CourseCompletedStatus(int course_Id, int user_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "CourseCompletedStatus");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                dbManager.AddParameters(2, "@Course_Id", course_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourses");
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
        public int UpdateCourseProposal(PLCourseProposal CourseProposalPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(9);
                dbManager.AddParameters(0, "@ActionName", "UpdateCourseProposal");
                dbManager.AddParameters(1, "@Title", CourseProposalPLObj.CourseName);
                dbManager.AddParameters(2, "@CourseDescription", CourseProposalPLObj.CourseDescription);
                dbManager.AddParameters(3, "@Category_Id", CourseProposalPLObj.CategoryId);
                dbManager.AddParameters(4, "@TicketPrice", CourseProposalPLObj.Price);
                dbManager.AddParameters(5, "@User_Id", CourseProposalPLObj.User_Id);
                dbManager.AddParameters(6, "@Language", CourseProposalPLObj.Language);
                dbManager.AddParameters(7, "@ApprovalStatus", CourseProposalPLObj.Approvalstatus);
                dbManager.AddParameters(8, "@Course_Id", CourseProposalPLObj.CourseId);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourses");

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


    }
}
