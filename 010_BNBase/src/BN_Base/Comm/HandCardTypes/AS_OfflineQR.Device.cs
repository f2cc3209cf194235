using BN_Utils;
using BN_Utils.Log;
using BN_Utils.UI;

namespace BN_Base.Comm.HandCardTypes
{
    public partial class AS_OfflineQR
    {
        /// <summary>
        /// 提示 (记日志并短暂显示)
        /// </summary>
        private void HQwMcl8CDF(string msg)
        {
            // Logged on the calling thread. The dialog is dispatched through AppInvoke because
            // callers run on Task.Run workers. It closes after 2000 ms.
            LogHelper.Info(msg);
            AppInvoke.BnEventInvokeAuto(() => new LMessageDialog().ShowMsg(msg, 0, 2000));
        }

        /// <summary>
        /// 离线二维码内容: 工单#制单#颜色#尺码#库位, 工单不可为空
        /// </summary>
        private bool bjT2WQdKYV(string qrText)
        {
            // Null counts as empty, which gives one part and fails. "W1####" passes, while
            // "#a#b#c#d" fails on its empty first part.
            string[] parts = (qrText ?? string.Empty).Split('#');
            return parts.Length == 5 && parts[0].Length > 0;
        }
    }
}
