/*
 * Reads and writes quiz questions, their answers and their images through one Entity Framework
 * context supplied by the caller. The list and lookup methods filter questions through their
 * quiz's publisher. SaveQuestion inserts or updates the question row first, then replaces its
 * answers and reconciles its image using the question's key. Deletion removes answers and images
 * before the question itself. The repository disposes the context it was given, so callers should
 * not use that context after disposing the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZalleLor.Models;
using System.Web.Mvc;
using ZalleLor.Repository;
using System.Data;
using System.Data.Entity;
namespace ZalleLor.DAL
{
    
    public class QuestionRepository : IQuestionRepository, IDisposable
    {
        
            /// <summary>
            /// Every query and save in the class goes through this one context, so all changes
            /// share its change tracking.
            /// </summary>
            public SQLDBContext sqldbcontext;
            /// <summary>
            /// Set by Dispose(bool) so that a second Dispose call does not dispose the context
            /// again.
            /// </summary>
            private bool disposed = false;
            //Constructor
            public QuestionRepository(SQLDBContext _sqldbcontext)
            {
                sqldbcontext = _sqldbcontext;
            }
            #region Get My Question List
            public List<QuestionListModel> GetMyQuestions(int userId)
            {
                // Joins each question to its quiz so that only questions in quizzes published by
                // userId are returned, across all of that user's quizzes; a null QuestionStatus is
                // reported as 0.
                return (from q in sqldbcontext.Questions
                        join quiz in sqldbcontext.Quizzes on q.QuizId equals quiz.QuizId
                        where quiz.PublisherUserId == userId
                        select new QuestionListModel
                        {
                            QuestionId=q.QuestionId,
                            QuestionDescription=q.QuestionDescription,
                            QuestionStatus= (q.QuestionStatus ?? 0),
                        }).ToList();

            }
            public List<QuestionListModel> GetMyQuestions(int userId, int quizId)
            {
                // Same projection as the single-argument overload, narrowed to one quiz; a quiz
                // owned by another user yields an empty list.
                return (from q in sqldbcontext.Questions
                        join quiz in sqldbcontext.Quizzes on q.QuizId equals quiz.QuizId
                        where quiz.PublisherUserId == userId && quiz.QuizId == quizId
                        select new QuestionListModel
                        {
                            QuestionId = q.QuestionId,
                            QuestionDescription = q.QuestionDescription,
                            QuestionStatus = (q.QuestionStatus ?? 0),
                        }).ToList();
            }
            public SelectList GetMyQuizList(int userId)
            {
                var quizList = (from quiz in sqldbcontext.Quizzes
                                               where quiz.PublisherUserId == userId
                                               select new
                                               {
                                                   QuizTitle = quiz.QuizTitle,
                                                   QuizId = quiz.QuizId,
                                                   Selected=false,
                                               }).ToList();

                // QuizId becomes each option's value and QuizTitle its displayed text.
                SelectList s = new SelectList(quizList, "QuizId", "QuizTitle");
                return s;
            }
            public Quizzes GetQuizDetail(int quizId)
            {
                // Returns null when no quiz has this id.
                return sqldbcontext.Quizzes.Where(q => q.QuizId == quizId).FirstOrDefault();
            }
            public bool DeleteQuestion(int questionId)
            {
                // Answers and then images are removed before the question row, and each removal is
                // saved as it happens.
                var answerList = sqldbcontext.QuestionAnswers.Where(x => x.QuestionId == questionId).ToList();
                foreach (var answer in answerList)
                {
                    sqldbcontext.QuestionAnswers.Remove(answer);
                    sqldbcontext.SaveChanges();
                }
                var imageList = sqldbcontext.QuestionImages.Where(x => x.QuestionId == questionId).ToList();
                foreach (var image in imageList)
                {
                    sqldbcontext.QuestionImages.Remove(image);
                    sqldbcontext.SaveChanges();

                }
                // The question is removed last; false is returned when it does not exist, even
                // though any answers and images matching the id have already been removed.
                var QuestionObj = sqldbcontext.Questions.Where(x => x.QuestionId == questionId).FirstOrDefault();
                if (QuestionObj != null)
                {
                    sqldbcontext.Questions.Remove(QuestionObj);
                    sqldbcontext.SaveChanges();
                    return true;
                }
                return false;
            }
            #endregion
            #region Question Create/Update
            public List<QuestionTypes> GetQuestionTypes()
            {
                return sqldbcontext.QuestionTypes.ToList();
            }
            public bool SaveQuestion(ViewQuestionModel model, int userId)
            {
                //Question
                var QuestionObj = sqldbcontext.Questions.Where(x => x.QuestionId == model.QuestionModel.Question.QuestionId).FirstOrDefault();

                // No stored question with the posted id means an insert: creation fields are
                // stamped and status starts at 1. After SaveChanges, Entity Framework writes the
                // store-generated key back onto the posted entity, which the check below relies
                // on.
                if (QuestionObj == null)
                {
                    model.QuestionModel.Question.CreatedDate = DateTime.Now;
                    model.QuestionModel.Question.CreatedUserId = userId;
                    model.QuestionModel.Question.QuestionStatus = 1;
                    sqldbcontext.Questions.Add(model.QuestionModel.Question);
                    sqldbcontext.SaveChanges();
                }
                else
                {
                    // Update path: only description, type, quiz and the modification fields are
                    // copied onto the tracked row, so created fields and status keep their stored
                    // values.
                    var QuestionObjInner = sqldbcontext.Questions.Where(x => x.QuestionId == model.QuestionModel.Question.QuestionId).FirstOrDefault();
                    QuestionObjInner.ModifiedDate = DateTime.Now;
                    QuestionObjInner.ModifiedUserId = userId;
                    QuestionObjInner.QuestionDescription = model.QuestionModel.Question.QuestionDescription;
                    QuestionObjInner.QuestTypeId = model.QuestionModel.Question.QuestTypeId;
                    QuestionObjInner.QuizId = model.QuestionModel.Question.QuizId;
                    sqldbcontext.Entry(QuestionObjInner).State = EntityState.Modified;
                    sqldbcontext.SaveChanges();
                }


                // A key of 0 here means the question was not saved, so answers and images are left
                // untouched and false is returned.
                if (model.QuestionModel.Question.QuestionId > 0)
                {
                    //Answer
                    model.QuestionModel.AnswerList.ForEach(x => x.QuestionId = model.QuestionModel.Question.QuestionId);
                    var answerList = sqldbcontext.QuestionAnswers.Where(answer => answer.QuestionId == model.QuestionModel.Question.QuestionId);

                    // Answers are replaced wholesale: every stored answer is deleted and saved
                    // before the posted list is added, so a posted list of, for example, three
                    // answers always leaves exactly three stored.
                    foreach (var answer in answerList)
                    {
                        sqldbcontext.QuestionAnswers.Remove(answer);
                    }
                    sqldbcontext.SaveChanges();
                    foreach (var answer in model.QuestionModel.AnswerList)
                    {
                        sqldbcontext.QuestionAnswers.Add(answer);
                    }
                    sqldbcontext.SaveChanges();

                    //Image
                    var existImage = sqldbcontext.QuestionImages.Where(x => x.QuestionId == model.QuestionModel.Question.QuestionId).FirstOrDefault();
                    var newImage = model.QuestionModel.ImageList.Where(x => x.ImageId == 0).FirstOrDefault();
                    QuestionImages oldImage = model.QuestionModel.ImageList.Where(x => x.ImageId != 0).FirstOrDefault();
                    // If no kept image was posted, the first stored image is deleted. A posted
                    // image with ImageId 5 and none with 0 leaves the stored image as it is.
                    if (oldImage == null)
                    {
                        if (existImage != null)
                        {
                            sqldbcontext.QuestionImages.Remove(existImage);
                            sqldbcontext.SaveChanges();
                        }
                    }

                    // A new upload is linked to the question and added, whether or not an older
                    // image was kept.
                    if (newImage != null)
                    {
                        newImage.QuestionId = model.QuestionModel.Question.QuestionId;
                        sqldbcontext.QuestionImages.Add(newImage);
                        sqldbcontext.SaveChanges();
                    }


                    return true;
                }
                return false;

            }
            public QuestionModel GetQuestionDetail(int questionId)
            {
                // An id of 0 or less produces a blank question with an empty answer list for a
                // create form; ImageList is assigned only for ids above 0.
                QuestionModel model = new QuestionModel();
                if (questionId > 0)
                {

                    model.Question = sqldbcontext.Questions.Where(x => x.QuestionId == questionId).FirstOrDefault();
                }
                else
                {
                    model.Question = new Questions();
                }
                if (questionId > 0)
                {
                    // Type id 4 loads its answers split by AnswerGroup into GroupA and GroupB
                    // lists, and its AnswerList holds only the GroupB answers, sorted by OrderBy.
                    if (model.Question.QuestTypeId == 4)
                    {
                        model.MatchAList = sqldbcontext.QuestionAnswers.Where(x => x.QuestionId == questionId && x.AnswerGroup == "GroupA").ToList();
                        model.MatchBList = sqldbcontext.QuestionAnswers.Where(x => x.QuestionId == questionId && x.AnswerGroup == "GroupB").ToList();
                        model.AnswerList = new List<QuestionAnswers>();
                        model.AnswerList.AddRange(model.MatchBList.OrderBy(x => x.OrderBy));
                    }
                    else
                    {
                        model.MatchAList = new List<QuestionAnswers>();
                        model.MatchBList = new List<QuestionAnswers>();
                        // Any other type gets empty match lists and all of its answers sorted by
                        // OrderBy.
                        model.AnswerList = sqldbcontext.QuestionAnswers.Where(x => x.QuestionId == questionId).OrderBy(x => x.OrderBy).ToList();
                    }
                }
                else
                {
                    model.AnswerList = new List<QuestionAnswers>();
                }
                if (questionId > 0)
                {
                    model.ImageList = sqldbcontext.QuestionImages.Where(x => x.QuestionId == questionId).ToList();
                }
                return model;
            }
            public void UpdateStatus(int questionId, int status)
            {

                // Sets only the status column and saves it immediately.
                var Question = sqldbcontext.Questions.Where(x => x.QuestionId == questionId).FirstOrDefault();
                Question.QuestionStatus = status;
                sqldbcontext.Entry(Question).State = EntityState.Modified;
                sqldbcontext.SaveChanges();
            }
            #endregion
            #region Dispose


            public void Save()
            {
                // Saves pending changes through the shared context; validation failures are
                // rethrown with a readable message.
                try
                {
                    sqldbcontext.SaveChanges();
                }
                catch (System.Data.Entity.Validation.DbEntityValidationException e)
                {
                    string errorString = string.Empty;

                    // Each entity's type and state is followed by one "- Property" entry per
                    // failed property, concatenated into a single string.
                    foreach (var eve in e.EntityValidationErrors)
                    {

                        errorString += string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                        foreach (var ve in eve.ValidationErrors)
                        {
                            errorString += string.Format(
                             "- Property: \"{0}\", Error: \"{1}\"",
                             ve.PropertyName, ve.ErrorMessage);
                        }
                    }
                    // The new exception keeps the original validation errors and wraps the caught
                    // exception as its inner exception, so callers see the detailed message
                    // without losing the original error.
                    throw new System.Data.Entity.Validation.DbEntityValidationException(errorString, e.EntityValidationErrors, e);
                }
            }
            protected virtual void Dispose(bool disposing)
            {
                // The context is disposed only on an explicit Dispose call (disposing is true) and
                // only once.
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
                // There is no finalizer in this class to suppress, but the call keeps the standard
                // dispose pattern for subclasses.
                GC.SuppressFinalize(this);
            }
            #endregion
        
    }
}
