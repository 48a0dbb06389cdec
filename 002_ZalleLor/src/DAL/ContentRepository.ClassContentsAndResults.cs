/*
 * Builds the publisher-side read models for two screens: the contents assigned to a class, and the
 * per-question breakdown of one quiz report. Both methods first load the main rows and collect
 * their ids. They then fetch the related rows for all those ids in one query and share them out
 * per item in memory. This way categories, options and images are each queried once, not once per
 * row. Everything goes through the partial class's sqldbcontext field, and nothing here calls
 * SaveChanges.
 */
using System.Collections.Generic;
using System.Linq;
using ZalleLor.Models;

namespace ZalleLor.DAL
{
    public partial class ContentRepository
    {
        /// <summary>
        /// The contents assigned to a class, with their categories, the class's subscribed students and how many
        /// quiz reports their quiz has.
        /// </summary>
        public List<ContentListModel.OverViewClassContent> GetContentsbyClassId(int ClassId)
        {
            // The join keeps only class links whose content row exists. ToList runs the query now,
            // so the ids can be collected and reused by the next query.
            var contents = (from cc in sqldbcontext.ClassContents
                            join c in sqldbcontext.Contents on cc.ContentId equals c.ContentId
                            where cc.ClassId == ClassId
                            select c).ToList();
            // The ids are held as int? so the list can be used with Contains against cc.ContentId
            // in the translated query. A class with no contents gives an empty list, and the
            // category query then returns no rows.
            var contentIds = contents.Select(c => (int?)c.ContentId).ToList();
            // One query fetches the category names for every content of the class. A content in
            // several categories yields several rows here, and each content later picks out its
            // own names.
            var categories = (from cc in sqldbcontext.ContentCategories
                              join cat in sqldbcontext.Categories on cc.CategoryId equals cat.CategoryId
                              where contentIds.Contains(cc.ContentId)
                              select new { cc.ContentId, cat.CategoryName }).ToList();
            // Counted once and copied to every item, so NoOfStudents is the same for all contents
            // of the class. Only subscriptions with SubscriptionStatus 1 are counted; for example,
            // three such rows give 3 on each item.
            int students = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == ClassId && s.SubscriptionStatus == 1).Count();
            // ExamAttended runs one count query per content that has a QuizId. A content with no
            // quiz gets 0 without a query.
            return contents.Select(c => new ContentListModel.OverViewClassContent()
            {
                ContentId = c.ContentId,
                ContentTitle = c.ContentTitle,
                ContentStatus = c.ContentStatus,
                PublishedDate = c.PublishedDate,
                CategoryNames = categories.Where(x => x.ContentId == c.ContentId).Select(x => x.CategoryName).ToList(),
                NoOfStudents = students,
                ExamAttended = c.QuizId == null ? 0 : sqldbcontext.QuizReports.Where(r => r.QuizId == c.QuizId).Count()
            }).ToList();
        }

        /// <summary>
        /// The questions answered in one quiz report, with the options, the given and the correct answer.
        /// </summary>
        public List<StudentQuestionAnswer> StudentQuizResult(int QuizReportId)
        {
            // Pairs each stored answer of the report with its question. The inner join drops
            // answer rows whose question no longer exists.
            var infos = (from i in sqldbcontext.QuestionAnswerInfo
                         join q in sqldbcontext.Questions on i.QuestionId equals q.QuestionId
                         where i.QuizReportId == QuizReportId
                         select new { i, q }).ToList();
            var questionIds = infos.Select(x => x.i.QuestionId).ToList();
            // The options and images for all answered questions are loaded in two queries, then
            // filtered per question in memory.
            var answers = sqldbcontext.QuestionAnswers.Where(a => questionIds.Contains(a.QuestionId)).ToList();
            var images = sqldbcontext.QuestionImages.Where(m => questionIds.Contains(m.QuestionId)).ToList();
            return infos.Select(x =>
            {
                // All stored options for this question. They are returned as Answers and also
                // searched below for the correct and the chosen option.
                var options = answers.Where(a => a.QuestionId == x.q.QuestionId).ToList();
                // A question may have several correct options. CorrectAnswerId takes the first
                // one's id, while CorrectAnswerValue joins all their values with ", ", so correct
                // values A and C give "A, C". With no correct option, the id is 0 and the value is
                // empty.
                var correct = options.Where(a => a.CorrectAnswer == true).ToList();
                // The reader's answer is stored as the chosen or typed value (matching: the order of the choices).
                int selected = options.Where(a => a.AnswerValue == x.i.Answer).Select(a => a.AnswerId).FirstOrDefault();
                // UserSelectAnswerId is 0 whenever no option's AnswerValue equals the stored
                // answer. UserSelectAnswerValue still carries the raw stored answer.
                return new StudentQuestionAnswer()
                {
                    QuestionId = x.q.QuestionId,
                    QuestionDescription = x.q.QuestionDescription,
                    QuestionTypeId = x.q.QuestTypeId,
                    Status = x.q.QuestionStatus,
                    CreatedDate = x.q.CreatedDate,
                    ModifiedDate = x.q.ModifiedDate,
                    Answers = options,
                    UserSelectAnswerId = selected,
                    UserSelectAnswerValue = x.i.Answer,
                    CorrectAnswerId = correct.Select(a => a.AnswerId).FirstOrDefault(),
                    CorrectAnswerValue = string.Join(", ", correct.Select(a => a.AnswerValue)),
                    QuestionImage = images.Where(m => m.QuestionId == x.q.QuestionId).ToList(),
                    QuestionAnswerInfoId = x.i.QuestionAnswerInfoId,
                    IsCorrectAnswer = x.i.IsCorrectAnswer
                };
            }).ToList();
        }
    }
}
