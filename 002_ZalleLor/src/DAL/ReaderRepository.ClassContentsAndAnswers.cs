/*
 * Reads what a reader sees: their subscribed classes and those classes' published contents, a
 * quiz's questions, and the review of their latest quiz attempt. GetAllClass and GetContents both
 * take class ids from active subscriptions and pass them to GetClassContents, which returns one
 * ReaderContentModel per class-content pair. The quiz methods load questions, answer options and
 * images in separate queries by question id, then group them per question in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalleLor.Models;

namespace ZalleLor.DAL
{
    public partial class ReaderRepository
    {
        /// <summary>
        /// The reader's subscribed classes (status 1), their publishers and their contents; with a classId, only
        /// that class's contents, and the names of that class and its publisher (else of the first class).
        /// </summary>
        public void GetAllClass(int readerUserId, ref List<Classes> listClasses, ref List<Users> listUsers, ref List<ReaderContentModel> listContents, ref string DefaultPublisherName, ref string DefaultClassName, int classId)
        {
            // Distinct drops a class repeated by duplicate subscription rows. With no
            // subscriptions every list ends empty, and the two ref names keep whatever the caller
            // passed in.
            listClasses = (from s in sqldbcontext.ClassSubscriptions
                           join c in sqldbcontext.Classes on s.ClassId equals c.ClassId
                           where s.RequestedUserId == readerUserId && s.SubscriptionStatus == 1
                           select c).Distinct().ToList();
            var publisherIds = listClasses.Select(c => c.PublisherUserId).Distinct().ToList();
            listUsers = sqldbcontext.Users.Where(u => publisherIds.Contains(u.UserId)).ToList();
            // A classId of 0 keeps every subscribed class; any other id keeps only that class, so
            // an id the reader is not subscribed to yields no contents. The cast to int? matches
            // the nullable ids GetClassContents takes.
            var classIds = listClasses.Where(c => classId == 0 || c.ClassId == classId).Select(c => (int?)c.ClassId).ToList();
            listContents = GetClassContents(classIds, null);

            // Falls back to the first subscribed class when classId is 0 or not among them, so the
            // names are filled even when the contents were narrowed by the id.
            Classes selected = listClasses.Where(c => c.ClassId == classId).FirstOrDefault() ?? listClasses.FirstOrDefault();
            if (selected != null)
            {
                Users publisher = listUsers.Where(u => u.UserId == selected.PublisherUserId).FirstOrDefault();
                DefaultPublisherName = publisher != null ? publisher.FirstName + " " + publisher.LastName : string.Empty;
                DefaultClassName = selected.ClassName;
            }
        }

        /// <summary>
        /// The published contents of the reader's subscribed classes whose title holds the search text.
        /// </summary>
        public IEnumerable<ReaderContentModel> GetContents(string searchtext, int loggeduserId)
        {
            // A content linked to several subscribed classes comes back once per class; the
            // grouping below keeps the first row per ContentId, so its class fields are those of
            // whichever class row came first.
            var classIds = sqldbcontext.ClassSubscriptions.Where(s => s.RequestedUserId == loggeduserId && s.SubscriptionStatus == 1).Select(s => s.ClassId).ToList();
            // content results carry no class id: the search tells them from class results by it
            return GetClassContents(classIds, searchtext).GroupBy(c => c.ContentId).Select(g => g.First()).Select(c => { c.ClassId = 0; return c; }).ToList();
        }

        private List<ReaderContentModel> GetClassContents(List<int?> classIds, string searchtext)
        {
            // The inner joins drop links whose content, class or publisher user is gone. Only
            // status-1 contents are read, and the query runs before the text filter, so the search
            // happens in memory.
            var rows = (from cc in sqldbcontext.ClassContents
                        join c in sqldbcontext.Contents on cc.ContentId equals c.ContentId
                        join cl in sqldbcontext.Classes on cc.ClassId equals cl.ClassId
                        join u in sqldbcontext.Users on c.PublisherUserId equals u.UserId
                        where classIds.Contains(cc.ClassId) && c.ContentStatus == 1
                        select new { c, cl, u }).ToList();
            // Null or empty search text keeps every row. Otherwise the title must contain the
            // text, ignoring case, so "alg" matches "Linear Algebra"; untitled contents are
            // dropped.
            if (!string.IsNullOrEmpty(searchtext))
                rows = rows.Where(x => x.c.ContentTitle != null && x.c.ContentTitle.IndexOf(searchtext, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            // Author carries the publisher's email and AuthorName the full name; the 0 fallback
            // for Status never applies here, because only status 1 passes the query.
            return rows.Select(x => new ReaderContentModel()
            {
                ContentId = x.c.ContentId,
                ClassId = x.cl.ClassId,
                ContentTitle = x.c.ContentTitle,
                Author = x.u.Email,
                AuthorName = x.u.FirstName + " " + x.u.LastName,
                CreatedDate = x.c.CreatedDate,
                ClassName = x.cl.ClassName,
                ClassDesc = x.cl.ClassDescription,
                ClassType = x.cl.ClassType,
                Status = x.c.ContentStatus ?? 0,
                PublisherUserId = x.c.PublisherUserId,
                PublishedDate = x.c.PublishedDate
            }).ToList();
        }

        /// <summary>
        /// The active questions of a quiz with their answer options, images and first correct option.
        /// </summary>
        public IEnumerable<QuestionAnswerModel> QuestionAnswer(int QuizId)
        {
            // Only status-1 questions are loaded, and their ids drive the next two queries, so a
            // quiz with none returns an empty list.
            var questions = sqldbcontext.Questions.Where(q => q.QuizId == QuizId && q.QuestionStatus == 1).ToList();
            var questionIds = questions.Select(q => (int?)q.QuestionId).ToList();
            var answers = sqldbcontext.QuestionAnswers.Where(a => questionIds.Contains(a.QuestionId)).ToList();
            var images = sqldbcontext.QuestionImages.Where(m => questionIds.Contains(m.QuestionId)).ToList();
            // When no option is flagged correct, CorrectAnswerId takes its type's default and
            // CorrectAnswerValue is null; when several are flagged, the first in load order wins.
            return questions.Select(q => new QuestionAnswerModel()
            {
                QuestionId = q.QuestionId,
                QuestionDescription = q.QuestionDescription,
                QuestionTypeId = q.QuestTypeId,
                Status = q.QuestionStatus,
                CreatedDate = q.CreatedDate,
                ModifiedDate = q.ModifiedDate,
                Answers = answers.Where(a => a.QuestionId == q.QuestionId).ToList(),
                QuestionImage = images.Where(m => m.QuestionId == q.QuestionId).ToList(),
                CorrectAnswerId = answers.Where(a => a.QuestionId == q.QuestionId && a.CorrectAnswer == true).Select(a => a.AnswerId).FirstOrDefault(),
                CorrectAnswerValue = answers.Where(a => a.QuestionId == q.QuestionId && a.CorrectAnswer == true).Select(a => a.AnswerValue).FirstOrDefault()
            }).ToList();
        }

        /// <summary>
        /// The questions of the user's latest attempt at a quiz, with the given and the correct answers.
        /// </summary>
        public IEnumerable<QuestionAnswerModel> ResultQuestionAnswers(int QuizId, int UserId)
        {
            // The latest attempt is the report with the highest QuizReportId, not the latest start
            // time. A user who never took the quiz gets an empty list.
            var lastReport = sqldbcontext.QuizReports.Where(r => r.QuizId == QuizId && r.CandidateUserId == UserId).OrderByDescending(r => r.QuizReportId).FirstOrDefault();
            if (lastReport == null) return new List<QuestionAnswerModel>();
            var infos = sqldbcontext.QuestionAnswerInfo.Where(i => i.QuizReportId == lastReport.QuizReportId).ToList();
            var questionIds = infos.Select(i => i.QuestionId).ToList();
            var questions = sqldbcontext.Questions.Where(q => questionIds.Contains(q.QuestionId)).ToList();
            var answers = sqldbcontext.QuestionAnswers.Where(a => questionIds.Contains(a.QuestionId)).ToList();
            var images = sqldbcontext.QuestionImages.Where(m => questionIds.Contains(m.QuestionId)).ToList();
            // The inner join drops answer records whose question is gone. Options keep load order,
            // while correct is sorted by OrderBy as text, so "10" comes before "2".
            return (from i in infos
                    join q in questions on i.QuestionId equals q.QuestionId
                    let options = answers.Where(a => a.QuestionId == q.QuestionId).ToList()
                    let correct = options.Where(a => a.CorrectAnswer == true).OrderBy(a => a.OrderBy).ToList()
                    select new QuestionAnswerModel()
                    {
                        // For type 4, a stored answer "21" is read one character at a time: '2'
                        // and '1' map to the correct options with those order numbers, giving "B,
                        // A" when their values are B and A. A character with no match adds an
                        // empty entry. UserSelectAnswerId falls back to its default when no
                        // option's value equals the stored answer.
                        QuestionId = q.QuestionId,
                        QuestionDescription = q.QuestionDescription,
                        QuestionTypeId = q.QuestTypeId,
                        Status = q.QuestionStatus,
                        CreatedDate = q.CreatedDate,
                        ModifiedDate = q.ModifiedDate,
                        Answers = options,
                        QuestionImage = images.Where(m => m.QuestionId == q.QuestionId).ToList(),
                        // the reader's answer is stored as the chosen or typed value (matching: the order numbers of the chosen answers, shown as their text)
                        UserSelectAnswerId = options.Where(a => a.AnswerValue == i.Answer).Select(a => a.AnswerId).FirstOrDefault(),
                        UserSelectAnswerValue = q.QuestTypeId == 4 ? string.Join(", ", (i.Answer ?? "").Select(n => correct.Where(a => a.OrderBy == n.ToString()).Select(a => a.AnswerValue).FirstOrDefault())) : i.Answer,
                        CorrectAnswerId = correct.Select(a => a.AnswerId).FirstOrDefault(),
                        CorrectAnswerValue = string.Join(", ", correct.Select(a => a.AnswerValue)),
                        QuestionAnswerInfoId = i.QuestionAnswerInfoId,
                        IsCorrectAnswer = i.IsCorrectAnswer
                    }).ToList();
        }
    }
}
