/*
 * Declares the reader-side data operations: class subscriptions, browsing publishers, classes and
 * contents with plain and advanced search, account and password handling, quiz attempts with
 * reports and per-question answer info, and class payments. Most members return lists or single
 * records; one GetAllClass overload fills several collections through ref parameters instead.
 */
using ZalleLor.Models;
using System.Collections.Generic;
using ZalleLor.Utilities;
using System.Web.Mvc;


namespace ZalleLor.Repository
{
    public interface IReaderRepository
    {
        IEnumerable<ClassSubscription> GetSubscribers();
        void InsertSubscriber(ClassSubscription Subscribe);
        /// <summary>
        /// Takes a whole ClassSubscription object even though the parameter is named
        /// SubscriptionId.
        /// </summary>
        void UpdatSuebscriber(ClassSubscription SubscriptionId);

        List<Users> GetUsersOfReaders();
        List<Users> GetAllPublisher();
        List<Users> GetAllPublisherForReader(int currentUserid);
        IEnumerable<ClassSubscription> GetClassSubscription(int ReaderUserId);
        int GetClassSubcriptionCount(int classid);
        string GetPublisherName(int PublisherUserid);
        int SaveClassChanges(ClassSubscription classObj);
        Users GetUserDetails(int id);
        /// <summary>
        /// Returns the user record rather than a success flag.
        /// </summary>
        Users ChangePassword(int userid, string Password);
        string GetPassword(int userid);
        IEnumerable<ReaderContentModel> GetAllClass(int PublisherUserid);
        IEnumerable<Users> userinformation(int userid);
        Users UserAccount(int userid);
        IEnumerable<Users> MyAccount(int id);
        List<QuizReports> GetNumberOfQuizes(int ReaderUserId);
        Quizzes GetQuizzesbyId(int quizid);
        QuizReports GetQizDetails(int ReaderUserId, int quizid);
        IEnumerable<QuestionTypes> GetQuestions();
        List<Questions> GetAllQuestions(int quizid);
        IEnumerable<ReaderContentModel> GetAllClassSearched(string searchtext, int PublisherUserid);
        IEnumerable<ReaderContentModel> GetAllPublisherClassSearched(string searchtext, int PublisherUserid);



        /// <summary>
        /// This overload returns nothing: it writes classes, users, contents and the default
        /// publisher and class names into the caller's ref variables, which C# requires to be
        /// assigned before the call. The classId parameter comes last.
        /// </summary>
        void GetAllClass(int readerUserId, ref List<Classes> listClasses, ref List<Users> listUsers, ref List<ReaderContentModel> listContents, ref string DefaultPublisherName, ref string DefaultClassName, int classId);

        IEnumerable<ContentPages> GetContentPagesDescr(int ContentId);
        int? GetPublisherId(int ContId);

        IEnumerable<ReaderContentModel> GetContents(string searchtext, int loggeduserId);
        IEnumerable<ReaderContentModel> GetClasses(string searchtext);
        IEnumerable<ReaderContentModel> GetClassbyPublisher(string searchtext, int UserId);
        List<Categories> Getallcategories();
        /// <summary>
        /// Every advanced-search filter arrives as a string, including category and publisher ids,
        /// so conversion and handling of empty filters fall to the implementation.
        /// </summary>
        IEnumerable<ReaderContentModel> AdvancedSearchClasses(string clstype, string Catid, string pubId, string IsQzt);
        IEnumerable<ReaderContentModel> AdvancedSearchClassesbyPublisher(string clstype, string Catid, string pubId, string IsQzt, int userid);
        Quizzes GetQuizDetails(int QuizId);
        IEnumerable<QuestionAnswerModel> QuestionAnswer(int QuizId);
        Questions GetQuestionsbyId(int QuestionId);
        QuestionAnswers CorrectAnswerId(int QuestionId);
        /// <summary>
        /// Report and answer-info lookups below take both QuizId and UserId, so results are per
        /// reader per quiz. Reports and answer info each have matching insert and update members.
        /// </summary>
        List<QuizReports> QuizReportList(int QuizId, int UserId);
        void InsertQuizReport(QuizReports QuizRpt);
        void UpdateQuizReport(QuizReports QuizRpt);
        void UpdateQuestionAnswerInfo(QuestionAnswerInfo QuestInfo);
        List<QuestionAnswerInfo> GetQuestionAnsInfo(int QuizId, int UserId);
        void InsertQuestionAnswerInfo(QuestionAnswerInfo QuestInfo);
        IEnumerable<QuestionAnswerModel> GetQuestionAns(int QuizId, int UserId);
        IEnumerable<QuestionAnswerModel> ResultQuestionAnswers(int QuizId, int UserId);


        void Save();

        void InsertClassPaymenet(ClassPayment clsPay);
        /// <summary>
        /// A payment is looked up by the pair of class id and reader user id.
        /// </summary>
        ClassPayment GetClassPaymentDetails(int ClassId,int ReaderUserId);
    }
}
