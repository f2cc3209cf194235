using System.Configuration;
using BN_Utils.Utils.HandCard;

namespace BCA01.Comm
{
    /// <summary>
    /// 本机设定的读卡设备
    /// </summary>
    public static class LocalCacheHelper
    {
        /// <summary>
        /// IC 卡 (手牌) 读卡器: 设定的手牌读卡器
        /// </summary>
        public static IHandCardService IICDevice => ActDllHandler.Reader;
    }

    /// <summary>
    /// 本机的基本设定 (程序设定 appSettings)
    /// </summary>
    public class BasicInfo
    {
        public static BasicInfo Instance { get; } = new BasicInfo();

        /// <summary>
        /// 是否用 IC 卡读卡器认手牌 (1 是): 设定 OpenICCardEnableFlag
        /// </summary>
        public int OpenICCardEnableFlag => int.TryParse(ConfigurationManager.AppSettings["OpenICCardEnableFlag"], out var flag) ? flag : 0;
    }
}
