/*
 * Entity row for one content page, keyed by ContentPageId and tied to content through a nullable
 * ContentId.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.Web;


namespace ZalleLor.Models
{
    public class ContentPages
    {
        [Key]
        public int ContentPageId { get; set; }
        public string PageDescription { get; set; }
        public int? ContentId { get; set; }
    }
    
}
