/*
 * Plain record for a question type: a name, a data type string and an optional order value.
 */
namespace ZalleLor.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class QuestionTypes
    {
        [Key]
        public int QuestTypeId { get; set; }
        public string QuestTypeName { get; set; }
        public string QuestDataType { get; set; }
        public Nullable<int> QuestTypeOrder { get; set; }
    }
}
