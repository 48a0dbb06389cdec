/*
 * Describes one media item through public fields rather than properties, with a nested thumbnail
 * object for its url and size. created and updated are DateTime, while duration and progress stay
 * strings.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZennoRio.classes
{
    public class MediaInfo
    {
        public string id;
        public string name;
        public string type;
        public DateTime created;
        public DateTime updated;
        public string duration;
        public string hashed_id;
        public string description;
        public string progress;
        public string status;
        public thumbnail thumbnail;
    }
    /// <summary>
    /// thumbnail keeps width and height as strings, so any numeric use needs parsing first.
    /// </summary>
    public class thumbnail
    {
        public string url;
        public string width;
        public string height;
    }
}
