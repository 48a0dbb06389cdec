/*
 * Holds state for a forgot-password page: the email entered, a Users form with its confirmation
 * password, flags for success and an expired session, and a message with its type.
 */
namespace ZalleLor.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.Web;

    public class ForgotPasswordModel
    {
        #region Properties

        public string Email { get; set; }

        public string ConfirmPassword { get; set; }

        public Users UserForm { get; set; }

        public bool IsForgotSuccess { get; set; }

        public bool IsForgotSessionExpired { get; set; }

        public string ValidationMessage { get; set; }

        public string ValidationMessageType { get; set; }
        #endregion
    }
}
