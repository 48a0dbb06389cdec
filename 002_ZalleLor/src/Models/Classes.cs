using System.ComponentModel.DataAnnotations;

namespace ZalleLor.Models
{
    public class Classes
    {
        [Key]
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public string ClassDescription { get; set; }
        public System.Nullable<bool> ClassType { get; set; }
        public System.Nullable<int> ClassStatus { get; set; }
        public System.Nullable<bool> IsProfitable { get; set; }
        public System.Nullable<decimal> ProfitAmount { get; set; }
        public System.Nullable<int> PublisherUserId { get; set; }
        public System.Nullable<int> PublishedUserId { get; set; }
        public System.Nullable<System.DateTime> PublishedDate { get; set; }
        public System.Nullable<System.DateTime> CreatedDate { get; set; }
        public System.Nullable<int> CreatedUserId { get; set; }
        public System.Nullable<System.DateTime> ModifiedDate { get; set; }
        public System.Nullable<int> ModifiedUserId { get; set; }
        public string AccessCode { get; set; }
        public string AccessCodePwd { get; set; }
        public System.Nullable<int> AssignedUserId { get; set; }
        public System.Nullable<int> AssignedUserAttempts { get; set; }
        public System.Nullable<System.DateTime> AssignedUserRequestDate { get; set; }
    }

    public class Categories
    {
        [Key]
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryDescription { get; set; }
        public System.Nullable<int> PublisherUserId { get; set; }
        public System.Nullable<int> CreatedUserId { get; set; }
        public System.Nullable<int> ModifiedUserId { get; set; }
    }

    public class ContentAttachments
    {
        [Key]
        public int AttachmentId { get; set; }
        public System.Nullable<int> ContentId { get; set; }
        public string ContentFilename { get; set; }
        public string FolderFileName { get; set; }
    }
}
