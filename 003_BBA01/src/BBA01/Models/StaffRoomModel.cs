using Newtonsoft.Json;

namespace BBA01.Models
{
    /// <summary>
    /// 服务员房间详情模型
    /// </summary>
    public class StaffRoomModel
    {
        /// <summary>
        /// 服务员当前呼叫的房间数量
        /// </summary>
        public int num { get; set; }
        /// <summary>
        /// 提示信息
        /// </summary>
        public string msg { get; set; }
    }
}
