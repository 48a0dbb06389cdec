/*
 * Carries one course review's id, text, star rating, user and course ids, approval status and
 * approval date, plus PageIndex and PageSize for listing reviews in pages. The fields are
 * protected, so subclasses can read them directly, and several start with explicit defaults
 * instead of zero or null.
 */
using System;

namespace ZennoRio.classes
{
    public class PLCourseReview
    {
        /// <summary>
        /// Both the review id and approvalStatus start at -1 rather than 0, so an instance whose
        /// values were never assigned reads -1 for them.
        /// </summary>
        protected int _courseReview_Id = -1;
        /// <summary>
        /// reviewDescription starts as string.Empty, so reading it on a fresh instance returns an
        /// empty string, not null.
        /// </summary>
        protected string reviewDescription = string.Empty;
        protected int ratingStar = 0;
        protected int user_Id = 0;
        protected int course_Id = 0;      
        protected int approvalStatus = -1;
        /// <summary>
        /// _approvedDate has no initializer, so it reads DateTime.MinValue until set.
        /// </summary>
        protected DateTime _approvedDate;
        /// <summary>
        /// Paging defaults to page 1 with a size of 100, and nothing here checks that either value
        /// stays positive.
        /// </summary>
        protected int pageIndex = 1;
        protected int pageSize = 100;

        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }

        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }

        public int ApprovalStatus
        {
            get { return approvalStatus; }
            set { approvalStatus = value; }
        }
        
        public int Course_Id
        {
            get { return course_Id; }
            set { course_Id = value; }
        }

        public int User_Id
        {
            get { return user_Id; }
            set { user_Id = value; }
        }

        public int RatingStar
        {
            get { return ratingStar; }
            set { ratingStar = value; }
        }

        public string ReviewDescription
        {
            get { return reviewDescription; }
            set { reviewDescription = value; }
        }

        public int CourseReview_Id
        {
            get { return _courseReview_Id; }
            set { _courseReview_Id = value; }
        }

        public DateTime ApprovedDate
        {
            get { return _approvedDate; }
            set { _approvedDate = value; }
        }
    }
}
