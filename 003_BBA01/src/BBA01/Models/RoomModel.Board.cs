using Newtonsoft.Json;

namespace BBA01.Models
{
    /// <summary>
    /// 房态看板上房间的显示状态
    /// </summary>
    public partial class RoomModel
    {
        private string lightOn;

        /// <summary>
        /// 房间详细 (鼠标进入时由房间数据生成)
        /// </summary>
        [JsonIgnore]
        public RoomRecord Record { get; set; }

        /// <summary>
        /// 待钟技师人数
        /// </summary>
        [JsonIgnore]
        public string NeedStaff { get; set; } = "0";

        [JsonIgnore]
        public string IconColor { get; set; }

        /// <summary>
        /// 选房界面的写法: 房号 (code), 房型 (typename), 开房时间 (start_time)
        /// </summary>
        [JsonIgnore]
        public string roomNo => code;
        [JsonIgnore]
        public string myRoomNo => code;
        [JsonIgnore]
        public string roomType => typename;
        [JsonIgnore]
        public string mytimeString => start_time;

        /// <summary>
        /// 房态图标
        /// </summary>
        [JsonIgnore]
        public string Icon
        {
            // The file name follows the status code. For example, status 3 gives "room3.png", so
            // every status needs a matching image.
            get { return $"room{status}.png"; }
        }

        /// <summary>
        /// 呼叫灯: 有未处理的呼叫时为 "1"
        /// </summary>
        [JsonIgnore]
        public string LightOn
        {
            // A value that has been set wins. While it is unset (or set back to null), the light
            // follows callCount: 2 calls give "1", and 0 calls give "0".
            get { return lightOn ?? (callCount > 0 ? "1" : "0"); }
            set { lightOn = value; }
        }
    }
}
