/*
 * Lists a publisher's linked users and builds reports on its quizzes and classes. Most user
 * lookups go through RefUserList, a query over the RefUsers links from a publisher (parent) to a
 * user (child) with the link's role. It stays an IQueryable, so each caller's filters and sorting
 * run in the same database query. The exam overview loads the publisher's quiz reports once,
 * narrows them by date in memory and tallies them per student. The subscriber and content methods
 * load rows, then group or match them in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalleLor.Models;

namespace ZalleLor.DAL
{
    public partial class UsersRepository
    {
        /// <summary>
        /// The users a publisher has linked in RefUsers under a role of the given role group, with the role.
        /// </summary>
        private IQueryable<UserListModel> RefUserList(int publisherUserId, string roleGroup = null)
        {
            // The inner joins leave out links whose user or role is gone, and a null roleGroup
            // keeps every role. CreatedDate is when the link was made, unlike in GetUserbyId.
            return from r in sqldbcontext.RefUsers
                   join u in sqldbcontext.Users on r.ChildUserId equals u.UserId
                   join role in sqldbcontext.Roles on r.RoleId equals role.RoleId
                   where r.ParentUserId == publisherUserId && (roleGroup == null || role.RoleGroup == roleGroup)
                   select new UserListModel()
                   {
                       UserId = u.UserId,
                       Email = u.Email,
                       Password = u.Password,
                       FirstName = u.FirstName,
                       LastName = u.LastName,
                       CompanyName = u.CompanyName,
                       CompanyLogo = u.CompanyLogo,
                       CreatedDate = r.CreatedDate,
                       RefUserId = r.RefUserId,
                       ParentUserId = r.ParentUserId,
                       ChildUserId = r.ChildUserId,
                       RoleId = r.RoleId,
                       RoleName = role.RoleName
                   };
        }

        public IEnumerable<UserListModel> GetUserList(int publisherUserId, string roleGroup)
        {
            return RefUserList(publisherUserId, roleGroup).OrderBy(u => u.Email).ToList();
        }

        public IEnumerable<UserListModel> GetUsersSearchResults(int accessAccountId, string searchquery, int roleId)
        {
            // The three text tests are ORed, so a match in email, first name or last name is
            // enough; the role filter below is ANDed on top.
            var users = RefUserList(accessAccountId).Where(u => u.Email.Contains(searchquery) || u.FirstName.Contains(searchquery) || u.LastName.Contains(searchquery));
            // A role id narrows the search to that role; 0 searches all the publisher's users.
            if (roleId > 0) users = users.Where(u => u.RoleId == roleId);
            return users.OrderBy(u => u.Email).ToList();
        }

        public UserListModel GetUserbyId(int id)
        {
            // Reads Users directly, with no link or publisher check, so any existing id is
            // returned. The role fields stay unset, and an unknown id gives null.
            return sqldbcontext.Users.Where(u => u.UserId == id).Select(u => new UserListModel()
            {
                UserId = u.UserId,
                Email = u.Email,
                Password = u.Password,
                FirstName = u.FirstName,
                LastName = u.LastName,
                CompanyName = u.CompanyName,
                CompanyLogo = u.CompanyLogo,
                CreatedDate = u.CreatedDate
            }).FirstOrDefault();
        }

        public UserListModel GetUsersbyIdandcurrentuserid(int id, int cid, int rid)
        {
            // Here id is the linked user, cid the publisher and rid the role. The result is null
            // unless that user is linked to that publisher under exactly that role.
            return RefUserList(cid).Where(u => u.UserId == id && u.RoleId == rid).FirstOrDefault();
        }

        public UserListModel GetUserListonEmailAdmin(int publisherUserId, UserModel model)
        {
            // This lookup and the next split a publisher's users by role id 3: this one takes
            // every role but 3, the next only 3. The email must match exactly, and model.User must
            // be set, since its Email is read to build the filter.
            return RefUserList(publisherUserId).Where(u => u.Email == model.User.Email && u.RoleId != 3).FirstOrDefault();
        }

        public UserListModel GetUserListonEmailStudent(int publisherUserId, UserModel model)
        {
            return RefUserList(publisherUserId).Where(u => u.Email == model.User.Email && u.RoleId == 3).FirstOrDefault();
        }

        public IEnumerable<UserListModel> GetUsersbyRole(int publisherUserId, int roleId)
        {
            return RefUserList(publisherUserId).Where(u => u.RoleId == roleId).ToList();
        }

        public IEnumerable<Users> GetAllStudents(int publisherUserId)
        {
            return GetUser(publisherUserId, 3).ToList();
        }

        /// <summary>
        /// Quiz reports of the publisher's quizzes, per candidate, between two dates ("" for all).
        /// </summary>
        private List<QuizReports> PublisherQuizReports(int publisherUserId, int quizId, string FromDate, string ToDate)
        {
            // A quizId of 0 takes reports for all the publisher's quizzes. Every matching report
            // is loaded before the date filter.
            var reports = from q in sqldbcontext.Quizzes
                          join r in sqldbcontext.QuizReports on q.QuizId equals r.QuizId
                          where q.PublisherUserId == publisherUserId && (quizId == 0 || q.QuizId == quizId)
                          select r;
            List<QuizReports> list = reports.ToList();
            // The range applies only when both dates are given. The end moves to the next midnight
            // so the whole ToDate day counts: from D to E keeps start times from midnight on D up
            // to, but not including, midnight after E. An unparseable string makes
            // Convert.ToDateTime throw a FormatException.
            if (!string.IsNullOrEmpty(FromDate) && !string.IsNullOrEmpty(ToDate))
            {
                DateTime fromDt = Convert.ToDateTime(FromDate).Date;
                DateTime toDt = Convert.ToDateTime(ToDate).Date.AddDays(1);
                list = list.Where(r => r.QuizStartTime >= fromDt && r.QuizStartTime < toDt).ToList();
            }
            return list;
        }

        private IEnumerable<StudentExamOverviewModel> ExamOverview(int publisherUserId, int quizId, string FromDate, string ToDate)
        {
            List<QuizReports> reports = PublisherQuizReports(publisherUserId, quizId, FromDate, ToDate);
            var quizzes = sqldbcontext.Quizzes.Where(q => q.PublisherUserId == publisherUserId && (quizId == 0 || q.QuizId == quizId)).ToList();
            var students = GetUser(publisherUserId, 3).ToList();
            // Only students that GetUser returns get a row. Example: with 5 quizzes in scope, and
            // reports for quiz A three times and quiz B once, taken is 2, outstanding 3, retaken 2
            // and max attempt 3. Outstanding ignores the date range, and the average counts a null
            // PassedScore as 0 and truncates it to an int.
            return students.Select(s =>
            {
                var mine = reports.Where(r => r.CandidateUserId == s.UserId).ToList();
                var taken = mine.Select(r => r.QuizId).Distinct().Count();
                return new StudentExamOverviewModel()
                {
                    StudentId = s.UserId,
                    StudentName = s.FirstName + " " + s.LastName,
                    ExamTaken = taken,
                    ExamOutstanding = quizzes.Count - taken,
                    ExamReTaken = mine.Count - taken,
                    ExamMaxAttempt = mine.GroupBy(r => r.QuizId).Select(g => g.Count()).DefaultIfEmpty(0).Max(),
                    ExamAverageScore = mine.Count > 0 ? (int)mine.Average(r => r.PassedScore ?? 0) : 0
                };
            }).ToList();
        }

        public IEnumerable<StudentExamOverviewModel> GetStudentExamOverView(int loggedId, string FromDate, string ToDate)
        {
            return ExamOverview(loggedId, 0, FromDate, ToDate);
        }

        public IEnumerable<StudentExamOverviewModel> GetStudentExamOverviewByQuiz(int logged_userId, int quizid, string FromDate, string ToDate)
        {
            return ExamOverview(logged_userId, quizid, FromDate, ToDate);
        }

        /// <summary>
        /// The publishers this user holds a role for, with the role.
        /// </summary>
        public List<DashboardRoles> DashboardRoles(int PublisherId)
        {
            // Reads the links opposite to RefUserList: the given id is the child, and each row
            // gives a parent user and the role it was linked under. The entity pairs are loaded
            // first and wrapped in DashboardRoles in memory.
            return (from r in sqldbcontext.RefUsers
                    join u in sqldbcontext.Users on r.ParentUserId equals u.UserId
                    join role in sqldbcontext.Roles on r.RoleId equals role.RoleId
                    where r.ChildUserId == PublisherId
                    select new { u, role }).ToList()
                    .Select(x => new DashboardRoles() { UserForm = x.u, RoleForm = x.role }).ToList();
        }

        /// <summary>
        /// Readers subscribed to the publisher's classes, with how many of them each one holds.
        /// </summary>
        public List<SubscribersList> SubscribersList(int PublisherId)
        {
            var rows = (from s in sqldbcontext.ClassSubscriptions
                        join c in sqldbcontext.Classes on s.ClassId equals c.ClassId
                        join u in sqldbcontext.Users on s.RequestedUserId equals u.UserId
                        where c.PublisherUserId == PublisherId && s.SubscriptionStatus == 1
                        select new { u, s.ClassId }).ToList();
            // Grouping by user lists each reader once, and the distinct count ignores repeated
            // subscription rows, so rows for classes 1, 1 and 2 give 2.
            return rows.GroupBy(x => x.u.UserId)
                .Select(g => new SubscribersList() { UserForm = g.First().u, SubscribedClassCount = g.Select(x => x.ClassId).Distinct().Count() })
                .ToList();
        }

        public List<SubcribedClasses> SubcribedClasses(int UserId, int PublisherId)
        {
            // Unlike SubscribersList, this reads subscriptions of every status, and each row,
            // duplicates included, gives one entry. The reader's payments are loaded once and
            // matched per class; each entry gets the first match or null.
            var rows = (from s in sqldbcontext.ClassSubscriptions
                        join c in sqldbcontext.Classes on s.ClassId equals c.ClassId
                        where c.PublisherUserId == PublisherId && s.RequestedUserId == UserId
                        select new { c, s }).ToList();
            var payments = sqldbcontext.ClassPayment.Where(p => p.ReaderUserId == UserId).ToList();
            return rows.Select(x => new SubcribedClasses()
            {
                ClassForm = x.c,
                ClassSubscribtion = x.s,
                ClassPaymentForm = payments.Where(p => p.ClassId == x.c.ClassId).FirstOrDefault()
            }).ToList();
        }

        /// <summary>
        /// The contents of a class, each with the student's latest quiz report on its quiz.
        /// </summary>
        public List<SubcribedContentResult> SubcribedContentResult(int ClassId, int StudentId)
        {
            var contents = (from cc in sqldbcontext.ClassContents
                            join c in sqldbcontext.Contents on cc.ContentId equals c.ContentId
                            where cc.ClassId == ClassId
                            select c).ToList();
            // Contents are not filtered by status. Each content gets its quiz's report with the
            // highest QuizReportId. A content with no quiz, or whose quiz the student never took,
            // gets null, and contents that share a quiz share the same report.
            var quizIds = contents.Where(c => c.QuizId != null).Select(c => c.QuizId).ToList();
            var reports = sqldbcontext.QuizReports.Where(r => quizIds.Contains(r.QuizId) && r.CandidateUserId == StudentId).ToList();
            return contents.Select(c => new SubcribedContentResult()
            {
                Content = c,
                QuizRptForm = reports.Where(r => c.QuizId != null && r.QuizId == c.QuizId).OrderByDescending(r => r.QuizReportId).FirstOrDefault()
            }).ToList();
        }
    }
}
