/*
 * Wraps DLCourseReview for course reviews and ratings. Review queries and saves take a
 * PLCourseReview object that carries their parameters, while the rating methods take plain user
 * and course ids. Each method creates a new DLCourseReview in the shared field, returns its
 * result, and nulls the field afterwards. An exception yields an empty DataSet for queries and 0
 * for int methods.
 */
using System;
using System.Data;
using ZennoRio.classes;
using DLWelbefen.classes;

namespace BLWelbefen.classes
{
    public class BLCourseReview
    {
        /// <summary>
        /// Null outside a call; each method assigns it before use.
        /// </summary>
        DLCourseReview CourseReviewDLObj = null;

        public BLCourseReview()
        { 

        }

        /// <summary>
        /// The same PLCourseReview reference is passed on, so if the data layer changes its fields,
        /// the caller sees those changes.
        /// </summary>
        public DataSet GetCourseReviews(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                CourseReviewDLObj = new DLCourseReview();
                return CourseReviewDLObj.GetCourseReviews(CourseReviewPLObj);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseReviewDLObj = null;
            }
        }

        
        /// <summary>
        /// Any limit implied by the name is not applied here; this method only forwards the
        /// request.
        /// </summary>
        public DataSet GetTop6CourseReviews(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                CourseReviewDLObj = new DLCourseReview();
                return CourseReviewDLObj.GetTop6CourseReviews(CourseReviewPLObj);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseReviewDLObj = null;
            }
        }


        public DataSet GetAllCourseReviews(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                CourseReviewDLObj = new DLCourseReview();
                return CourseReviewDLObj.GetAllCourseReviews(CourseReviewPLObj);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseReviewDLObj = null;
            }
        }

        /// <summary>
        /// Saves the review described by the caller's PLCourseReview; 0 on any exception.
        /// </summary>
        public int SaveCourseReview(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                CourseReviewDLObj = new DLCourseReview();
                return CourseReviewDLObj.SaveCourseReview(CourseReviewPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseReviewDLObj = null;
            }
        }

        /// <summary>
        /// Updates approval through the data layer using whatever fields the caller filled in on
        /// the PLCourseReview; nothing is checked here.
        /// </summary>
        public int SetApprovalStatus(PLCourseReview CourseReviewPLObj)
        {
            try
            {
                CourseReviewDLObj = new DLCourseReview();
                return CourseReviewDLObj.SetApprovalStatus(CourseReviewPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseReviewDLObj = null;
            }
        }

        /// <summary>
        /// Returns an int rating for the user and course; 0 also comes back when the lookup throws,
        /// so 0 covers both a stored zero and a failure.
        /// </summary>
        public int GetRatingInfo(int user_id, int course_id)
        {
            try
            {
                CourseReviewDLObj = new DLCourseReview();
                return CourseReviewDLObj.GetRatingInfo(user_id,course_id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseReviewDLObj = null;
            }
        }

        /// <summary>
        /// Saves rating_count and comment_text as given; the range of rating_count is not checked
        /// here.
        /// </summary>
        public int SaveRatingInfo(int user_id, int course_id, int rating_count, string comment_text)
        {
            try
            {
                CourseReviewDLObj = new DLCourseReview();
                return CourseReviewDLObj.SaveRatingInfo(user_id, course_id, rating_count,comment_text);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseReviewDLObj = null;
            }
        }
    }
}
