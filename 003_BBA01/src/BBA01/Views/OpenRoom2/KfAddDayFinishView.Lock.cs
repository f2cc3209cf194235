/*
 * Adds helpers to the add-days finish view: a one-second lock on the OK button, error-message
 * properties, writing a door card through the shared door-card reader thread, and posting the
 * add-days notice that the room view reacts to.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using BN_Base.Comm;

namespace BBA01.Views.OpenRoom2
{
    public partial class KfAddDayFinishView
    {
        /// <summary>
        /// 确认键短时锁定, 防止连按
        /// </summary>
        private void lockBtn()
        {
            btn_ok.IsEnabled = false;
            // The timer stops itself on its first tick, so the button is enabled again once, about
            // one second later.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                btn_ok.IsEnabled = true;
            };
            timer.Start();
        }

        /// <summary>
        /// 错误信息及其可见性
        /// </summary>
        public string ERR_MSG { get; set; } = string.Empty;
        public Visibility IsVisErrMsg { get; set; } = Visibility.Collapsed;

        /// <summary>
        /// 按卡参数写房卡 (门卡发卡器); 成功返回 0 及卡号, 失败返回 -1
        /// </summary>
        public int BLL_PrecallProccess(string param, out string rfid)
        {
            rfid = null;
            var reader = ReadDoorCardThread.ReadingDoorCardThread;
            var resp = new Dictionary<string, string>();
            // Returns -1 when there is no reader thread or WriteDoor reports failure; a null param
            // is sent as empty, and the end time comes from the expected-time label.
            if (reader == null || !reader.WriteDoor(new Dictionary<string, string> { { "param", param ?? string.Empty }, { "endTime", labelExpectTime.Content?.ToString() } }, ref resp))
                return -1;
            // Uses the "rfid" value from the reader's response when there is one, and otherwise
            // falls back to the param that was sent.
            rfid = resp.TryGetValue("rfid", out string no) ? no : param;
            return 0;
        }

        /// <summary>
        /// 房态界面提示续住 (关闭后房态刷新)
        /// </summary>
        public void RefreshRoomList()
        {
            // Posts the notice key together with the room number and the expected time, both read
            // from the labels.
            XCall.Global.GlobalNoticeAppendMessage("BBA01_KfAddDaysNotice", "房间" + labelRoomNo.Content + "已续住至" + labelExpectTime.Content);
        }
    }
}
