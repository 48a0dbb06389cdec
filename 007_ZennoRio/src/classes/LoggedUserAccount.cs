/*
 * Carries a signed-in user's integer id with email, names, a profile image and three social-link
 * strings, all as plain get/set properties with no checks or derived values. Any member not
 * assigned keeps its default: 0 for User_Id and null for every string.
 */
namespace ZennoRio.classes
{
    public class LoggedUserAccount
    {
        /// <summary>
        /// User_Id is an int, so a fresh instance reads 0 until set, and callers cannot tell that
        /// apart from a real id of 0.
        /// </summary>
        private int _User_Id;

        public int User_Id
        {
            get { return _User_Id; }
            set { _User_Id = value; }
        }
        private string _Email;

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }
        private string _FirstName;

        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }
        private string _LastName;

        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }
        private string _ProfileImage;

        public string ProfileImage
        {
            get { return _ProfileImage; }
            set { _ProfileImage = value; }
        }
        /// <summary>
        /// Facebook, Twitter and LinkedIn are free-form strings, and nothing here checks their
        /// format.
        /// </summary>
        private string _Facebook;

        public string Facebook
        {
            get { return _Facebook; }
            set { _Facebook = value; }
        }
        private string _Twitter;

        public string Twitter
        {
            get { return _Twitter; }
            set { _Twitter = value; }
        }
        private string _LinkedIn;

        public string LinkedIn
        {
            get { return _LinkedIn; }
            set { _LinkedIn = value; }
        }
    }
}
