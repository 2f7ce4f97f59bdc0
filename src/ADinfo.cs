/*
 * Holds one advertisement's fields as plain strings (identifier, interval, picture URL, title,
 * link URL and show flag), each exposed through a get/set property with no checks or conversion.
 */
namespace TestC2b
{
    /// <summary>
    ///     广告内容结构
    /// </summary>
    public class ADinfo
    {
        /// <summary>
        /// Fields stay null until set; Interval and IsShow are kept as raw text, so callers must
        /// parse them.
        /// </summary>
        private string id;
        private string interval;
        private string picUrl;
        private string title;
        private string linkUrl;
        private string isShow;

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        public string PicUrl
        {
            get { return picUrl; }
            set { picUrl = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string LinkUrl
        {
            get { return linkUrl; }
            set { linkUrl = value; }
        }

        public string IsShow
        {
            get { return isShow; }
            set { isShow = value; }
        }
    }
}
