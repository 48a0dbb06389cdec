/*
 * Entity row granting one right to one user under a publisher, keyed by RefUserPermissionId.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;

namespace ZalleLor.Models
{
    public class RefUsersPermission
    {
        [Key]
        public int RefUserPermissionId { get; set; }
        public int UserId { get; set; }
        public int RightId { get; set; }
        public int PublisherUserId { get; set; }
    }
}
