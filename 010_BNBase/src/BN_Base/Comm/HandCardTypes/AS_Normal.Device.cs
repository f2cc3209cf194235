using BN_Base.Model;
using BN_Utils;
using BN_Utils.Utils;

namespace BN_Base.Comm.HandCardTypes
{
    public partial class AS_Normal
    {
        /// <summary>
        /// 读卡器的状态信息
        /// </summary>
        private void ShowMsg(string key, string msg)
        {
            LogHelper.Info(key + ": " + msg);
        }

        /// <summary>
        /// 开始: 等待插卡
        /// </summary>
        private void kmi9BBn1rh()
        {
            // ExitMode 0 is the state that ReadUntilHandled keeps reading in; Stop and Exit set it
            // to 1. GetRFIDSuccess is reset so an earlier read does not count.
            this.ExitMode = 0;
            this.GetRFIDSuccess = false;
            this.ShowMsg("Start", "请插入手牌!");
        }

        /// <summary>
        /// 退出
        /// </summary>
        private void AjP99ud30W()
        {
            this.ExitMode = 1;
            this.ClearErrorMsg();
        }

        /// <summary>
        /// 读卡: 卡内码, 及服务端该卡的信息
        /// </summary>
        private HandCardInfoModel eXbG9I1rBQ()
        {
            byte[] rfid = new byte[64];
            // ReadRFID returns 0 on success. Any other value returns null without calling the
            // service.
            this.GetRFIDSuccess = ReadRFID(rfid) == 0;
            if (!this.GetRFIDSuccess)
            {
                return null;
            }
            string code = ConvertHelper.Bytes2HexString(rfid);
            // A card unknown to the service still gives an empty model with its RFID set, so only
            // a failed read returns null.
            HandCardInfoModel info = this._BnService.GetHardInfo(new { rfid = code }) ?? new HandCardInfoModel();
            info.RFID = code;
            return info;
        }

        /// <summary>
        /// 卡已清除: 读卡器提示
        /// </summary>
        private void DKyGs8h1B9JwOF(string rfid)
        {
            RDSound(1);
            this.ShowMsg("Ready", rfid);
        }
    }
}
