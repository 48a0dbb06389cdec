/*
 * Holds one user account record keyed by UserId. It carries login fields, name and company
 * details, a nullable time for a forgot-password request, and creation and modification audit
 * fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ZalleLor.Models
{
    public class Users
    {
        [Key]
        public int UserId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string CompanyLogo { get; set; }
        public System.Nullable<System.DateTime> ForgotPassTokenReq { get; set; }
        /// <summary>
        /// Unlike most fields here, UserTypeId is a non-nullable int, so a newly built Users object
        /// starts with 0.
        /// </summary>
        public int UserTypeId { get; set; }
        public System.Nullable<bool> UserStatus { get; set; }
        public System.Nullable<System.DateTime> CreatedDate { get; set; }
        public System.Nullable<int> CreatedUserId { get; set; }
        public System.Nullable<System.DateTime> ModifiedDate { get; set; }
        public System.Nullable<int> ModifiedUserId { get; set; }

    }

}
