/*
 * Gives the open-room window its door-lock and card-device actions. Each action reads the room
 * number from the window's view model, and the card methods call the card writer or the reading
 * thread. GetOpenFloorLockResult turns an exception from the lock service into a result code
 * instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BBA01.Method;
using BBA01.Models;
using BBA01.ViewModels.OpenRoom2;
using BN_Base.Comm;
using BN_Utils.Data;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 开房窗口: 门锁与门卡发卡器
    /// </summary>
    public partial class OpenRoom2View
    {
        /// <summary>
        /// This is null when the DataContext is not an OpenRoom2ViewModel. Only Window_Loaded
        /// checks for that.
        /// </summary>
        private OpenRoom2ViewModel ViewModel => main.DataContext as OpenRoom2ViewModel;

        /// <summary>
        /// 打开后显示首个功能
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Selects the first function button. It does nothing when the list is empty.
            ViewModel?.SourceFuncButton.FirstOrDefault()?.OnSelectFuncButton(null);
        }

        /// <summary>
        /// 清除输入的错误提示
        /// </summary>
        public void SetButtonStatus()
        {
            ViewModel.massErrorVisible = Visibility.Collapsed;
            ViewModel.restErrorVisible = Visibility.Collapsed;
        }

        /// <summary>
        /// 开房间的门锁
        /// </summary>
        public void OpenRoom()
        {
            MainActivity.OpenDoor(ViewModel.RoomNo, OpenDoorType.NormalOpen);
        }

        /// <summary>
        /// 门卡发卡器写卡
        /// </summary>
        public void WriteCard(string cardNo)
        {
            // Writes "roomNo|cardNo" to the card. A false return is reported as "写房卡失败".
            if (!AcDevice_AES2.Default.ac21.Composite(AesCode.Code51, ViewModel.RoomNo + "|" + cardNo, "制作房卡"))
                ViewModel.ShowErrMsg("写房卡失败");
        }

        /// <summary>
        /// 重新加载房间的手牌
        /// </summary>
        public void ReloadCard()
        {
            ViewModel.LoadHandCards();
        }

        /// <summary>
        /// 清除发卡器上的卡
        /// </summary>
        public void EjectCard()
        {
            var resp = new Dictionary<string, string>();
            // The response dictionary is discarded. Nothing is done when no reading thread exists.
            ReadDoorCardThread.ReadingDoorCardThread?.ClearDoor(new Dictionary<string, string>(), ref resp);
        }

        /// <summary>
        /// 开楼层 / 房间门锁 (UpdateRoomLock): resObject 0 为成功
        /// </summary>
        public ResultModel<int> GetOpenFloorLockResult(string roomNo)
        {
            try
            {
                ViewModel.bba01Service.UpdateRoomLock(new { roomNo = roomNo, type = (int)OpenDoorType.NormalOpen });
                return new ResultModel<int> { resCode = AFResult.API_SUCCESS_CODE, resObject = 0 };
            }
            catch (Exception ex)
            {
                // resObject is 1 on failure and 0 on success.
                return new ResultModel<int> { resCode = AFResult.QUERY_NO_DATA, resObject = 1, resMessage = ex.Message };
            }
        }
    }
}
