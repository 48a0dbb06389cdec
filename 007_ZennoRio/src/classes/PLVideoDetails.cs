/*
 * Pairs an integer video id with a separate string Videorandom_Id as plain get/set properties, and
 * nothing here derives one from the other.
 */
namespace ZennoRio.classes
{
    public class PLVideoDetails
    {
        private int _Video_Id;

        public int Video_Id
        {
            get { return _Video_Id; }
            set { _Video_Id = value; }
        }
        private string _Videorandom_Id;

        public string Videorandom_Id
        {
            get { return _Videorandom_Id; }
            set { _Videorandom_Id = value; }
        }
    }
}
