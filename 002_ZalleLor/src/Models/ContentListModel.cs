/*
 * Holds a content listing in one object: a single row's fields, feedback text, page rights and
 * paging values, plus nested lists of the same type for the full and current-page sets. Nothing
 * here fills or relates these lists, so the caller keeps them consistent.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;


namespace ZalleLor.Models
{
    /// <summary>
    /// Model for Content List
    /// </summary>
    public class ContentListModel
    {
        public int ContentId { get; set; }
        public string ContentTitle { get; set; }
        public string Author { get; set; }
        /// <summary>
        /// A list, so one item can carry several category names; it stays null until a caller sets
        /// it.
        /// </summary>
        public List<string> Category { get; set; }
        /// <summary>
        /// LastEdit, DateAdded and PublishedDate are strings, so their format is chosen by whoever
        /// fills them; the nested overview type keeps PublishedDate as DateTime? instead.
        /// </summary>
        public string LastEdit { get; set; }
        public string DateAdded { get; set; }
        public int Status { get; set; }
        public string PageDesc { get; set; }
        public string PublishedDate { get; set; }
        /// <summary>
        /// Self-typed, so rows can nest; nothing here limits the depth.
        /// </summary>
        public IEnumerable<ContentListModel> GetList { get; set; }
        public string Message { get; set; }
        public string MessageType { get; set; }
        public List<ContentPages> ContentPagingList { get; set; }
        public int ContentPageId { get; set; }
        public bool IsPageFilter { get; set; }
        public bool IsExam { get; set; }
        public PageRightsModel PageRights { get; set; }


        public List<ContentListModel> TotalContentList { get; set; }
        public List<ContentListModel> PageContentList { get; set; }
        /// <summary>
        /// CurrentPage and NumberOfPages are plain ints with no range check here, so the two can
        /// disagree.
        /// </summary>
        public int CurrentPage { get; set; }
        public int NumberOfPages { get; set; }
        public List<OverViewClassContent> OverViewClsContent { get; set; }
        public List<OverViewClasses> OverViewClass { get; set; }

        public class OverViewClassContent
        {
            public int ContentId { get; set; }
            public string ContentTitle { get; set; }
            /// <summary>
            /// Nullable, unlike the outer Status, so a missing status stays distinct from zero.
            /// </summary>
            public int? ContentStatus { get; set; }
            public IEnumerable<string> CategoryNames { get; set; }
            public DateTime? PublishedDate { get; set; }
            public int NoOfStudents { get; set; }
            public int ExamAttended { get; set; }
        }
    }
}
