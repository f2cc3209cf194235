/*
 * Contract for a hand-card reader. Start and Stop control the device, and each read method gives
 * cards to an IHandCardExecute and returns a bool.
 */
using System.Collections.Generic;

namespace BN_Utils.Utils.HandCard
{
    /// <summary>
    /// 手牌读卡器
    /// </summary>
    public interface IHandCardService
    {
        bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true);

        bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true);

        bool ReadAndRewriteCard(IHandCardExecute dataExecute, Dictionary<string, string> cardList, bool writable = true);

        void Start();

        void Stop();

        void Exit();
    }
}
