/*
 * Cancels the current member card read when asked and always reports success.
 */
using BN_Utils.HttpConnect;
using BN_Utils.Utils.MemberCard;

namespace BN_Utils.Ctrls
{
    /// <summary>
    /// 撤销本次读到的会员卡: 停止读卡并清除读到的卡
    /// </summary>
    public static class RevokeCardCtrl
    {
        public static HttpResult RevokeCardService(bool isRevoke)
        {
            // With false nothing changes: the reader stays active and ParamCtrl.instance.CardID is
            // kept.
            if (isRevoke)
            {
                MemberCardHandler.StopReadMode();
                ParamCtrl.instance.CardID = null;
            }
            return new HttpResult { success = true };
        }
    }
}
