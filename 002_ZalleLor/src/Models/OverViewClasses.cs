/*
 * Holds one class summary row with nullable status fields and two counts, which default to zero
 * until the filler sets them.
 */
using System;
using System.Web;

namespace ZalleLor.Models
{
    public class OverViewClasses
    {
        public int ClasId { get; set; }
        public string ClassName { get; set; }
        public string CategoryName { get; set; }
        public string ClassDescription { get; set; }
        public bool? ClassType { get; set; }
        public int? ClassStatus { get; set; }
        public DateTime? PublishedDate { get; set; }
        public int NoOfContents { get; set; }
        public int NoOfStudents { get; set; }
    }
}
