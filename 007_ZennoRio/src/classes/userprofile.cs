/*
 * Gathers the values a profile edit works with into one object: names, email, title, description,
 * country, language, city, three social URLs, username, password-change fields, dates, two ids and
 * two Web Forms controls. The FileUpload and Image members are references to
 * System.Web.UI.WebControls controls, not file bytes or image data, so an instance points at the
 * controls it was given. Every member is a plain get/set property with no checks or derived
 * values.
 */
using System;
using System.Web.UI.WebControls;

namespace ZennoRio.classes
{
    public class userprofile
    {
        /// <summary>
        /// ProfilePicture carries the upload control itself, and the posted file is read through
        /// that control. profilepicname is a separate string that nothing here fills from it.
        /// </summary>
        private FileUpload _ProfilePicture;

        public FileUpload ProfilePicture
        {
            get { return _ProfilePicture; }
            set { _ProfilePicture = value; }
        }

        private string _userFirstName;

        public string userFirstName
        {
            get { return _userFirstName; }
            set { _userFirstName = value; }
        }

        private string _userLastName;

        public string userLastName
        {
            get { return _userLastName; }
            set { _userLastName = value; }
        }

        private string _userEmailaddress;

        public string userEmailaddress
        {
            get { return _userEmailaddress; }
            set { _userEmailaddress = value; }
        }
        private string _Title;

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        private string _Description;

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        private string _Country;

        public string Country
        {
            get { return _Country; }
            set { _Country = value; }
        }
        private string _Language;

        public string Language
        {
            get { return _Language; }
            set { _Language = value; }
        }
        /// <summary>
        /// The facebookurl, Twitterurl and Linkedinurl strings are not checked as URLs here, so any
        /// text can be stored.
        /// </summary>
        private string _facebookurl;
        public string facebookurl
        {
            get { return _facebookurl; }
            set { _facebookurl = value; }
        }
        private string _Twitterurl;
        public string Twitterurl
        {
            get { return _Twitterurl; }
            set { _Twitterurl = value; }
        }
        private string _Linkedinurl;

        public string Linkedinurl
        {
            get { return _Linkedinurl; }
            set { _Linkedinurl = value; }
        }
        /// <summary>
        /// PUserId and UserId are two independent ints. Setting one does not change the other, so
        /// callers must fill whichever one the consuming code reads.
        /// </summary>
        private int _PUserId;

        public int PUserId
        {
            get { return _PUserId; }
            set { _PUserId = value; }
        }
        /// <summary>
        /// datemodified and createddate are DateTime structs, so when unset they read
        /// DateTime.MinValue, not null.
        /// </summary>
        private DateTime _datemodified;

        public DateTime datemodified
        {
            get { return _datemodified; }
            set { _datemodified = value; }
        }
        private string _profilepicname;

        public string profilepicname
        {
            get { return _profilepicname; }
            set { _profilepicname = value; }
        }
        /// <summary>
        /// profilephoto holds an Image control, which is a reference type. Assigning it shares that
        /// control, so changes made through this property affect the same control object.
        /// </summary>
        private Image _profilephoto;

        public Image profilephoto
        {
            get { return _profilephoto; }
            set { _profilephoto = value; }
        }
        private string _UserName;

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        /// <summary>
        /// The old, new and confirm password strings are stored as given. Nothing here compares the
        /// new value with the confirm value, so that check belongs to the caller.
        /// </summary>
        private string _useroldpassword;

        public string useroldpassword
        {
            get { return _useroldpassword; }
            set { _useroldpassword = value; }
        }
        private string _usernewpassword;

        public string usernewpassword
        {
            get { return _usernewpassword; }
            set { _usernewpassword = value; }
        }
        private string _userconfirmpassword;

        public string userconfirmpassword
        {
            get { return _userconfirmpassword; }
            set { _userconfirmpassword = value; }
        }
        private int _UserId;

        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        private DateTime _createddate;

        public DateTime createddate
        {
            get { return _createddate; }
            set { _createddate = value; }
        }
        /// <summary>
        /// city is a free-form string kept apart from Country, and nothing here checks that the two
        /// agree.
        /// </summary>
        private string _city;

        public string city
        {
            get { return _city; }
            set { _city = value; }
        }
    }
}
