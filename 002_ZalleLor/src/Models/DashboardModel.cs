/*
 * Groups what a publisher dashboard shows: totals and report figures, pending subscription
 * approvals, role and post pairings, and student exam summaries. PublisherDashBoardModel carries
 * these parts together with rights, dates and a message. The remaining types are row shapes for
 * its lists, plus AccessModel, which pairs a class and access code with publisher and current-user
 * details. None of the types hold logic, so every value and the agreement between them come from
 * the code that fills them.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace ZalleLor.Models
{
    #region DashBoardList

    public class PublisherDashBoardModel
    {
        public PageRightsModel PageRights { get; set; }
        public DashboardListOverview DashboardOverview { get; set; }
        public List<DashboardSubsrciptionApproval> DashboardApproval { get; set; }
        public List<DashboardRoles> DashboardMyRole { get; set; }
        public List<DashboardPostContent> DashboardPostContent { get; set; }
        public string Dates { get; set; }
        public string Message { get; set; }
        public string MessageType { get; set; }
        /// <summary>
        /// Nullable, so it has three states, and null is distinct from false.
        /// </summary>
        public bool? IsRoleId { get; set; }
        public int QuizId { get; set; }

        public List<Models.StudentExamOverviewModel> ListStudentExamOverview { get; set; }
        public List<Models.StudentExamOverviewModel> ListStudentExamOverviewByQuiz { get; set; }
        public List<Models.NewStudent> ListNewStudent { get; set; }
        public List<Models.QuizListModel> ListQuiz { get; set; }
    }

    public class DashboardListOverview
    {
        public int TotalQuizzes { get; set; }
        /// <summary>
        /// A list of classes rather than a count like the other totals, so its size gives the class
        /// total.
        /// </summary>
        public List<Classes> TotalClasses { get; set; }
        public int TotalContent { get; set; }
        public int TotalStudents { get; set; }

        public int TotalMultipleChoice { get; set; }
        public int TotalMatching { get; set; }
        public int TotalFillintheBlank { get; set; }
        public int TotalTrueFalse { get; set; }

        /// <summary>
        /// The int reports and the decimal reports below are set separately, and nothing here keeps
        /// each pair in agreement.
        /// </summary>
        public int PassReport { get; set; }
        public int FailReport { get; set; }
        public int InCompleteReport { get; set; }       

        public decimal dPassReport { get; set; }
        public decimal dFailReport { get; set; }
        public decimal dInCompleteReport { get; set; }
    }

    public class DashboardRoles
    {
        public Users UserForm { get; set; }
        public Roles RoleForm { get; set; }
    }

    public class DashboardPostContent
    {
        public Users UserForm { get; set; }
        public Classes ClassForm { get; set; }
    }

    public class DashboardSubsrciptionApproval
    {
        /// <summary>
        /// One pending subscription row: the requester's name, the subscription id to act on and
        /// the class name.
        /// </summary>
        public string RequestedName { get; set; }
        public int ClassSubId { get; set; }
        public string ClassName { get; set; }
    }

    #endregion

    public class StudentExamOverviewModel
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public int ExamTaken { get; set; }
        public int ExamOutstanding { get; set; }

        public int ExamReTaken { get; set; }
        public int ExamMaxAttempt { get; set; }
        public int ExamAverageScore { get; set; }

    }
    public class NewStudent
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string Email { get; set; }

    }
    /// <summary>
    /// Holds both the publisher's and the current user's first and last names separately, so
    /// neither is derived from DisplayName.
    /// </summary>
    public class AccessModel
    {
        public string AccessCode { get; set; }
        public int ClassId { get; set; }
        public int CurrentUserId { get; set; }
        public string DisplayName { get; set; }
        public string PublisherUser_FirstName { get; set; }
        public string PublisherUser_LastName { get; set; }
        public string CurrentUser_FirstName { get; set; }
        public string CurrentUser_LastName { get; set; }
        public int RoleId { get; set; }
        public int PublisherUserId { get; set; }
        public string PublisherCompanyLogo { get; set; }
    }
}
