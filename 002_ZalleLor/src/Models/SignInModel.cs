/*
 * Sign-in form model whose data annotations make MVC validation require Email and Password, cap
 * Email at 50 characters and accept passwords of 6 to 100 characters. The other properties carry a
 * message with its type and the remember-me choices.
 */
namespace ZalleLor.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.Web;

    public class SignInModel
    {
        #region Properties

        [Required(ErrorMessage = "Username is required.")]
        [StringLength(50)]
        public string Email { get; set; }

        [Required(ErrorMessage = "Password is required.")]
        [DataType(DataType.Password)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [StringLength(100, MinimumLength = 6, ErrorMessage = "The {0} must be at least {2} characters long.")]
        public string Password { get; set; }

        public string ValidationMessage { get; set; }

        public string ValidationMessageType { get; set; }

        public bool RememberMe { get; set; }

        public string RememberMePassword { get; set; }
        #endregion
    }
}
