/*
 * Holds five string values for a Facebook account: Id, Name, UserName, PictureUrl and Email. Each
 * is a plain get/set over its own backing field with no validation, so an unset member reads null.
 */
namespace ZennoRio.classes
{
    public class FaceBookUser
    {
        private string _Id;

        /// <summary>
        /// Id is a string, not a number, so callers compare it as text.
        /// </summary>
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _UserName;

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        private string _PictureUrl;

        public string PictureUrl
        {
            get { return _PictureUrl; }
            set { _PictureUrl = value; }
        }
        private string _Email;

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }
    }
}
