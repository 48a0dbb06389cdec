/*
 * Gives the admin pages one object over DLAdmin: every method forwards its arguments unchanged and
 * returns the DLAdmin result as it comes, so paging, filtering and error handling all live there.
 * The only choice made here is in RefundHistory, which turns the report's filter word into a query
 * name and a parameter name before calling DLAdmin.
 */
using System;
using System.Data;
using ZennoRio.classes;
using DLWelbefen.classes;

namespace BLWelbefen.classes
{
    /// <summary>
    /// The administrator's calls, each passed to the DLAdmin method of the same name. DLAdmin catches
    /// its own errors and returns null (0 for counts).
    /// </summary>
    public class BLAdmin
    {
        /// <summary>
        /// One DLAdmin per BLAdmin, created with it and shared by every call on that instance;
        /// BLAdmin keeps no other state.
        /// </summary>
        DLAdmin AdminDLObj = new DLAdmin();

        public DataSet Get_New_Courses(string ActionName)
        {
            return AdminDLObj.Get_New_Courses(ActionName);
        }

        /// <summary>
        /// PageIndex and PageSize are not checked here, so zero or negative values reach DLAdmin as
        /// given; the same holds for every paged method below.
        /// </summary>
        public DataSet Get_CoursesPageWise(string ActionName, int PageIndex, int PageSize)
        {
            return AdminDLObj.Get_CoursesPageWise(ActionName, PageIndex, PageSize);
        }

        public DataSet Get_SearchPageWise(string ActionName, int PageIndex, int PageSize)
        {
            return AdminDLObj.Get_SearchPageWise(ActionName, PageIndex, PageSize);
        }

        public DataSet GetPendingVideos(int PageIndex, int PageSize)
        {
            return AdminDLObj.GetPendingVideos(PageIndex, PageSize);
        }

        public DataSet GetApprovedCourses(int PageIndex, int PageSize)
        {
            return AdminDLObj.GetApprovedCourses(PageIndex, PageSize);
        }

        public DataSet PaymentHistory()
        {
            return AdminDLObj.PaymentHistory();
        }

        public DataSet PaymentHistoryByCourse(int courseId)
        {
            return AdminDLObj.PaymentHistoryByCourse(courseId);
        }

        public DataSet PaymentHistoryByTeacher(int teacherId)
        {
            return AdminDLObj.PaymentHistoryByTeacher(teacherId);
        }

        /// <summary>
        /// The four user-feedback lists and the four teacher-feedback lists below differ only in
        /// which DLAdmin query they call, each passing the same PageIndex and PageSize pair.
        /// </summary>
        public DataSet UsersFeedbackForApproval(int PageIndex, int PageSize)
        {
            return AdminDLObj.UsersFeedbackForApproval(PageIndex, PageSize);
        }

        public DataSet UsersFeedbackForApprovalRejected(int PageIndex, int PageSize)
        {
            return AdminDLObj.UsersFeedbackForApprovalRejected(PageIndex, PageSize);
        }

        public DataSet UsersFeedbackForApprovallist(int PageIndex, int PageSize)
        {
            return AdminDLObj.UsersFeedbackForApprovallist(PageIndex, PageSize);
        }

        public DataSet UsersFeedbackForRejected(int PageIndex, int PageSize)
        {
            return AdminDLObj.UsersFeedbackForRejected(PageIndex, PageSize);
        }

        /// <summary>
        /// The count from DLAdmin comes back untouched, so a caller sees 0 both when the call fails
        /// and when DLAdmin itself reports 0.
        /// </summary>
        public int SetApprovalStatus(int id, int status)
        {
            return AdminDLObj.SetApprovalStatus(id, status);
        }

        /// <summary>
        /// Same as SetApprovalStatus, with an isactive value passed alongside the status.
        /// </summary>
        public int SetApprovalStatusforrejected(int id, int status, int isactive)
        {
            return AdminDLObj.SetApprovalStatusforrejected(id, status, isactive);
        }

        public DataSet getuserfeedback(int id)
        {
            return AdminDLObj.getuserfeedback(id);
        }

        public DataSet GetCourseReviewsapprovedrejected(PLCourseReview CourseReviewPLObj)
        {
            return AdminDLObj.GetCourseReviewsapprovedrejected(CourseReviewPLObj);
        }

        public DataSet TeachersFeedbackForApproval(int PageIndex, int PageSize)
        {
            return AdminDLObj.TeachersFeedbackForApproval(PageIndex, PageSize);
        }

        public DataSet TeachersFeedbackForApprovalRejected(int PageIndex, int PageSize)
        {
            return AdminDLObj.TeachersFeedbackForApprovalRejected(PageIndex, PageSize);
        }

        public DataSet TeacherFeedbackForApprovallist(int PageIndex, int PageSize)
        {
            return AdminDLObj.TeacherFeedbackForApprovallist(PageIndex, PageSize);
        }

        public DataSet TeacherFeedbackForRejected(int PageIndex, int PageSize)
        {
            return AdminDLObj.TeacherFeedbackForRejected(PageIndex, PageSize);
        }

        public DataSet Getallregisteredusers(int PageIndex, int PageSize)
        {
            return AdminDLObj.Getallregisteredusers(PageIndex, PageSize);
        }

        public DataSet Getaregistereduser(int user)
        {
            return AdminDLObj.Getaregistereduser(user);
        }

        public DataSet Getaregisteredusercourse(int PageIndex, int PageSize, int userid)
        {
            return AdminDLObj.Getaregisteredusercourse(PageIndex, PageSize, userid);
        }

        public DataSet UsersEnrollCourseList()
        {
            return AdminDLObj.UsersEnrollCourseList();
        }

        /// <summary>
        /// Unlike its neighbours this one yields a DataTable, not a DataSet, straight from DLAdmin.
        /// </summary>
        public DataTable GetSubscribedUsers(int CourseId)
        {
            return AdminDLObj.GetSubscribedUsers(CourseId);
        }

        /// <summary>
        /// RefundAmount arrives as a string and is passed on without parsing, so any number format
        /// is DLAdmin's to accept or refuse.
        /// </summary>
        public int SaveRefundDetails(string RefundAmount, string ModeOfPayment, string RefundPayRefNo, string RefundComments, DateTime RefundDate, int UserId, int CourseId)
        {
            return AdminDLObj.SaveRefundDetails(RefundAmount, ModeOfPayment, RefundPayRefNo, RefundComments, RefundDate, UserId, CourseId);
        }

        public DataSet GetRefundDetailsForEdit(int PaymentHistoryId)
        {
            return AdminDLObj.GetRefundDetailsForEdit(PaymentHistoryId);
        }

        /// <summary>
        /// Nothing comes back, so a caller cannot tell from this method whether the row was
        /// removed.
        /// </summary>
        public void DeleteRefundDetails(int PaymentHistoryId)
        {
            AdminDLObj.DeleteRefundDetails(PaymentHistoryId);
        }

        public DataSet Getadminemailforemail()
        {
            return AdminDLObj.Getadminemailforemail();
        }

        /// <summary>
        /// The refund list by the revenue report's filter: "none" (all), "course" or "teacher".
        /// </summary>
        public DataSet RefundHistory(string filterType, int id)
        {
            // The comparisons are exact and case-sensitive: RefundHistory("course", 7) calls
            // DLAdmin with RefundHistoryByCourse, @Course_Id and 7, while "Course" falls through
            // to the full list.
            if (filterType == "course")
                return AdminDLObj.RefundHistory("RefundHistoryByCourse", "@Course_Id", id);
            if (filterType == "teacher")
                return AdminDLObj.RefundHistory("RefundHistoryByTeacher", "@User_Id", id);
            // Any other filter, including "none" and null, gets the unfiltered list, and id is not
            // used.
            return AdminDLObj.RefundHistory();
        }

        /// <summary>
        /// One page of a course's refunds (filter "coursewithpage"); each row carries RecordCount.
        /// </summary>
        public DataSet RefundHistory(string filterType, int id, int pageIndex, int pageSize)
        {
            // filterType is not read here; every call goes to the paged course query with id as
            // @Course_Id, whatever filter word is given.
            return AdminDLObj.RefundHistory("RefundHistoryByCoursePaged", "@Course_Id", id, pageIndex, pageSize);
        }

        /// <summary>
        /// The admin whose e-mail and password match (AdminLogin); null when the call fails.
        /// </summary>
        public DataSet GetAdminDetails(PLAdmin AdminPLObj)
        {
            return AdminDLObj.GetAdminDetails(AdminPLObj);
        }

        public DataSet GetAdminEmailInfo(string adminemail)
        {
            return AdminDLObj.GetAdminEmailInfo(adminemail);
        }

        public int Adminchangepassword(string adminpwd, int adminuserid)
        {
            return AdminDLObj.Adminchangepassword(adminpwd, adminuserid);
        }

        /// <summary>
        /// The nested PLPaymentSettings object and the admin's id go to DLAdmin together, and its
        /// DataSet comes back untouched.
        /// </summary>
        public DataSet InsertorUpdatePaymentSettingsInfo(PLAdmin.PLPaymentSettings AdminPLObj, int Admin_UserId)
        {
            return AdminDLObj.InsertorUpdatePaymentSettingsInfo(AdminPLObj, Admin_UserId);
        }

        public DataSet paymentsetngsInfoaccountcheck(int Admin_UserId)
        {
            return AdminDLObj.paymentsetngsInfoaccountcheck(Admin_UserId);
        }

        public DataSet Activecount()
        {
            return AdminDLObj.Activecount();
        }

        public DataSet TeacherActivecount()
        {
            return AdminDLObj.TeacherActivecount();
        }

        /// <summary>
        /// isactive is the int flag DLAdmin stores for the feedback row; no range is enforced here,
        /// so any int passes through.
        /// </summary>
        public int updateactivestatus(int feedbackid, int isactive)
        {
            return AdminDLObj.updateactivestatus(feedbackid, isactive);
        }

        public DataSet WelcomeEmailActivecount()
        {
            return AdminDLObj.WelcomeEmailActivecount();
        }

        /// <summary>
        /// As with updateactivestatus, isactive goes through unchecked, here keyed by Course_Id
        /// rather than a feedback id.
        /// </summary>
        public int updateWelcomeEmailactivestatus(int Course_Id, int isactive)
        {
            return AdminDLObj.updateWelcomeEmailactivestatus(Course_Id, isactive);
        }

        /// <summary>
        /// The paid amount comes back as a string, not a number, exactly as DLAdmin gives it.
        /// </summary>
        public string GetPaidAmount(int CourseId, int UserId)
        {
            return AdminDLObj.GetPaidAmount(CourseId, UserId);
        }
    }
}
