// Stand-in for the hotel PMS key-card SDK (GlobalPMSFunc) that the open-room window's key-card
// mode calls: the SDK reads the kind of a key card from its encoder. This program drives its door
// cards through ReadDoorCardThread (write / clear only), so the kind is told from the card data the
// reader hands: no card number is an empty card, any other is a hotel key written by this program.
using System.Windows;

namespace BN_Base.Common
{
    public static class GlobalPMSFunc
    {
        /// <summary>
        /// 卡片类型: 1 空卡, 2 Hotel Key (3 OAC, 8 非 Hotel 卡, 9 清洁车卡 只由发卡器的 SDK 识别)
        /// </summary>
        public static int GetKeyCardType(string cardNo)
        {
            return string.IsNullOrWhiteSpace(cardNo) ? 1 : 2;
        }

        /// <summary>
        /// 在当前窗口上显示对话框
        /// </summary>
        public static void StartDialog(Window dialog)
        {
            if (dialog.Owner == null && Application.Current?.MainWindow != dialog)
                dialog.Owner = Application.Current?.MainWindow;
            dialog.ShowDialog();
        }
    }
}
