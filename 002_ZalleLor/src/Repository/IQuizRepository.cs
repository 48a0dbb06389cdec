/*
 * Declares quiz storage and lookup, listings by publisher, dashboard queries, and handling of
 * class subscription approvals. A parameterless Save member sits beside the void insert, update
 * and delete members.
 */
using ZalleLor.Models;
using System.Collections.Generic;
namespace ZalleLor.Repository
{
    public interface IQuizRepository
    {
        Quizzes GetQuiz(string QuizName, int UserId);
        Quizzes GetQuizbyId(int QuizId);
        void InsertQuiz(Quizzes Quiz);
        void UpdateQuiz(Quizzes Quiz);
        bool DeleteQuiz(int QuizId);
        List<Questions> GetQuestions(int QuizId);
        IEnumerable<QuizListModel> GetAllQuiz(int publisherId);
        IEnumerable<QuizListModel> GetQuizList(int publisherId);
        List<Quizzes> GetPublishedQuizzes(int publisherId);

        //dashboard
        List<DashboardListOverview> DashboardOverview(int PublisherId, string FromDate, string ToDate);
        /// <summary>
        /// Approval rows are read per publisher; the single-subscription members below work on one
        /// subscription by its ClsSubId.
        /// </summary>
        List<DashboardSubsrciptionApproval> DashboardApprval(int PublisherId);
        ClassSubscription GetClsSubbyId(int ClsSubId);
        void UpdateClsSub(ClassSubscription ClsSub);
        void DeleteClassSubId(int ClsSubId);

        /// <summary>
        /// Declared separately from the void members above.
        /// </summary>
        void Save();

    }
}
