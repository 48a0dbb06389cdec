/*
 * Bundles a content record with its category, page, class, rights and message data into one object
 * that has no logic of its own. Every member is an auto-property, so all values, and any agreement
 * between related members such as selected category ids and the category lists, come from whoever
 * fills it. Two nested classes hold category rows and upload names.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace ZalleLor.Models
{
    public class ContentModel
    {
        public int ContentId { get; set; }
        public string ContentTitle { get; set; }
        /// <summary>
        /// ModifiedDate and CreatedDate are non-nullable, so they read as DateTime.MinValue if
        /// never assigned.
        /// </summary>
        public DateTime ModifiedDate { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// PublishedDate is nullable, so unpublished or unset content can stay null.
        /// </summary>
        public DateTime? PublishedDate { get; set; }
        public int Status { get; set; }
        public int PublisherId { get; set; }
        public int QuizId { get; set; }
        /// <summary>
        /// DataType.Html is only a metadata hint that lets MVC display and editor templates treat
        /// PageDesc as HTML. It does no cleaning of the markup.
        /// </summary>
        [DataType(DataType.Html)]
        public string PageDesc { get; set; }
        public string PublishOn { get; set; }
        public Categories Form { get; set; }
        public IEnumerable<CategoryList> ContCategoriesList { get; set; }
        /// <summary>
        /// The list properties are not initialized, so they stay null until assigned and callers
        /// must check before enumerating.
        /// </summary>
        public List<ContentPages> ContentPagingList { get; set; }
        public IEnumerable<Categories> CategoriesSelectList { get; set; }
        public List<int> IsCategorySelectId { get; set; }
        public bool IsCategory { get; set; }
        public string Message { get; set; }
        public string MessageType { get; set; }
        public bool IsContentTitle { get; set; }
        public bool IsCatgEdit { get; set; }
        public ContentPages PagesForm { get; set; }
        public IEnumerable<ContentPages> ContentPageSelectList { get; set; }
        public int ContentPageId { get; set; }
        public bool IsPageEdit { get; set; }
        /// <summary>
        /// As a nullable bool, IsPageDiscard has three states: null, true and false.
        /// </summary>
        public bool? IsPageDiscard { get; set; }
        public bool IsCatgDefault { get; set; }
        public bool IsPublished { get; set; }
        public string StatusName { get; set; }
        public PageRightsModel PageRights { get; set; }
        public int PageIndex { get; set; }
        public bool IsContentListPreview { get; set; }
        public int? PublishedUserId { get; set; }

        public List<Classes> Assigned_ClassList { get; set; }
        public List<Classes> Available_ClassList { get; set; }

        public class CategoryList
        {
            public int CategoryId { get; set; }
            public string CategoryName { get; set; }
            /// <summary>
            /// This PublisherId is nullable, unlike the outer ContentModel.PublisherId.
            /// </summary>
            public int? PublisherId { get; set; }
            public bool ContCat { get; set; }
        }
        public class UploadImages
        {
            /// <summary>
            /// FileName and FolderName are separate lists, and nothing here keeps their lengths or
            /// order matched.
            /// </summary>
            public List<string> FileName { get; set; }
            public List<string> FolderName { get; set; }
        }
    }
}
