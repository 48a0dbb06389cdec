/*
 * Reads reader-side data through sqldbcontext: users by id, or by id and password together; a
 * reader's quiz reports, quizzes and questions; classes found by class name or by publisher
 * company name; and the pages of one content item. Class searches project into ReaderContentModel,
 * with Count set to the number of subscription rows for that class. Every method except
 * userinformation runs its query before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZalleLor.Repository;
using ZalleLor.Models;

namespace ZalleLor.DAL
{
    public partial class ReaderRepository : IReaderRepository
    {
        public Users ChangePassword(int userid, string Password)
        {
            // Both id and password must match the stored row, or the result is null.
            return sqldbcontext.Users.Where(e => e.UserId == userid && e.Password == Password).FirstOrDefault();
        }

        public IEnumerable<Users> userinformation(int userid)
        {
            // Returns the query unexecuted, so it runs against the context each time it is
            // enumerated.
            return sqldbcontext.Users.Where(u => u.UserId == userid);
        }
   

        public Users UserAccount(int userid)
        {
            Users userdetails;
            userdetails = sqldbcontext.Users.Where(u => u.UserId == userid).FirstOrDefault();
            return userdetails;
        }

        public List<QuizReports> GetNumberOfQuizes(int ReaderUserId)
        {
            List<int> UniqueQuizIds = new List<int>();
            QuizReports QR = new QuizReports();
            List<QuizReports> QuiResultsList = new List<QuizReports>();
            // Collects each quiz this reader has a report for, once, so that the loop runs one
            // extra query per distinct quiz.
            UniqueQuizIds = (from u in sqldbcontext.QuizReports where (u.CandidateUserId == ReaderUserId) select (int)u.QuizId.Value).Distinct().ToList();
            foreach (var cls in UniqueQuizIds)
            {
                // Last in the order the rows arrive, since no ordering is applied. The quiz id
                // came from this same table, so a row is normally found.
                QR = sqldbcontext.QuizReports.Where(se => se.QuizId == cls && se.CandidateUserId == ReaderUserId).ToList().LastOrDefault();
                QuiResultsList.Add(QR);
            }
            return QuiResultsList;
        }

        public Quizzes GetQuizzesbyId(int quizid)
        {
            Quizzes qui;
            qui = sqldbcontext.Quizzes.Where(q => q.QuizId == quizid).FirstOrDefault();
            return qui;


        }
        public QuizReports GetQizDetails(int ReaderUserId, int quizid)
        {

            QuizReports QR;
            // Null when the reader has no report for this quiz; otherwise the last row in
            // retrieval order.
            QR = sqldbcontext.QuizReports.Where(q => (q.QuizId == quizid) && (q.CandidateUserId == ReaderUserId)).ToList().LastOrDefault();
            return QR;
        }
        public IEnumerable<QuestionTypes> GetQuestions()
        {
            return sqldbcontext.QuestionTypes.ToList();
        }
        public List<Questions> GetAllQuestions(int quizid)
        {
            List<Questions> Ques;
            Ques = sqldbcontext.Questions.Where(Q => Q.QuizId == quizid).ToList();
            return Ques;
        }

        /// <summary>
        /// Search All Publisher class by search text (Class name) for the Reader
        /// </summary>
        /// <param name="searchtext"></param>
        /// <returns>Class Details</returns>
        public IEnumerable<ReaderContentModel> GetAllClassSearched(string searchtext, int PublisherUserid)
        {
            IQueryable<ReaderContentModel> query;
            // Matches class names only, with no filter on ClassStatus, so inactive classes are
            // returned too.
            query = from c in sqldbcontext.Classes
                    where c.ClassName.Contains(searchtext)
                    select new ReaderContentModel
                    {
                        ClassId = c.ClassId,
                        ClassName = c.ClassName,
                        ClassDesc = c.ClassDescription,
                        ClassType = (bool?)c.ClassType,
                        PublishedDate = c.PublishedDate,
                        PublisherUserId = (int?)c.PublisherUserId,
                        Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == (int?)c.ClassId).Count()


                    };
            return query.ToList();
        }

        public IEnumerable<ReaderContentModel> GetAllPublisherClassSearched(string searchtext, int PublisherUserid)
        {
            IQueryable<ReaderContentModel> query;
            // Matches on the publisher's CompanyName, not the class name. The inner join drops
            // classes whose PublisherUserId has no user, and only ClassStatus 1 is kept.
            query = from c in sqldbcontext.Classes
                    join u in sqldbcontext.Users on c.PublisherUserId equals u.UserId
                    where (u.CompanyName.Contains(searchtext) &&
                          c.ClassStatus == 1)
                    select new ReaderContentModel
                    {
                        ClassId = c.ClassId,
                        ClassName = c.ClassName,
                        ClassDesc = c.ClassDescription,
                        ClassType = (bool?)c.ClassType,
                        PublishedDate = c.PublishedDate,
                        PublisherUserId = (int?)c.PublisherUserId,
                        Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == (int?)c.ClassId).Count()
                    };
            return query.ToList();
        }
        /// <summary>
        /// Get all the content pages for a qLesson 
        /// </summary>
        /// <param name="ContentId">qLesson contect id</param>
        /// <returns></returns>
        public IEnumerable<ContentPages> GetContentPagesDescr(int ContentId)
        {
            List<ContentPages> query;
            // An id with no pages gives an empty list, not null.
            query = (from c in sqldbcontext.ContentPages
                     where (c.ContentId == ContentId)
                     select c).ToList();

            return query;
        }
    }
} 
