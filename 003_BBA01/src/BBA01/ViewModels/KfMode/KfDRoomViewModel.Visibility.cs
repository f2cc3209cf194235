/*
 * Decides whether a room row is shown. The row's category comes from its status, and a set of
 * chosen categories filters rows; each change to the set raises a change notification for
 * IsVisible.
 */
using System.Collections.Generic;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 按入住 / 挂账 / 离店筛选房间行
    /// </summary>
    public partial class KfDRoomViewModel
    {
        private readonly HashSet<string> shownInfos = new HashSet<string>();

        /// <summary>
        /// 房间行所属的类别: 在住 OnStayInfo, 挂账 OnCreditInfo, 离店 LeaveInfo
        /// </summary>
        public string InfoType
        {
            // Status 2 maps to LeaveInfo, 3 to OnCreditInfo, and any other value to OnStayInfo;
            // with no model the result is an empty string.
            get { return model == null ? "" : model.status == 2 ? "LeaveInfo" : model.status == 3 ? "OnCreditInfo" : "OnStayInfo"; }
        }

        /// <summary>
        /// 所选类别含本行时可见 (未选类别时全部可见)
        /// </summary>
        public string IsVisible
        {
            get { return shownInfos.Count == 0 || shownInfos.Contains(InfoType) ? "Visible" : "Collapsed"; }
        }

        public void AddVisibility(string info)
        {
            shownInfos.Add(info);
            OnPropertyChanged(nameof(IsVisible));
        }

        public void RemoveVisibility(string info)
        {
            shownInfos.Remove(info);
            OnPropertyChanged(nameof(IsVisible));
        }
    }
}
