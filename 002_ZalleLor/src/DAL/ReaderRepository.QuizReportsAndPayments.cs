/*
 * Reads quizzes, questions, answers, quiz attempts and class payments through the shared Entity
 * Framework context `sqldbcontext`, and stages inserts and updates on it. Lookups return null or
 * an empty list when nothing matches. The Insert and Update methods only change the context's
 * tracking state, so nothing reaches the database until the context is saved. A quiz attempt is a
 * QuizReports row, and its per-question QuestionAnswerInfo rows are linked to it by QuizReportId.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZalleLor.Models;
using ZalleLor.Repository;
using System.Data;
using System.Data.Entity;
using ZalleLor.Enums;

namespace ZalleLor.DAL
{
    public partial class ReaderRepository : IReaderRepository
    {
        public Quizzes GetQuizDetails(int QuizId)
        {
            // FirstOrDefault returns null when no quiz has this id, so callers must check before
            // use.
            Quizzes Quiz = sqldbcontext.Quizzes.Where(q => q.QuizId == QuizId).FirstOrDefault();
            return Quiz;
        }

        public QuestionAnswers CorrectAnswerId(int QuestionId)
        {
            // If several answers are flagged correct, one is returned with no defined order; null
            // means the question has none flagged.
            QuestionAnswers CorrectAns = sqldbcontext.QuestionAnswers.Where(Ca => Ca.QuestionId == QuestionId && Ca.CorrectAnswer == true).FirstOrDefault();
            return CorrectAns;
        }

        public Questions GetQuestionsbyId(int QuestionId)
        {
            Questions Quest = sqldbcontext.Questions.Where(Question => Question.QuestionId == QuestionId).FirstOrDefault();
            return Quest;
        }

        public List<QuizReports> QuizReportList(int QuizId, int UserId)
        {
            // Returns every attempt this user made at this quiz, in no guaranteed order, and an
            // empty list if there are none.
            List<QuizReports> QuizReport = sqldbcontext.QuizReports.Where(Reports => Reports.QuizId == QuizId && Reports.CandidateUserId == UserId).ToList();
            return QuizReport;
        }
        public void InsertQuizReport(QuizReports QuizRpt)
        {
            // Add only marks the report for insertion; any store-generated key is filled in after
            // the context is saved.
            sqldbcontext.QuizReports.Add(QuizRpt);
        }

        public void UpdateQuizReport(QuizReports QuizRpt)
        {
            // Marking the entity Modified attaches it if it is detached, and every column is then
            // written on save, not just the changed ones.
            sqldbcontext.Entry(QuizRpt).State = EntityState.Modified;
        }

        public void UpdateQuestionAnswerInfo(QuestionAnswerInfo QuestInfo)
        {
            sqldbcontext.Entry(QuestInfo).State = EntityState.Modified;
        }

        public void InsertQuestionAnswerInfo(QuestionAnswerInfo QuestInfo)
        {
            sqldbcontext.QuestionAnswerInfo.Add(QuestInfo);
        }


        public List<QuestionAnswerInfo> GetQuestionAnsInfo(int QuizId, int UserId)
        {
            // Loads every report for this quiz and user, then takes the last in returned order;
            // there is no OrderBy. With no report, an empty list is returned.
            var LastQuizRpt = sqldbcontext.QuizReports.Where(Reports => Reports.QuizId == QuizId && Reports.CandidateUserId == UserId).ToList().LastOrDefault();
            if (LastQuizRpt == null)
                return new List<QuestionAnswerInfo>();
           // The filter runs as a query only when ToList is called on the next line.
           IQueryable < QuestionAnswerInfo > QuestionAnsInfo = sqldbcontext.QuestionAnswerInfo.Where(QuestAnsInfo => QuestAnsInfo.QuizReportId == LastQuizRpt.QuizReportId);
          return QuestionAnsInfo.ToList();
           
        }

        public IEnumerable<QuestionAnswerModel> GetQuestionAns(int QuizId, int UserId)
        {
            // Picks the latest attempt the same way and returns an empty list when the user has no
            // report for this quiz.
            var LastQuizRpt = sqldbcontext.QuizReports.Where(Reports => Reports.QuizId == QuizId && Reports.CandidateUserId == UserId).ToList().LastOrDefault();
            if (LastQuizRpt == null)
                return new List<QuestionAnswerModel>();
            IQueryable<QuestionAnswerInfo> QuestionAnsInfo = sqldbcontext.QuestionAnswerInfo.Where(QuestAnsInfo => QuestAnsInfo.QuizReportId == LastQuizRpt.QuizReportId);
            // Each answer row is group-joined to its answer choices, then inner-joined to its
            // question, so a row whose question is missing is dropped. For example, if question 5
            // has choices A and B with B correct, its row yields CorrectAnswerId B and Answers A
            // and B. With no flagged choice, CorrectAnswerId takes its type's default value.
            IQueryable<QuestionAnswerModel> QuestionAnsList = QuestionAnsInfo.GroupJoin(sqldbcontext.QuestionAnswers,
                QuestAnsInfo => QuestAnsInfo.QuestionId, Ans => Ans.QuestionId, (QuestAnsInfo, members) =>
                    new
                    {
                        QuestAnsInfo = QuestAnsInfo,
                        members = members
                    }).Join(sqldbcontext.Questions, h => h.QuestAnsInfo.QuestionId, QuestList => QuestList.QuestionId,

                        (h, QuestList) => new QuestionAnswerModel
                        {
                            QuestionId = h.QuestAnsInfo.QuestionId.Value,
                            QuestionTypeId = QuestList.QuestTypeId,
                            CorrectAnswerId = h.members.Where(u => u.QuestionId == h.QuestAnsInfo.QuestionId.Value && u.CorrectAnswer == true).Select(u => u.AnswerId).FirstOrDefault(),
                            Answers = h.members.Where(u => u.QuestionId == h.QuestAnsInfo.QuestionId.Value),
                            QuestionAnswerInfoId = h.QuestAnsInfo.QuestionAnswerInfoId
                        });
            return QuestionAnsList.ToList();
        }


        public void InsertClassPaymenet(ClassPayment clsPay)
        {
            sqldbcontext.ClassPayment.Add(clsPay);
        }
        public ClassPayment GetClassPaymentDetails(int ClassId, int ReaderUserId)
        {
            // Returns the first payment for this class and reader, or null if the reader has not
            // paid.
            return sqldbcontext.ClassPayment.Where(ClsPay => ClsPay.ClassId == ClassId && ClsPay.ReaderUserId == ReaderUserId).FirstOrDefault();
        }
      
    }
}
