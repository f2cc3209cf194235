/*
 * Card writing and UI helpers for the room-change finish screen. AES_ReadCard writes a card
 * through the shared AES device with AesCode.Code51. Only when that succeeds does it register the
 * card with SetRoomCard, using the model's room and expected checkout time. SetPopup shows an
 * optional message box and then always runs its continuation.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using BN_Utils.Data;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfChgRoomFinishViewModel
    {
        public enum PopupType
        {
            Info,
            Warning
        }

        /// <summary>
        /// 为住客写房卡 (门卡发卡器), 成功后登记房卡
        /// </summary>
        public void AES_ReadCard(string param, bool isNew, bool isModify)
        {
            if (!AcDevice_AES2.Default.ac21.Composite(AesCode.Code51, param, isModify ? "修改房卡" : "制作房卡"))
            {
                ShowErrMsg("写房卡失败");
                return;
            }
            // isNew picks type 1, otherwise 2. isModify affects only the device prompt above.
            SetRoomCard(this.model.RoomId, this.model.ExpectCheckoutTime, isNew ? 1 : 2, param);
        }

        /// <summary>
        /// 提示 (flg 为 true 时不提示), 之后执行 after
        /// </summary>
        private void SetPopup(string msg, PopupType type, bool flg, Action after)
        {
            // after still runs when flg is true or msg is empty.
            if (!flg && !string.IsNullOrEmpty(msg))
                MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, type == PopupType.Warning ? "警告" : "提示", MessageBoxButton.OK);
            after?.Invoke();
        }

        /// <summary>
        /// 稍后把焦点给 element
        /// </summary>
        private void DelaySetFocus(UIElement element, int delay = 100)
        {
            // The timer stops on its first tick, so focus is set once, about delay milliseconds
            // later (100 by default).
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(delay) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                element?.Focus();
            };
            timer.Start();
        }
    }
}
