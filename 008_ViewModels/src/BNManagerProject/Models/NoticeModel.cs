/*
 * Plain data record for one notice: a type code and its text, plus uppercase fields for source,
 * title, content, creation time, image and link lists, a handling mark, push state, read text and
 * group type. Apart from the two collections, no property raises change notifications, so a view
 * bound to them won't see later edits.
 */
using System.Collections.ObjectModel;

namespace BNManagerProject.Models
{
    public class NoticeModel
    {
        private int _type;
        private string _notice;
        public int type 
        {
            get { return _type; }
            set {  _type = value; }
        }
        public string notice
        {
            get {return _notice; }
            set {  _notice = value; }
        }

        /// <summary>
        /// 来源
        /// </summary>
        public string SVR_CODE { get; set; }
        public string TITLE { get; set; }
        public string CONTENT { get; set; }
        /// <summary>
        /// 发布时间 (yyyy-MM-dd HH:mm:ss)
        /// </summary>
        public string CREATEDATE { get; set; }
        /// <summary>
        /// IMGSRCS and LINKURLS start out null, because nothing in this class creates them.
        /// </summary>
        public ObservableCollection<string> IMGSRCS { get; set; }
        public ObservableCollection<string> LINKURLS { get; set; }
        /// <summary>
        /// 提示时间
        /// </summary>
        public string ST { get; set; }
        /// <summary>
        /// 0 未处理, 1 已处理
        /// </summary>
        public int DELMARK { get; set; }
        /// <summary>
        /// 处理时间
        /// </summary>
        public string DELDATE { get; set; }
        public int PUSHSTATE { get; set; }
        /// <summary>
        /// 已读/未读
        /// </summary>
        public string StateText { get; set; }
        /// <summary>
        /// 消息类别 (会员开卡, 预约提醒, ...)
        /// </summary>
        public string GROUPTYPE { get; set; }
    }
}
