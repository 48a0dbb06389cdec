/*
 * Reads and writes course reviews and ratings through the single stored procedure
 * Welbefen_ManageCourseReviews, choosing the operation by @ActionName. Each method opens the
 * shared dbManager, fills a parameter list sized exactly by CreateParameters, executes once and
 * disposes the manager in finally. Exceptions become an empty DataSet or 0. The three review reads
 * send the same nine PLCourseReview fields, paging included, and differ only in their action name.
 * The rating methods take plain arguments instead.
 */
using System;
using DBMaster;
using System.Data.SqlTypes;
using ZennoRio.classes;
using System.Data;
using System.Data.Sql;
using System.Configuration;

namespace DLWelbefen.classes
{
    public class DLCourseReview
    {
        /// <summary>
        /// Built once by the constructor and reused by every method, each of which opens it and
        /// disposes it in finally.
        /// </summary>
        private IDBManager dbManager = null;
        public DLCourseReview()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            // A missing "WelbefenDBConn" entry makes the indexer return null, so construction
            // throws a NullReferenceException here instead of inside a query.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.ToString();
        }

        /// <summary>
        /// Sends every field of the PL object, including fields a read may not use. Unset
        /// properties still go out with whatever values the object holds.
        /// </summary>
        public DataSet GetCourseReviews(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(9);
                dbManager.AddParameters(0, "@ActionName", "GetCourseReviews");
                dbManager.AddParameters(1, "@CourseReview_Id", CourseReviewPLObj.CourseReview_Id);
                dbManager.AddParameters(2, "@ReviewDescription", CourseReviewPLObj.ReviewDescription);
                dbManager.AddParameters(3, "@RatingStar", CourseReviewPLObj.RatingStar);
                dbManager.AddParameters(4, "@Course_Id", CourseReviewPLObj.Course_Id);
                dbManager.AddParameters(5, "@User_Id", CourseReviewPLObj.User_Id);
                dbManager.AddParameters(6, "@ApprovalStatus", CourseReviewPLObj.ApprovalStatus);
                dbManager.AddParameters(7, "@PageIndex", CourseReviewPLObj.PageIndex);
                // PageIndex and PageSize pass straight through with no checks here, so 0 or
                // negative values reach the procedure unchanged.
                dbManager.AddParameters(8, "@PageSize", CourseReviewPLObj.PageSize);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourseReviews");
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

        public DataSet GetTop6CourseReviews(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(9);
                dbManager.AddParameters(0, "@ActionName", "GetTop6CourseReviews");
                dbManager.AddParameters(1, "@CourseReview_Id", CourseReviewPLObj.CourseReview_Id);
                dbManager.AddParameters(2, "@ReviewDescription", CourseReviewPLObj.ReviewDescription);
                dbManager.AddParameters(3, "@RatingStar", CourseReviewPLObj.RatingStar);
                dbManager.AddParameters(4, "@Course_Id", CourseReviewPLObj.Course_Id);
                dbManager.AddParameters(5, "@User_Id", CourseReviewPLObj.User_Id);
                dbManager.AddParameters(6, "@ApprovalStatus", CourseReviewPLObj.ApprovalStatus);
                dbManager.AddParameters(7, "@PageIndex", CourseReviewPLObj.PageIndex);
                dbManager.AddParameters(8, "@PageSize", CourseReviewPLObj.PageSize);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourseReviews");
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

        public DataSet GetAllCourseReviews(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(9);
                dbManager.AddParameters(0, "@ActionName", "GetAllCourseReviews");
                dbManager.AddParameters(1, "@CourseReview_Id", CourseReviewPLObj.CourseReview_Id);
                dbManager.AddParameters(2, "@ReviewDescription", CourseReviewPLObj.ReviewDescription);
                dbManager.AddParameters(3, "@RatingStar", CourseReviewPLObj.RatingStar);
                dbManager.AddParameters(4, "@Course_Id", CourseReviewPLObj.Course_Id);
                dbManager.AddParameters(5, "@User_Id", CourseReviewPLObj.User_Id);
                dbManager.AddParameters(6, "@ApprovalStatus", CourseReviewPLObj.ApprovalStatus);
                dbManager.AddParameters(7, "@PageIndex", CourseReviewPLObj.PageIndex);
                dbManager.AddParameters(8, "@PageSize", CourseReviewPLObj.PageSize);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCourseReviews");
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
        /// Sends seven values, the read set without PageIndex and PageSize. It returns the
        /// ExecuteNonQuery count, or 0 on an exception.
        /// </summary>
        public int SaveCourseReview(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(7);
                dbManager.AddParameters(0, "@ActionName", "SaveCourseReview");
                dbManager.AddParameters(1, "@CourseReview_Id", CourseReviewPLObj.CourseReview_Id);
                dbManager.AddParameters(2, "@ReviewDescription", CourseReviewPLObj.ReviewDescription);
                dbManager.AddParameters(3, "@RatingStar", CourseReviewPLObj.RatingStar);
                dbManager.AddParameters(4, "@Course_Id", CourseReviewPLObj.Course_Id);
                dbManager.AddParameters(5, "@User_Id", CourseReviewPLObj.User_Id);
                dbManager.AddParameters(6, "@ApprovalStatus", CourseReviewPLObj.ApprovalStatus);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourseReviews");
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
        /// Updates one review, identified by CourseReview_Id, and sends the ApprovedDate taken from
        /// the PL object. The date is not set here, so the caller must fill it in.
        /// </summary>
        public int SetApprovalStatus(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "SetApprovalStatus");
                dbManager.AddParameters(1, "@CourseReview_Id", CourseReviewPLObj.CourseReview_Id);
                dbManager.AddParameters(2, "@ApprovalStatus", CourseReviewPLObj.ApprovalStatus);
                dbManager.AddParameters(3, "@ApprovedDate", CourseReviewPLObj.ApprovedDate);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourseReviews");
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
        /// Reads one scalar and parses its text as an int. A result of 4 gives 4; a non-numeric
        /// value leaves count at 0; a null scalar makes ToString throw, and the catch also turns
        /// that into 0.
        /// </summary>
        public int GetRatingInfo(int user_id, int course_id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "GetRatingInfo");
                dbManager.AddParameters(1, "@User_Id", user_id);
                dbManager.AddParameters(2, "@Course_Id", course_id);
                int count = 0;
                int.TryParse(dbManager.ExecuteScalar(CommandType.StoredProcedure, "Welbefen_ManageCourseReviews").ToString(), out count);
                return count;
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

        public int SaveRatingInfo(int user_id, int course_id, int rating_count, string comment_text)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(6);

                dbManager.AddParameters(0, "@ActionName", "SaveRatingInfo");
                dbManager.AddParameters(1, "@ReviewDescription", comment_text);
                dbManager.AddParameters(2, "@RatingStar", rating_count);
                dbManager.AddParameters(3, "@User_Id", user_id);
                dbManager.AddParameters(4, "@Course_Id", course_id);
                dbManager.AddParameters(5, "@ApprovalStatus", 0);

                int i = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourseReviews");
                // On success the caller gets back the rating it sent; for example, rating_count 4
                // with one affected row returns 4. A count of 0 or less is returned as is, so a
                // successful rating of 0 looks the same as no rows.
                if (i > 0)
                {
                    return rating_count;
                }

                return i;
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
