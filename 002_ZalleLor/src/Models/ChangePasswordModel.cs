/*
 * Carries a password change form: the user ids, the old password, the new password typed twice,
 * and a message with its type for the page to show.
 */
namespace ZalleLor.Models
{
    using System.Web;

    public class ChangePasswordModel
    {
        #region Properties

        public int CurrentUserId { get; set; }

        public int PublisherUserId { get; set; }

        public string OldPassword { get; set; }

        public string NewPassword { get; set; }

        public string ReTypePassword { get; set; }

        public string ValidationMessage { get; set; }

        public string ValidationMessageType { get; set; }
        #endregion
    }
}
