/*
 * Declares question management for a user's quizzes: listing questions overall or for one quiz,
 * loading details, saving, deleting and changing status. GetMyQuizList returns an MVC SelectList
 * that a view can bind to a dropdown.
 */
using System.Collections.Generic;
using ZalleLor.Models;
using System.Web.Script.Serialization;
using System.Web.Mvc;
using System.Data.Entity.Validation;

namespace ZalleLor.Repository
{
    public interface IQuestionRepository
    {
        List<QuestionListModel> GetMyQuestions(int userId);
        List<QuestionListModel> GetMyQuestions(int userId, int quizId);
        SelectList GetMyQuizList(int userId);
        Quizzes GetQuizDetail(int quizId);
        bool DeleteQuestion(int questionId);
        List<QuestionTypes> GetQuestionTypes();
        /// <summary>
        /// Returns a bool to report the outcome and takes the acting user id separately from the
        /// model.
        /// </summary>
        bool SaveQuestion(ViewQuestionModel model, int userId);
        QuestionModel GetQuestionDetail(int questionId);
        void UpdateStatus(int questionId, int status);
    }
}
