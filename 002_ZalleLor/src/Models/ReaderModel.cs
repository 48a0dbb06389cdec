/*
 * Holds data with no logic of its own. ReaderModel gathers in one object everything about a
 * reader: user and publisher lists, classes and content, search flags, paging, quiz questions and
 * results, and validation messages. The other classes describe a single item each: a content row,
 * a question with its answers and the reader's choice, a bare answer, and a stored answer. The
 * classes link only through their members. QuestionAnswerModel carries QuestionAnswers through
 * Answers, and ReaderModel holds lists of ReaderContentModel and QuestionAnswerModel.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace ZalleLor.Models
{
    /// <summary>
    /// Only AdvancedSearch is private, and no member has any logic. Any member that is never set
    /// stays at its default: null for references and nullable types, and 0 for ints.
    /// </summary>
    public class ReaderModel
    {
        /// <summary>
        /// The members from here through CurrentPage and NumberOfPages are public fields, not
        /// properties. Code that reflects over properties alone will skip them.
        /// </summary>
        public Users UserDetails;
        public List<Users> ReaderPublisher;
        public List<Classes> ReaderClasses;
        public List<ReaderContentModel> ReaderContents;
        public List<ContentPages> ReaderPageDesc;
        public List<ReaderContentModel> ClassContentModel;
        public List<ReaderContentModel> TotalClassContent;
        public List<ReaderContentModel> PageClassContent;
        /// <summary>
        /// Both fields are declared on one line and start at 0 until they are assigned.
        /// </summary>
        public int CurrentPage, NumberOfPages;
        public Users form { get; set; }
        public IEnumerable<Users> stateselectUsers { get; set; }
        public List<Users> AllPublishers { get; set; }
        public IEnumerable<Users> TotalPublishers { get; set; }
        public string keyword { get; set; }
        /// <summary>
        /// The nullable bools here and below have three states. A check such as == true treats null
        /// and false the same, while != false treats null as true.
        /// </summary>
        public bool? IsAdvancedSearch { get; set; }
        public string ConfirmPassword { get; set; }
        /// <summary>
        /// Nullable, so an absent class can be told apart from a class id of 0.
        /// </summary>
        public int? ClassId { get; set; }
        public int ReaderUserId { get; set; }
        public string PublisherName { get; set; }
        public IEnumerable<ClassSubscription> GetSubscription { get; set; }
        public IEnumerable<ClassSubscription> ClassSubscription { set; get; }
        public int PublisheruserId { get; set; }
        public int UserId { get; set; }
        public string Subscribetitle { get; set; }
        public int page { get; set; }
        public string ValidationMessage { get; set; }
        public string ValidationMessageType { get; set; }
        public Categories catForm { get; set; }
        public List<Users> Publishernames { get; set; }
        private IEnumerable<ReaderContentModel> AdvancedSearch { get; set; }
        public List<Categories> Categorynames { get; set; }
        public int GetRoleid { get; set; }
        public int ContentPageId { get; set; }
        public string ContentTitle { get; set; }
        public string ContentPageDesc { get; set; }
        public int QuizId { get; set; }
        public bool ViewReport { get; set; }
        public List<QuizReports> TotalQuizes { get; set; }
        public List<Quizzes> Quizzes { get; set; }
        public QuizReports Quizinformation { get; set; }
        public List<QuizReports> ReportQuiz { get; set; }
        public List<Quizzes> QuizIddetails { get; set; }
        /// <summary>
        /// TimeSpan is a struct, so an unset duration is TimeSpan.Zero rather than null.
        /// </summary>
        public TimeSpan Quizduration { get; set; }
        public IEnumerable<QuestionTypes> QuestionType { get; set; }
        /// <summary>
        /// These are ints, so they hold whole percentages only. A value such as 33.3 must be
        /// rounded or truncated before it is stored.
        /// </summary>
        public int MultipleQuestinsPercentage { get; set; }
        public int FillBlanksQuestinsPercentage { get; set; }
        public int TrueFalseQuestinsPercentage { get; set; }
        public int MatchingQuestinsPercentage { get; set; }
        public int TotalQuestions { get; set; }
        public int Totalcorrectanswers { get; set; }
        public int score { get; set; }
        public bool? IsSearchClass { get; set; }
        public bool? IsStep2 { get; set; }
        public bool? Search { get; set; }
        public Quizzes QuizForm { get; set; }
        public List<QuestionAnswerModel> QuestAns { get; set; }
        public List<int> CorrectQuestionId { get; set; }
        public List<QuestionAnswerModel> QuestAnsData { get; set; }
        public List<QuestionAnswerModel> RandomQuestAns { get; set; }
        public List<QuestionAnswers> GroupB { get; set; }
        public bool? IsFinish { get; set; }
        public int QuestionCount { get; set; }
        public int CorrectAnswersCount { get; set; }
        public int Percentage { get; set; }
        public bool? IsWrongsList { get; set; }
        public bool? IsAttemptLimitOver { get; set; }
        public bool? IsLeaveExam { get; set; }
        public QuizReports QuizReportForm { get; set; }
        public Classes ClassForm { get; set; }
        public ClassPayment ClassPay { get; set; }
    }
    /// <summary>
    /// One content row joined with its class and author details. Count is a plain int, and nothing
    /// in this class ties it to other members.
    /// </summary>
    public class ReaderContentModel
    {
        public int ContentId { get; set; }
        public int ClassId { get; set; }
        
        public string ContentTitle { get; set; }
        public string Author { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string ClassName { get; set; }
        public string ClassDesc { get; set; }
        
        public string AuthorName { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Nullable, unlike ContentId and ClassId, so a row may carry no publisher.
        /// </summary>
        public int? PublisherUserId { get; set; }
        public DateTime? PublishedDate { get; set; }
        public bool? ClassType { get; set; }
        public int Count { get; set; }
       
       
    }
    /// <summary>
    /// One question with its possible answers, and both the reader's answer and the correct answer
    /// as id and value pairs. IsCorrectAnswer stays null until something marks it.
    /// </summary>
    public class QuestionAnswerModel
    {
        public int QuestionId { get; set; }
        
        public string QuestionDescription { get; set; }
        public int? QuestionTypeId { get; set; }
        public int? Status { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public IEnumerable<QuestionAnswers> Answers { get; set; }
        /// <summary>
        /// Not nullable, so an unset id reads as 0 and can't be told apart from a real id of 0.
        /// </summary>
        public int UserSelectAnswerId { get; set; }
        public int CorrectAnswerId { get; set; }
        public string CorrectAnswerValue { get; set; }
        public string UserSelectAnswerValue { get; set; }
        public IEnumerable<QuestionImages> QuestionImage { get; set; }
        public int QuestionAnswerInfoId { get; set; }
        public bool? IsCorrectAnswer { get; set; }
    }
    /// <summary>
    /// A narrower shape than QuestionAnswers: the question link, the answer id and the text,
    /// without the correctness flag, group or order.
    /// </summary>
    public class AnswerModel
    {
        public int QuestionId { get; set; }
        public int AnswerId { get; set; }
        public string AnswerValue { get; set; }
    }
    public class QuestionAnswers
    {
        /// <summary>
        /// Key, from System.ComponentModel.DataAnnotations, marks AnswerId as the identifying
        /// property for tools that read that attribute.
        /// </summary>
        [Key]
        public int AnswerId { get; set; }

        public string AnswerValue { get; set; }
        public bool? CorrectAnswer { get; set; }
        /// <summary>
        /// Nullable, so an answer need not point to a question.
        /// </summary>
        public int? QuestionId { get; set; }
        public string AnswerGroup { get; set; }
        /// <summary>
        /// Stored as text, so any sort on it compares strings: "10" sorts before "2".
        /// </summary>
        public string OrderBy { get; set; }
    }
}
