/*
 * Describes one video lesson: an integer id and course id, a title, random id, file name, group,
 * duration, hashed id, thumbnail, link and file type. Every member is a plain get/set property
 * with no checks. All but the two ids are strings, so unset values read 0 for the ids and null for
 * the rest.
 */
namespace ZennoRio.classes
{
    public class PLVideoLesson
    {
        private int _Video_Id;

        public int Video_Id
        {
            get { return _Video_Id; }
            set { _Video_Id = value; }
        }

        private string _Title;

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Random_Id;

        public string Random_Id
        {
            get { return _Random_Id; }
            set { _Random_Id = value; }
        }

        private string _FileName;

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        private string _VideoGroup;

        public string VideoGroup
        {
            get { return _VideoGroup; }
            set { _VideoGroup = value; }
        }

        /// <summary>
        /// Duration is a string, like MediaInfo.duration, so a value can be copied across without
        /// conversion.
        /// </summary>
        private string _Duration;

        public string Duration
        {
            get { return _Duration; }
            set { _Duration = value; }
        }

        private string _hashed_Id;

        public string hashed_Id
        {
            get { return _hashed_Id; }
            set { _hashed_Id = value; }
        }

        /// <summary>
        /// thumbnail here is a single string, whereas MediaInfo.thumbnail is an object with url,
        /// width and height. Copying from MediaInfo therefore means picking one of that object's
        /// string fields.
        /// </summary>
        private string _thumbnail;

        public string thumbnail
        {
            get { return _thumbnail; }
            set { _thumbnail = value; }
        }
        /// <summary>
        /// Course_Id ties the lesson to a course by integer id, and an unset value reads 0.
        /// </summary>
        private int _Course_Id;

        public int Course_Id
        {
            get { return _Course_Id; }
            set { _Course_Id = value; }
        }
        private string _VideoLink;

        public string VideoLink
        {
            get { return _VideoLink; }
            set { _VideoLink = value; }
        }
        private string _FileType;

        public string FileType
        {
            get { return _FileType; }
            set { _FileType = value; }
        }
    }
}
