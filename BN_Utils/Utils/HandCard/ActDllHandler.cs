using System.Threading.Tasks;

namespace BN_Utils.Utils.HandCard
{
    /// <summary>
    /// 读卡模式: 用设定的读卡器为当前执行体读卡
    /// </summary>
    public static class ActDllHandler
    {
        /// <summary>
        /// 设定的手牌读卡器
        /// </summary>
        public static IHandCardService Reader { get; set; }

        /// <summary>
        /// 读到卡时交给的执行体
        /// </summary>
        public static IHandCardExecute Execute { get; set; }

        public static void SetReadMode()
        {
            IHandCardService reader = Reader;
            if (reader == null)
            {
                return;
            }
            reader.Start();
            Task.Run(() => reader.ReadAndWriteCard(Execute, false));
        }

        public static void StopReadMode()
        {
            Reader?.Stop();
        }
    }
}
