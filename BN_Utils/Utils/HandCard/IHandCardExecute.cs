using System.Collections.Generic;

namespace BN_Utils.Utils.HandCard
{
    /// <summary>
    /// 手牌读卡的执行体 (读卡的界面/视图模型): 读卡器读到卡后把卡交给它.
    /// parameters 中: "HandCardInfo" = 读到的 HandCard; "raw" / "rfid" / "handCard" = 卡号
    /// </summary>
    public interface IHandCardExecute
    {
        bool Execute(Dictionary<string, object> parameters);
    }
}
