/*
 * Entity row naming one right by module and page, keyed by RightId.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;


namespace ZalleLor.Models
{
    public class Rights
    {
        [Key]
        public int RightId { get; set; }
        public string ModuleName { get; set; }
        public string PageName { get; set; }
    }
}
