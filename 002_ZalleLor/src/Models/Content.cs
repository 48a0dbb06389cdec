/*
 * Defines two persisted entities: Contents holds a content item's title, description and audit
 * timestamps with user ids, and ContentCategories links content ids to category ids. Each class
 * marks its primary key with the Key attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace ZalleLor.Models
{
    public class Contents
    {
        [Key]
        public int ContentId { get; set; }
        public string ContentTitle { get; set; }
        public System.Nullable<System.DateTime> CreatedDate { get; set; }
        public System.Nullable<int> CreatedUserId { get; set; }
        public System.Nullable<System.DateTime> ModifiedDate { get; set; }
        public System.Nullable<int> ModifiedUserId { get; set; }
        public System.Nullable<System.DateTime> PublishedDate { get; set; }
        public System.Nullable<int> PublishedUserId { get; set; }
        public System.Nullable<int> PublisherUserId { get; set; }
        public System.Nullable<int> QuizId { get; set; }
        public System.Nullable<int> ContentStatus { get; set; }
        public string ContentDescription { get; set; }


    }

    /// <summary>
    /// Each row pairs one ContentId with one CategoryId, so a content item in several categories
    /// needs several rows. Both ids are nullable, so a row can exist with either side unset.
    /// </summary>
    public class ContentCategories
    {
        [Key]
        public int ContCatId { get; set; }
        public System.Nullable<int> ContentId { get; set; }
        public System.Nullable<int> CategoryId { get; set; }
    }

}
