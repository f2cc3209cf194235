using BDA01.Models;

namespace BDA01.Messages
{
    /// <summary>
    /// 上钟的单 (Action "AssignSuccess": 等候的单已分配)
    /// </summary>
    public class OnInTimeMessage
    {
        public string Action { get; set; }
        public JSOnInTimeModel Model { get; set; }
    }

    /// <summary>
    /// 等候的单 (Action "StartOnWaiting": 回到等候)
    /// </summary>
    public class OnWaitingMessage
    {
        public string Action { get; set; }
        public JSOnWaitingModel Model { get; set; }
    }
}
