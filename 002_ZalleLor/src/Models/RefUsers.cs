/*
 * Entity row linking a parent user to a child user under a role, keyed by RefUserId.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;

namespace ZalleLor.Models
{
    public class RefUsers
    {
        [Key]
        public int RefUserId { get; set; }
        public int ParentUserId { get; set; }
        public int ChildUserId{ get; set; }
        public int RoleId{ get; set; }
        /// <summary>
        /// Nullable, so a link can exist without a creation date.
        /// </summary>
        public DateTime? CreatedDate{ get; set; }

    }
}
