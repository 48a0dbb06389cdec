/*
 * Declares the data operations behind content authoring: content items, their pages and
 * attachments, categories and the links from content to categories and classes, plus read views
 * for overviews, student results and quiz lookups. Inserts, updates and most deletes return
 * nothing, and a parameterless Save member sits beside them.
 */
using System.Collections.Generic;
using ZalleLor.Models;

namespace ZalleLor.Repository
{
    public interface IContentRepository
    {
        IEnumerable<Contents> GetContentList(string ContentTitle,int UserId);
        IEnumerable<ContentPages> GetContentPages(int ContentId);
        IEnumerable<Contents> GetAllContentList();
        IEnumerable<Contents> GetContentListById(int ContentId);
        List<Contents> GetContentListbyUserId(int UserID);
        string GetContentTitle(int ContentId);
        int GetContentId(string ContentTitle);
        void InsertContent(Contents Content);
        void InsertContentPage(ContentPages ContentPage);
        void InsertContentPageAttach(ContentAttachments ContentPageAtt);
        void UpdateContent(Contents Content);
        void UpdateContentPage(ContentPages ContentPage);
        bool DeleteContent(int ContId);
        /// <summary>
        /// GetContPageId and GetContIdbyPageId map in opposite directions between a content id and
        /// a page id.
        /// </summary>
        int GetContPageId(int ContId);
        int GetContIdbyPageId(int PageId);
        void Save();

        /// <summary>
        /// Categories are scoped by user id here and in GetCategoryId, while GetCategorybyId and
        /// DeleteCategories use the category id alone.
        /// </summary>
        IEnumerable<Categories> GetCategories(int UserId);
        void InsertCategories(Categories Categories);
        void DeleteCategories(int CategoryId);
        void UpdateCategories(Categories Catg);
        void InsertContCategories(ContentCategories ContCategories);
        /// <summary>
        /// DeleteContCategories and DeleteContPages take a content id rather than a row id, unlike
        /// DeleteContPagebyId, which takes a page id.
        /// </summary>
        void DeleteContCategories(int ContentId);
        void DeleteContPages(int ContentId);
        List<ContentCategories> GetContentCategory(int ContentId);
        List<string> GetCategoryName(int ContId);
        List<int> GetCategoryContentId(int CatgId);
        Categories GetCategorybyId(int CatgId);
        int GetCategoryId(string CatgName, int UserId);
        string GetUsername(int UserId);
        string PageDesc(int PageId);
        List<string> GetContentImageUrl(int ContentId);
        void DeleteContPagebyId(int PageId);
        List<ContentListModel.OverViewClassContent> GetContentsbyClassId(int ClassId);
        List<OverViewContentStudent> GetStudentsbyContentId(int ContentId);

        /// <summary>
        /// The date range arrives as strings, so parsing and format rules are left to the
        /// implementation.
        /// </summary>
        List<OverViewClasses> GetOverviewClasses(int PublisherId, string FromDate, string ToDate);

        /// <summary>
        /// Contents are requested for one student within one publisher's account.
        /// </summary>
        List<StudentContent> GetContentsbyStudentId(int StudentId, int publisherUserId);

        /// <summary>
        /// The quiz result, the student and the content are each looked up from the same quiz
        /// report id.
        /// </summary>
        List<StudentQuestionAnswer> StudentQuizResult(int QuizReportId);
        Users StudentbyQuizRptId(int QuizReportId);
        Classes GetClassbyId(int ClassId);
        Contents ContentbyQuizRptId(int QuizReportId);
        List<Contents> ContentbyQuizId(int QuizId);

        List<Classes> GetAvailableClasses(int PublisherUserId);
        List<Classes> GetAssignedClasses(int ContentId);

        /// <summary>
        /// InsertClassCont adds one class-content link, while DeleteClassCont is keyed by ContentId
        /// instead.
        /// </summary>
        void InsertClassCont(ClassContents ClsCont);
        void DeleteClassCont(int ContentId);
    }
}
