/*
 * Holds display data for a follower entry: a name, a path, an image path, a text string and an
 * integer follower count. Members are plain get/set properties with no checks, so the count reads
 * 0 and the strings read null until set.
 */
namespace ZennoRio.classes
{
    public class WelbefenFollower
    {
        private string _Followername;

        public string Followername
        {
            get { return _Followername; }
            set { _Followername = value; }
        }
        private string _Followerpath;

        public string Followerpath
        {
            get { return _Followerpath; }
            set { _Followerpath = value; }
        }
        private string _Followimagepath;

        public string Followimagepath
        {
            get { return _Followimagepath; }
            set { _Followimagepath = value; }
        }
        private string _Followtext;

        public string Followtext
        {
            get { return _Followtext; }
            set { _Followtext = value; }
        }
        /// <summary>
        /// Followerscount is an int, and nothing here stops it from taking a negative value.
        /// </summary>
        private int _Followerscount;

        public int Followerscount
        {
            get { return _Followerscount; }
            set { _Followerscount = value; }
        }
    }
}
