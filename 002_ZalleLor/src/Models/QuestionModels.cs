/*
 * Groups question screen data. ViewQuestionModel combines a quiz selector, a bulk-action list, one
 * page of QuestionListModel rows and a QuestionModel under edit. QuestionModel gathers one
 * question with its type, answer, image and match lists. PendingMessageStyle is the only member
 * with a non-default starting value.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace ZalleLor.Models
{
    public class ViewQuestionModel
    {
        public int SelectedQuizId { get; set; }
        public string PendingQuestionMessage { get; set; }

        /// <summary>
        /// This inline CSS is the starting value of PendingMessageStyle. Assigning the property
        /// replaces it entirely, and assigning null leaves no style.
        /// </summary>
        string _pendingMessageStyle = "float: left; color: Red; font-size: 9pt; line-height: 9pt; margin-top: 8px;padding: 3px; margin-left: 5px; background-color: #FCEAEA; border: 1px solid #FF0000;";

        public string PendingMessageStyle
        {
            get { return _pendingMessageStyle; }
            set { _pendingMessageStyle = value; }
        }
        /// <summary>
        /// The SelectList instances come from System.Web.Mvc and must be built by the caller before
        /// the view renders its dropdowns.
        /// </summary>
        public SelectList QuizList { get; set; }
        public SelectList BulkActionList { get; set; }
        public List<QuestionListModel> CurrentPageList { get; set; }

        public QuestionModel QuestionModel { get; set; }

        public PageRightsModel PageRights { get; set; }

        public string ValidationMessage { get; set; }
        public string ValidationMessageType { get; set; }
    }

    public class QuestionListModel
    {
        public int QuestionId { get; set; }
        public string QuestionDescription { get; set; }
        public int QuestionStatus { get; set; }
    }

    public class QuestionModel
    {
        public Questions Question { get; set; }
        public List<QuestionTypes> TypeList { get; set; }
        public List<QuestionAnswers> AnswerList { get; set; }
        public List<QuestionImages> ImageList { get; set; }
        /// <summary>
        /// MatchAList and MatchBList use the same QuestionAnswers type as AnswerList. Nothing here
        /// links the items of one match list to the other.
        /// </summary>
        public List<QuestionAnswers> MatchAList { get; set; }
        public List<QuestionAnswers> MatchBList { get; set; }
    }

    public class ImageModel
    {
        public int ImageId { get; set; }
        public string ImageReferenceName { get; set; }
        public string ImageOrginalName { get; set; }
    }
}
