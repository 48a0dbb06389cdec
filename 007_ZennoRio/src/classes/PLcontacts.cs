/*
 * Holds one contact message as five strings: name, email, phone number, subject and message text.
 * All are plain get/set properties with no validation, so any field left unset reads null. Keeping
 * PhoneNo as a string preserves leading zeros and symbols such as a plus sign.
 */
namespace ZennoRio.classes
{
    public class PLcontacts
    {
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _Email;

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }
        private string _PhoneNo;

        public string PhoneNo
        {
            get { return _PhoneNo; }
            set { _PhoneNo = value; }
        }
        private string _Subject;

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }
        private string _Message;

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
    }
}
