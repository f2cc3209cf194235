using System;
using System.Threading;
using BN_Base.Model;
using BN_Utils.Utils.HandCard;
using Newtonsoft.Json;

namespace BN_Base.Comm.HandCardTypes
{
    /// <summary>
    /// 读卡器的调用写法 => 执行体 (视图模型) 的 Execute
    /// </summary>
    public static class HandCardExecuteExtensions
    {
        /// <summary>
        /// 把读到的卡交给执行体; 0 = 执行体已处理, 1 = 未处理
        /// </summary>
        public static int ReadAndWrite(this IHandCardExecute dataExecute, string cardId, out string writeCardId)
        {
            writeCardId = cardId;
            return dataExecute.Execute(new HandCard { rfid = cardId }.ToParameters()) ? 0 : 1;
        }

        /// <summary>
        /// 读卡 (read: 读到的卡号, 无卡时为 null) 直到执行体处理了读到的卡, 或 isReading 为 false
        /// </summary>
        public static bool ReadUntilHandled(this IHandCardExecute dataExecute, Func<string> read, Func<bool> isReading)
        {
            while (isReading())
            {
                string cardId = read();
                if (cardId != null && dataExecute.ReadAndWrite(cardId, out _) == 0)
                {
                    return true;
                }
                Thread.Sleep(300);
            }
            return false;
        }

        /// <summary>
        /// 执行体是要写入的手牌时取出它 (否则为 null)
        /// </summary>
        public static HandCardInfoModel ToHandCardModel(this IHandCardExecute dataExecute)
        {
            return dataExecute as HandCardInfoModel;
        }

        /// <summary>
        /// 要写入的手牌的 JSON (串口读卡器发给设备)
        /// </summary>
        public static string Json(this IHandCardExecute dataExecute)
        {
            return JsonConvert.SerializeObject(dataExecute.ToHandCardModel());
        }
    }
}
