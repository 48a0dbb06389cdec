/*
 * Reads and changes quizzes, their questions, class subscriptions and publisher dashboard figures
 * through one shared SQLDBContext. Insert, update and delete calls only stage changes in that
 * context, and nothing reaches the database until Save is called. The list and dashboard methods
 * read data, join it with other sets and shape it into view models. Disposing the repository also
 * disposes the context it was given, so that context must not be used afterwards.
 */
using ZalleLor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace ZalleLor.DAL
{
    /// <summary>
    /// Every method works on the same context instance, so staged changes from several calls are
    /// written together by one Save.
    /// </summary>
    public class QuizRepository : ZalleLor.Repository.IQuizRepository
    {
        public SQLDBContext sqldbcontext;
        /// <summary>
        /// Lets Dispose run its cleanup only once when called repeatedly.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// The repository takes ownership of the context and disposes it in Dispose.
        /// </summary>
        public QuizRepository(SQLDBContext sqldbcontext)
        {
            this.sqldbcontext = sqldbcontext;
        }

        public Quizzes GetQuiz(string QuizName,int UserId)
        {
            // Matches on both title and publisher, so two publishers can share a title; returns
            // null when nothing matches, and the first row found if a publisher has duplicate
            // titles.
            var Quiz = sqldbcontext.Quizzes.Where(c => c.QuizTitle == QuizName && c.PublisherUserId == UserId).FirstOrDefault();
            return Quiz;
        }

        public Quizzes GetQuizbyId(int QuizId)
        {
            // Returns null when no quiz has this id.
            var Quiz = sqldbcontext.Quizzes.Where(c => c.QuizId == QuizId).FirstOrDefault();
            return Quiz;
        }

        public void InsertQuiz(Quizzes Quiz)
        {
            // Only stages the insert; the new row and any database-generated id exist after Save.
            sqldbcontext.Quizzes.Add(Quiz);
        }


        public void UpdateQuiz(Quizzes Quiz)
        {
            // Setting the state to Modified attaches a detached entity and marks all of its
            // properties changed, so every column is written on Save, not only the edited ones.
            sqldbcontext.Entry(Quiz).State = System.Data.Entity.EntityState.Modified;

        }
        public bool DeleteQuiz(int QuizId)
        {
            // Question ids are read first so each question can be removed before the quiz itself,
            // keeping no question pointing at a removed quiz.
            List<int> QuestionByQuizid = sqldbcontext.Questions.Where(cp=> cp.QuizId == QuizId).Select(cp => cp.QuestionId).ToList();
            if(QuestionByQuizid != null)
            {
                foreach (var QuestionId in QuestionByQuizid)
                {
                    // Find checks entities already tracked by the context before querying the
                    // database.
                    Questions question = sqldbcontext.Questions.Find(QuestionId);
                    sqldbcontext.Questions.Remove(question);
                }
            }
           
            Quizzes quiz = sqldbcontext.Quizzes.Find(QuizId);
            // When the quiz is missing the method returns false, but the question removals staged
            // above stay pending and are carried out by the next Save.
            if (quiz != null)
            {
              sqldbcontext.Quizzes.Remove(quiz);
              
              return true;
            }
            else
            {
                return false;
            }
        }


        public List<Questions> GetQuestions(int QuizId)
        {
            // Returns an empty list when the quiz has no questions.
            List<Questions> question = sqldbcontext.Questions.Where(c=>c.QuizId == QuizId).ToList();
            return question;
        }


        public void Save()
        {
            // Commits every change staged through this context since the last save, including
            // those from other methods here.
            sqldbcontext.SaveChanges();
        }



        // Quiz List

        public IEnumerable<QuizListModel> GetAllQuiz(int publisherId)
        {
            // The quizzes are read first and the counts run one query each, as in GetQuizList.
            var model_data = (from c in sqldbcontext.Quizzes.Where(c => c.PublisherUserId == publisherId).ToList()
                              select new QuizListModel
                              {
                                  // QuizAttempts counts distinct QuizId and candidate pairs for
                                  // one quiz, which is the number of candidates with any report: a
                                  // candidate with three reports and another with one give 2.
                                  QuizId = c.QuizId,
                                  QuizTitle = c.QuizTitle,
                                  ModifiedDate = c.ModifiedDate,
                                  Status = c.QuizStatus,
                                  TotalQuestions = sqldbcontext.Questions.Where(questions => questions.QuizId == c.QuizId).Count(),
                                  QuestionAmount = c.QuestionAmount,
                                  TimeAllowed = c.TimeAllowed,
                                  AttemptLimit = c.AttemptLimit,
                                  PassingScore = c.PassingScore,
                                  DateAdded = c.CreatedDate,
                                  PublishedDate = c.PublishedDate,
                                  QuizAttempts = sqldbcontext.QuizReports.Where(Attempts => Attempts.QuizId == c.QuizId).Select(Attempts => new { Attempts.QuizId, Attempts.CandidateUserId}).Distinct().Count()
                              }
                              ).ToList();
            return model_data;
        }

        public IEnumerable<QuizListModel> GetQuizList(int publisherId)
        {
            // This keeps only quizzes with QuizStatus 1, the same filter GetPublishedQuizzes uses,
            // sorted by title.
            // The quizzes are read first and the counts run one query each: MariaDB cannot run the
            // distinct attempt count as a subquery nested inside one statement.
            var model_data = (from c in sqldbcontext.Quizzes.Where(c => c.PublisherUserId == publisherId && c.QuizStatus == 1).ToList()
                              select new QuizListModel
                              {
                                  // The ordering runs in memory after the projection, using the
                                  // default string comparer for titles.
                                  QuizId = c.QuizId,
                                  QuizTitle = c.QuizTitle,
                                  ModifiedDate = c.ModifiedDate,
                                  Status = c.QuizStatus,
                                  TotalQuestions = sqldbcontext.Questions.Where(questions => questions.QuizId == c.QuizId).Count(),
                                  QuestionAmount = c.QuestionAmount,
                                  TimeAllowed = c.TimeAllowed,
                                  AttemptLimit = c.AttemptLimit,
                                  PassingScore = c.PassingScore,
                                  DateAdded = c.CreatedDate,
                                  PublishedDate = c.PublishedDate,
                                  QuizAttempts = sqldbcontext.QuizReports.Where(Attempts => Attempts.QuizId == c.QuizId).Select(Attempts => new { Attempts.QuizId, Attempts.CandidateUserId }).Distinct().Count()
                              }
                              ).OrderBy(c => c.QuizTitle).ToList();
            return model_data;
        }

        public List<Quizzes> GetPublishedQuizzes(int publisherId)
        {
            // Returns the quiz entities themselves, unsorted and without the counts the list
            // methods add.
            List<Quizzes> QuizList = sqldbcontext.Quizzes.Where(c => c.PublisherUserId == publisherId && c.QuizStatus == 1).ToList();
            return QuizList;
        }

        // DashBoard

        public List<DashboardListOverview> DashboardOverview(int PublisherId, string FromDate, string ToDate)
        {
            // These lists start empty so that the counts below are zero whenever no branch fills
            // them.
            var model_data = new List<Quizzes>();
            var class_data = new List<Classes>();
            var content_data = new List<Contents>();
            var std_data = new List<RefUsers>();

            // An empty date string becomes DateTime.MinValue, but only the branches that test the
            // string again use these values; Convert.ToDateTime parses with the current culture
            // and throws FormatException on text it cannot parse.
            DateTime FromDt = String.IsNullOrEmpty(FromDate) ? DateTime.MinValue : Convert.ToDateTime(FromDate);
            DateTime ToDt = String.IsNullOrEmpty(ToDate) ? DateTime.MinValue : Convert.ToDateTime(ToDate);
            if(String.IsNullOrEmpty(FromDate) && (String.IsNullOrEmpty(ToDate)))
            {
                // With no dates given, everything the publisher owns is counted; students are
                // users whose ParentUserId is the publisher and whose RoleId is 3.
                model_data = sqldbcontext.Quizzes.Where(quizzes => quizzes.PublisherUserId == PublisherId).ToList();
                class_data = sqldbcontext.Classes.Where(classes => classes.PublisherUserId == PublisherId).ToList();
                content_data = sqldbcontext.Contents.Where(content => content.PublisherUserId == PublisherId).ToList();
                std_data = sqldbcontext.RefUsers.Where(stds => stds.ParentUserId == PublisherId && stds.RoleId == 3).ToList();
            }
            else if(!String.IsNullOrEmpty(FromDate) && !String.IsNullOrEmpty(ToDate))
            {
                // The range is inclusive by calendar day: a row passes if it is after FromDt or on
                // FromDt's date, and before ToDt or on ToDt's date. With ToDt at midnight, a row
                // created at 15:00 that day is not earlier than ToDt but still passes through the
                // same-day test.
                model_data = sqldbcontext.Quizzes.Where(quizzes => quizzes.PublisherUserId == PublisherId && ((quizzes.CreatedDate.Value > FromDt ||
                (quizzes.CreatedDate.Value.Year == FromDt.Year && quizzes.CreatedDate.Value.Month == FromDt.Month && quizzes.CreatedDate.Value.Day == FromDt.Day)) && (quizzes.CreatedDate.Value < ToDt ||
                (quizzes.CreatedDate.Value.Year == ToDt.Year && quizzes.CreatedDate.Value.Month == ToDt.Month  && quizzes.CreatedDate.Value.Day == ToDt.Day)))).ToList();
        
                class_data = sqldbcontext.Classes.Where(classes => classes.PublisherUserId == PublisherId && ((classes.CreatedDate.Value > FromDt ||
                (classes.CreatedDate.Value.Year == FromDt.Year && classes.CreatedDate.Value.Month == FromDt.Month && classes.CreatedDate.Value.Day == FromDt.Day)) && (classes.CreatedDate.Value < ToDt ||
                (classes.CreatedDate.Value.Year == ToDt.Year && classes.CreatedDate.Value.Month == ToDt.Month && classes.CreatedDate.Value.Day == ToDt.Day)))).ToList();


                content_data = sqldbcontext.Contents.Where(content => content.PublisherUserId == PublisherId && ((content.CreatedDate.Value > FromDt ||
                (content.CreatedDate.Value.Year == FromDt.Year && content.CreatedDate.Value.Month == FromDt.Month && content.CreatedDate.Value.Day == FromDt.Day)) && (content.CreatedDate.Value < ToDt ||
                (content.CreatedDate.Value.Year == ToDt.Year && content.CreatedDate.Value.Month == ToDt.Month && content.CreatedDate.Value.Day == ToDt.Day)))).ToList();

                std_data = sqldbcontext.RefUsers.Where(stds => stds.ParentUserId == PublisherId && stds.RoleId == 3 && ((stds.CreatedDate.Value > FromDt ||
                (stds.CreatedDate.Value.Year == FromDt.Year && stds.CreatedDate.Value.Month == FromDt.Month && stds.CreatedDate.Value.Day == FromDt.Day)) && (stds.CreatedDate.Value < ToDt ||
                (stds.CreatedDate.Value.Year == ToDt.Year && stds.CreatedDate.Value.Month == ToDt.Month && stds.CreatedDate.Value.Day == ToDt.Day)))).ToList();
            }
            else if(String.IsNullOrEmpty(FromDate) && (!String.IsNullOrEmpty(ToDate)))
            {
                // With only ToDate given, each set keeps just the rows created on that one
                // calendar day.
                model_data = sqldbcontext.Quizzes.Where(quizzes => quizzes.PublisherUserId == PublisherId && (quizzes.CreatedDate.Value.Year == ToDt.Year && quizzes.CreatedDate.Value.Month == ToDt.Month && quizzes.CreatedDate.Value.Day == ToDt.Day)).ToList();

                class_data = sqldbcontext.Classes.Where(classes => classes.PublisherUserId == PublisherId && (classes.CreatedDate.Value.Year == ToDt.Year && classes.CreatedDate.Value.Month == ToDt.Month && classes.CreatedDate.Value.Day == ToDt.Day)).ToList();


                content_data = sqldbcontext.Contents.Where(content => content.PublisherUserId == PublisherId && (content.CreatedDate.Value.Year == ToDt.Year && content.CreatedDate.Value.Month == ToDt.Month && content.CreatedDate.Value.Day == ToDt.Day)).ToList();

                std_data = sqldbcontext.RefUsers.Where(stds => stds.ParentUserId == PublisherId && stds.RoleId == 3 && (stds.CreatedDate.Value.Year == ToDt.Year && stds.CreatedDate.Value.Month == ToDt.Month && stds.CreatedDate.Value.Day == ToDt.Day)).ToList();

            }
            // Because model_data is an in-memory list, this join runs in memory and is lazy: it
            // reads the Questions set again each time it is enumerated, which happens once for
            // each question-type count below.
            var publisherquestions = from quiz in model_data
                      join questions in sqldbcontext.Questions on quiz.QuizId equals questions.QuizId
                     where quiz.PublisherUserId == PublisherId
                      select questions;

            // Groups reports by candidate and quiz and keeps the highest PassedScore in each
            // group, so each candidate counts once per quiz; like the join above it runs in memory
            // and is enumerated by both Count and the loop.
            var ReportData =
    from Q in model_data
    join QR in sqldbcontext.QuizReports on Q.QuizId equals QR.QuizId
    where Q.PublisherUserId == PublisherId
    group QR by new {QR.CandidateUserId, QR.QuizId} into d
    select new {
        UserId = d.Key.CandidateUserId,
        d.Key.QuizId,
        PassedScore = d.Max(t2=>t2.PassedScore)
    };

            List<QuizReports> rpt = new List<QuizReports>();
            // The rounded values are whole percentages for display, while the d-prefixed values
            // keep the exact decimals.
            decimal PassReport = 0;
            decimal FailReport = 0;
            decimal InCompleteReport = 0;
            decimal dPassReport=0;
            decimal dFailReport = 0;
            decimal dInCompleteReport = 0;
            
            if(ReportData.Count() >0)
            {
                foreach(var query in ReportData)
                {
                    // Fetches the report row that holds the group's best score; when several
                    // attempts tie on that score, FirstOrDefault picks one of them.
                    QuizReports q = sqldbcontext.QuizReports.Where(report => report.PassedScore == query.PassedScore && report.CandidateUserId == query.UserId && report.QuizId == query.QuizId).FirstOrDefault();
                    rpt.Add(q);
                }
                if(rpt.Count >0)
                {
                    // Percentages use the number of candidate-quiz pairs as the divisor: with 3
                    // pairs, 1 Pass and 1 Fail, each is 33.33, which rounds to 33.
                    decimal total= rpt.Count;
                    decimal Total = 100;
                    decimal d = (decimal)((rpt.Where(PassRpt => PassRpt.QuizResult == "Pass").Count()) * 100);
                    decimal f = decimal.Divide(d, total);
                    dPassReport = f;
                    // Math.Round on a decimal rounds halves to the even neighbour, so 12.5 becomes
                    // 12 and 13.5 becomes 14.
                    PassReport = Math.Round(f);
                    Total = Total - PassReport;
                    d = (decimal)((rpt.Where(FailRpt => FailRpt.QuizResult == "Fail").Count()) * 100);
                    f = decimal.Divide(d, total);
                    dFailReport = f;
                    FailReport = Math.Round(f);
                    Total = Total - FailReport;
                    // The incomplete share is whatever remains of 100 after the rounded pass and
                    // fail shares, so the three rounded values always sum to 100; in the example
                    // above it is 34.
                    InCompleteReport = Total;
                }
            }
            var QuesType = publisherquestions;

            List<DashboardListOverview> model = new List<DashboardListOverview>
            {
                new DashboardListOverview
                {
                    // TotalClasses receives the class list itself, while the other totals are
                    // counts; the question-type counts compare QuestTypeId values 1, 4, 2 and 3,
                    // and a null type matches none of them.
                    TotalQuizzes = model_data.Count(),
                    TotalClasses =class_data,
                    TotalContent = content_data.Count(),
                    TotalStudents = std_data.Count(),
                    TotalMultipleChoice = QuesType.Where(MultipleQuest => MultipleQuest.QuestTypeId == 1 && MultipleQuest.QuestTypeId.HasValue).Count(),
                    TotalMatching = QuesType.Where(MatchingQuest => MatchingQuest.QuestTypeId == 4 && MatchingQuest.QuestTypeId.HasValue).Count(),
                    TotalFillintheBlank = QuesType.Where(FillinBalnkQuest => FillinBalnkQuest.QuestTypeId == 2 && FillinBalnkQuest.QuestTypeId.HasValue).Count(),
                    TotalTrueFalse = QuesType.Where(TrueFalseQuest => TrueFalseQuest.QuestTypeId == 3 && TrueFalseQuest.QuestTypeId.HasValue).Count(),
                    PassReport = Convert.ToInt32(PassReport),
                    FailReport  = Convert.ToInt32(FailReport),
                    InCompleteReport = Convert.ToInt32(InCompleteReport),
                    dPassReport = dPassReport,
                    dFailReport  = dFailReport,
                    dInCompleteReport = dInCompleteReport
                }
            };
            return model;
        }

        public List<DashboardSubsrciptionApproval> DashboardApprval(int PublisherId)
        {
            // The whole query, including the first-name lookup, is translated into one database
            // query; it keeps requests with SubscriptionStatus 2 on classes with ClassStatus 1.
            var model_data = (from clsses in sqldbcontext.Classes
                              join clsSub in sqldbcontext.ClassSubscriptions on clsses.ClassId equals clsSub.ClassId
                              
                              where clsses.PublisherUserId == PublisherId && clsSub.SubscriptionStatus == 2 && clsses.ClassStatus == 1
                              select new
                              {
                                  // RequestedName is null when no user with the requesting id
                                  // exists.
                                  ClassSubId = clsSub.SubscriptionId,
                                  ClassName = clsses.ClassName,
                                  RequestedName = sqldbcontext.Users.Where(ReqName => ReqName.UserId == clsSub.RequestedUserId).Select(ReqName => ReqName.FirstName).FirstOrDefault()
                              }).
                           Select(DashboardSubApr => new DashboardSubsrciptionApproval
                           {
                               ClassSubId = DashboardSubApr.ClassSubId,
                               ClassName = DashboardSubApr.ClassName,
                               RequestedName = DashboardSubApr.RequestedName
                           }).ToList();
            return model_data;
        }

        public ClassSubscription GetClsSubbyId(int ClsSubId)
        {
            // Returns null when no subscription has this id.
            var ClsSub = sqldbcontext.ClassSubscriptions.Where(Cls => Cls.SubscriptionId == ClsSubId).FirstOrDefault();
            return ClsSub;
        }

        public void UpdateClsSub(ClassSubscription ClsSub)
        {
            // As in UpdateQuiz, every column of the subscription is written on the next Save.
            sqldbcontext.Entry(ClsSub).State = System.Data.Entity.EntityState.Modified;

        }

        public void DeleteClassSubId(int ClsSubId)
        {
            // The removal is staged and takes effect on Save.
            ClassSubscription cls = sqldbcontext.ClassSubscriptions.Find(ClsSubId);
            sqldbcontext.ClassSubscriptions.Remove(cls);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the first call disposes the context; later calls just set the flag again.
            if (!this.disposed)
            {
                if (disposing)
                {
                    sqldbcontext.Dispose();
                }
            }
            this.disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector that no finalizer work remains for this object.
            GC.SuppressFinalize(this);
        }


    }
}
