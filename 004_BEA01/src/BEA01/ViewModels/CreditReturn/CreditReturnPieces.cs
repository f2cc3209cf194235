/*
 * Provides the small helpers the credit repayment screen relies on: input normalisation, an
 * in-process UI message bus, a hook that starts a new transaction, an in-memory store for
 * repayment results and a void dispatcher. A UiMsg built by AssembleUiMsg and filled in through
 * its body is delivered by Send to every handler attached to MessageCrtl.Received, synchronously
 * on the sending thread. CLog keeps records keyed by an int type, and Read returns the latest
 * record of a type. PageController passes a record to the service's CancelBill only when the
 * function map asks for a void.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BN_Utils;

namespace BEA01.ViewModels.CreditReturn
{
    /// <summary>
    /// 收银机会话: 单进程, 不用共享内存
    /// </summary>
    public static class CTSession
    {
        public static bool UseShareMem => false;
    }

    public enum CTMachineState
    {
        TRX_IDLE,
        TRX_SALES_SEGMENT
    }

    /// <summary>
    /// 输入的编码: 全角转半角, 去空白
    /// </summary>
    public static class CEnCode
    {
        /// <summary>
        /// Trims first, then maps each character: U+3000 becomes an ASCII space, and each
        /// full-width character in U+FF01–U+FF5E is shifted down by 0xFEE0 to its ASCII form, e.g.
        /// full-width 'Ａ１' (U+FF21, U+FF11) becomes 'A1'. Trim already removes leading and trailing
        /// ideographic spaces, so only inner ones become ASCII spaces. Null is treated as empty, so
        /// the result is never null.
        /// </summary>
        public static string MbParameter(string input)
        {
            var sb = new StringBuilder();
            foreach (char c in (input ?? string.Empty).Trim())
            {
                sb.Append(c == '\u3000' ? ' ' : c >= '\uFF01' && c <= '\uFF5E' ? (char)(c - 0xFEE0) : c);
            }
            return sb.ToString();
        }
    }

    public enum MsgCtrlCommand
    {
        NEW
    }

    public enum MsgCtrlRsc
    {
        /// <summary>
        /// 输入了挂账编码
        /// </summary>
        UI_FASTKEY_CARD_RECV
    }

    /// <summary>
    /// 界面消息: Send 交给订阅者 (Received)
    /// </summary>
    public static class MessageCrtl
    {
        /// <summary>
        /// This is a static event, so a subscriber stays attached, and its object stays reachable,
        /// until it removes its handler; each screen that attaches must detach when it closes.
        /// </summary>
        public static event Action<UiMsg> Received;

        /// <summary>
        /// Builds a message that carries the command and resource; callers fill body and then call
        /// Send.
        /// </summary>
        public static UiMsg AssembleUiMsg(MsgCtrlCommand command, MsgCtrlRsc rsc, int target, bool sync)
        {
            return new UiMsg { Command = command, Rsc = rsc };
        }

        internal static void Deliver(UiMsg msg)
        {
            Received?.Invoke(msg);
        }
    }

    public class UiMsg
    {
        public MsgCtrlCommand Command { get; set; }
        public MsgCtrlRsc Rsc { get; set; }
        public UiMsgBody body { get; } = new UiMsgBody();

        /// <summary>
        /// Delivery is immediate and runs on the calling thread; with no subscribers the message
        /// goes nowhere.
        /// </summary>
        public void Send()
        {
            MessageCrtl.Deliver(this);
        }
    }

    public class UiMsgBody
    {
        public ushort usMsgLen { get; set; }
        public string pszMsgData { get; set; }
    }

    public static class LogService
    {
        /// <summary>
        /// One shared writer for the whole process.
        /// </summary>
        public static LogFileWriter LogFile { get; } = new LogFileWriter();
    }

    public class LogFileWriter
    {
        /// <summary>
        /// Fatal messages go to LogHelper.Error with no exception attached.
        /// </summary>
        public void Fatal(string msg)
        {
            LogHelper.Error(msg, null);
        }
    }

    public enum StatusCode
    {
        Success,
        Fail
    }

    /// <summary>
    /// 新交易 (还款) 的开始
    /// </summary>
    public static class CreateNewTranSales
    {
        /// <summary>
        /// Becomes true on the first CreateNewTran call; nothing in this class clears it.
        /// </summary>
        public static bool HaveCallNewTran { get; set; }

        public static event Action CallbackAutoVoidAfterInput;

        /// <summary>
        /// Sets the flag and logs the operator; the auto-void callback runs only when afterVoid is
        /// true and something has subscribed.
        /// </summary>
        public static void CreateNewTran(string userId, bool afterVoid)
        {
            HaveCallNewTran = true;
            LogHelper.Info("挂账还款: 新交易, 操作员 " + userId);
            if (afterVoid)
            {
                CallbackAutoVoidAfterInput?.Invoke();
            }
        }
    }

    public static class LoginCtrl
    {
        /// <summary>
        /// Null when no user info is present.
        /// </summary>
        public static string UserId => BN_Base.Comm.Common.userInfo?.staffId;
    }

    /// <summary>
    /// 交易记录 (还款成功后记下, 类型 3)
    /// </summary>
    public static class CLog
    {
        /// <summary>
        /// Entries accumulate in call order and this class never removes any, so Read sees every
        /// write made during the process.
        /// </summary>
        private static readonly List<KeyValuePair<int, Dictionary<string, object>>> records = new List<KeyValuePair<int, Dictionary<string, object>>>();

        public static void Write(int type, Dictionary<string, object> record)
        {
            records.Add(new KeyValuePair<int, Dictionary<string, object>>(type, record));
        }

        /// <summary>
        /// 该类型最近的记录; 没有时为 null
        /// </summary>
        public static Dictionary<string, object> Read(int type)
        {
            // Scans in insertion order and keeps the last match, e.g. after Write(3, a) and
            // Write(3, b), Read(3) returns b.
            return records.Where(r => r.Key == type).Select(r => r.Value).LastOrDefault();
        }
    }

    /// <summary>
    /// 交易页: "New" 为 "Void" 时作废该记录的交易 (CancelBill)
    /// </summary>
    public static class PageController
    {
        public static void NewTranPage(Dictionary<string, object> record, Dictionary<string, string> func)
        {
            // Any other value, or an absent "New" key, leaves the record untouched.
            if (func.TryGetValue("New", out string kind) && kind == "Void")
            {
                new Iservices.BEA01Service.BEA01Service().CancelBill(record);
            }
        }
    }
}

namespace BEA01.ViewModels.CreditReturn.app
{
    /// <summary>
    /// 收银机状态
    /// </summary>
    public static class CGlobal
    {
        public static int MachineStatus { get; set; }
    }
}
