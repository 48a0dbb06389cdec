/*
 * Holds a user record: integer id, names, username, password, email, a token string with an expiry
 * date, created and modified dates, and a Facebook id and image path. Each member is a plain
 * get/set property with no checks, so strings default to null and dates to DateTime.MinValue.
 */
using System;

namespace ZennoRio.classes
{
    public class PLUsers
    {
        private int _UserId;

        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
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
        private string _UserName;

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        private string _Password;

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        private string _Email;

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }
        /// <summary>
        /// TokenData and ExpirtyDate sit side by side, but nothing here ties them together.
        /// Comparing the expiry with the current time is left to callers.
        /// </summary>
        private string _TokenData;

        public string TokenData
        {
            get { return _TokenData; }
            set { _TokenData = value; }
        }
        private DateTime _ExpirtyDate;

        public DateTime ExpirtyDate
        {
            get { return _ExpirtyDate; }
            set { _ExpirtyDate = value; }
        }
        /// <summary>
        /// Createddate and ModifiedDate are separate values, and neither is set automatically when
        /// the object is created or changed.
        /// </summary>
        private DateTime _Createddate;

        public DateTime Createddate
        {
            get { return _Createddate; }
            set { _Createddate = value; }
        }
        private DateTime _ModifiedDate;

        public DateTime ModifiedDate
        {
            get { return _ModifiedDate; }
            set { _ModifiedDate = value; }
        }
        /// <summary>
        /// FacebookId is a string, matching the string Id of FaceBookUser, so the two can be
        /// compared directly without conversion.
        /// </summary>
        private string _FacebookId;

        public string FacebookId
        {
            get { return _FacebookId; }
            set { _FacebookId = value; }
        }
        private string _FacebookImagepath;

        public string FacebookImagepath
        {
            get { return _FacebookImagepath; }
            set { _FacebookImagepath = value; }
        }
    }
}
