using System.ComponentModel.DataAnnotations;

namespace ZalleLor.Models
{
    public class Quizzes
    {
        [Key]
        public int QuizId { get; set; }
        public string QuizTitle { get; set; }
        public System.Nullable<int> PassingScore { get; set; }
        public System.Nullable<int> QuestionAmount { get; set; }
        public System.Nullable<int> AttemptLimit { get; set; }
        public System.Nullable<bool> ExamTimed { get; set; }
        public System.Nullable<int> TimeAllowed { get; set; }
        public System.Nullable<bool> DisplayAnswers { get; set; }
        public System.Nullable<bool> QuestionOrder { get; set; }
        public string Instructions { get; set; }
        public string FeedbackPass { get; set; }
        public string FeedbackFail { get; set; }
        public System.Nullable<int> QuizStatus { get; set; }
        public System.Nullable<System.DateTime> PublishedDate { get; set; }
        public System.Nullable<int> PublishedUserId { get; set; }
        public System.Nullable<System.DateTime> CreatedDate { get; set; }
        public System.Nullable<int> CreatedUserId { get; set; }
        public System.Nullable<System.DateTime> ModifiedDate { get; set; }
        public System.Nullable<int> ModifiedUserId { get; set; }
        public System.Nullable<int> PublisherUserId { get; set; }
    }

    public class Questions
    {
        [Key]
        public int QuestionId { get; set; }
        public System.Nullable<int> QuizId { get; set; }
        public string QuestionDescription { get; set; }
        public System.Nullable<int> QuestTypeId { get; set; }
        public System.Nullable<int> QuestionStatus { get; set; }
        public System.Nullable<System.DateTime> CreatedDate { get; set; }
        public System.Nullable<int> CreatedUserId { get; set; }
        public System.Nullable<System.DateTime> ModifiedDate { get; set; }
        public System.Nullable<int> ModifiedUserId { get; set; }
    }

    public class QuestionImages
    {
        [Key]
        public int ImageId { get; set; }
        public System.Nullable<int> QuestionId { get; set; }
        public string ImageUrl { get; set; }
        public string ImageName { get; set; }
    }

    public class QuizReports
    {
        [Key]
        public int QuizReportId { get; set; }
        public System.Nullable<int> QuizId { get; set; }
        public System.Nullable<int> CandidateUserId { get; set; }
        public System.Nullable<System.DateTime> QuizStartTime { get; set; }
        public System.Nullable<System.DateTime> QuizEndTime { get; set; }
        public System.Nullable<int> MulitpleChoiceQuest { get; set; }
        public System.Nullable<int> FillInBlanksQuest { get; set; }
        public System.Nullable<int> TrueorFalseQuest { get; set; }
        public System.Nullable<int> MatchingQuest { get; set; }
        public System.Nullable<int> MulitpleChoiceAns { get; set; }
        public System.Nullable<int> FillInBlanksAns { get; set; }
        public System.Nullable<int> TrueorFalseAns { get; set; }
        public System.Nullable<int> MatchingAns { get; set; }
        public System.Nullable<int> PassingScore { get; set; }
        public System.Nullable<int> PassedScore { get; set; }
        public System.Nullable<int> AttendedOrder { get; set; }
        public string QuizResult { get; set; }
    }
}
