/*
 * Plain link record pairing a content id with a class id, either of which may be null.
 */
namespace ZalleLor.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class ClassContents
    {
        [Key]
        public int ClassContentId { get; set; }
        public Nullable<int> ContentId { get; set; }
        public Nullable<int> ClassId { get; set; }
    }
}
