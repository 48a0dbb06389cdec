/*
 * Backs a registration form: the Users entity being filled in, the roles offered, a
 * confirm-password value, and a message with its type.
 */
namespace ZalleLor.Models
{
    using System.Collections.Generic;
    using System.Web;

    public class RegistrationModel
    {
        public Users Form { get; set; }

        public IEnumerable<Roles> RoleList { get; set; }

        public string ConfirmPassword { get; set; }

        public string ValidationMessage { get; set; }

        public string ValidationMessageType { get; set; }
    }
}
