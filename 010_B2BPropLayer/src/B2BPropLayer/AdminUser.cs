/*
 * A mutable record for one admin member: an id, an email, three password strings and an active
 * flag. Each is held in a private field behind a pass-through property.
 */
namespace B2BPropLayer
{
    public class AdminUser
    {

        private int _memberId;
        private string _emailID;
        /// <summary>
        /// The three password fields are independent strings. The class does not compare or hash
        /// them and does not require any of them to be set.
        /// </summary>
        private string _password1;
        private string _password2;
        private string _password3;
        private bool _activeStatus;

        public int MemberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }

        public string EmailID
        {
            get { return _emailID; }
            set { _emailID = value; }
        }

        public string Password1
        {
            get { return _password1; }
            set { _password1 = value; }
        }

        public string Password2
        {
            get { return _password2; }
            set { _password2 = value; }
        }

        public string Password3
        {
            get { return _password3; }
            set { _password3 = value; }
        }

        public bool ActiveStatus
        {
            get { return _activeStatus; }
            set { _activeStatus = value; }
        }
    }
}
