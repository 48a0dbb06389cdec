/*
 * Holds quiz data for editing and listing. QuizModel wraps one quiz form with its questions and
 * display flags. QuizListModel serves both as a single list row and, through TotalQuizList and
 * PageQuizList, as the container for the full list and its current page.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace ZalleLor.Models
{
    public class QuizModel
    {
        public string ValidationMessage { get; set; }
        public string ValidationMessageType { get; set; }
        public Quizzes QuizForm { get; set; }
        public bool IsQuizTitle { get; set; }
        public string StatusName { get; set; }
        public string PublishOn { get; set; }
        public List<Questions> QuestionsList { get; set; }
        public PageRightsModel PageRights { get; set; }
        public bool IsPublished { get; set; }
    }

    public class QuizListModel
    {
        public int QuizId { get; set; }
        public string QuizTitle { get; set; }
        /// <summary>
        /// Most row fields are nullable, so missing values stay null instead of reading as zero.
        /// </summary>
        public DateTime? ModifiedDate { get; set; }
        public DateTime? DateAdded { get; set; }
        public DateTime? PublishedDate { get; set; }
        public int? Status { get; set; }
        /// <summary>
        /// TotalQuestions is non-nullable, so it reads 0 when unset.
        /// </summary>
        public int TotalQuestions { get; set; }
        public int? QuestionAmount { get; set; }
        public int? TimeAllowed { get; set; }
        public int? AttemptLimit { get; set; }
        public int? PassingScore { get; set; }
        public int? QuizAttempts { get; set; }
        public PageRightsModel PageRights { get; set; }
        /// <summary>
        /// These lists hold this same type. Nothing here keeps PageQuizList a subset of
        /// TotalQuizList.
        /// </summary>
        public List<QuizListModel> TotalQuizList { get; set; }
        public List<QuizListModel> PageQuizList { get; set; }
        public string ValidationMessage { get; set; }
        public string ValidationMessageType { get; set; }
        /// <summary>
        /// CurrentPage and NumberOfPages are plain values. Nothing here derives them from the list
        /// counts or keeps CurrentPage within range.
        /// </summary>
        public int CurrentPage { get; set; }
        public int NumberOfPages { get; set; }
    }
}
