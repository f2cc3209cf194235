using System;

namespace BEA01.Common
{
    /// <summary>
    /// 离场处理后给结账界面的指令: 预结后查看预结单, 转退房后退房
    /// </summary>
    public static class InstructionHelper
    {
        /// <summary>
        /// 指令 (名称, 参数): "PreSett" 的参数为类型, "ChargeBack" 无参数
        /// </summary>
        public static event Action<string, object> Instruction;

        public static void SendInsToBEA01ByJumpToPreSett(object mainWindow, string typeId)
        {
            Instruction?.Invoke("PreSett", typeId);
        }

        public static void SendInsToBEA01ByJumpToChargeBack(object mainWindow)
        {
            Instruction?.Invoke("ChargeBack", null);
        }
    }
}
