using System.Collections.Generic;

namespace BN_Utils.Utils.DoorCard
{
    /// <summary>
    /// 门卡发卡器
    /// </summary>
    public interface IDoorCardService
    {
        /// <summary>
        /// 写卡
        /// </summary>
        bool WriteDoorCard(Dictionary<string, string> req, ref Dictionary<string, string> resp);

        /// <summary>
        /// 通用写卡
        /// </summary>
        bool WriteDoorTogeCard(Dictionary<string, string> req, ref Dictionary<string, string> resp);

        /// <summary>
        /// 清卡
        /// </summary>
        bool ClearDoorCard(Dictionary<string, string> req, ref Dictionary<string, string> resp);
    }
}
