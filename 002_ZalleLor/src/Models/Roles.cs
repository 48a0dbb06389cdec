/*
 * Describes one role by its name and group, keyed by RoleId.
 */
using System.ComponentModel.DataAnnotations;
namespace ZalleLor.Models
{
    public class Roles
    {
        [Key]
        public int RoleId { get; set; }
        public string RoleName { get; set; }
        public string RoleGroup { get; set; }
    }
}
