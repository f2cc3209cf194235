using BN_Base.IServices;

namespace BN_Base.Comm.HandCardTypes
{
    public partial class SerialPort_Normal
    {
        public IBNBaseService bnService { get; set; }

        private readonly ReplaceConfig replaceConfig = new ReplaceConfig();

        /// <summary>
        /// 串口设置: 手牌读卡器的串口 (Common.handCardTypeCom)
        /// </summary>
        private class ReplaceConfig
        {
            /// <summary>
            /// Read on every access, so a changed Common.handCardTypeCom takes effect at the next
            /// Start.
            /// </summary>
            public string comPort => Common.handCardTypeCom;
        }

        private void ShowMsg(string key, string msg)
        {
            // Logging only, nothing is shown on screen.
            BN_Utils.LogHelper.Info(key + ": " + msg);
        }
    }
}
