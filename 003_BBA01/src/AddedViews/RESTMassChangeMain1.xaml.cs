/*
 * Panel for turning hourly rooms into full-day stays, bound to a view model supplied by the
 * caller. A static helper fetches the plans for a room number from the service and always returns
 * that room number with a list of plans.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using BBA01.Models;
using BBA01.ViewModels.RoomDetial1;

namespace BBA01.Views.RoomDetial1
{
    /// <summary>
    /// 钟点转全天面板: 房间的全天方案与手牌
    /// </summary>
    public partial class RESTMassChangeMain1 : UserControl
    {
        /// <summary>
        /// 房间与可选的方案
        /// </summary>
        public class RoomPlanInfo
        {
            public string RoomNo { get; set; }
            public List<RoomPlanModel> Plans { get; set; }
        }

        public RESTMassChangeMain1(MassChgRestViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// 房间的方案 (GetRoomPlanList)
        /// </summary>
        public static RoomPlanInfo GetRoomPlan(string roomNo)
        {
            var info = new RoomPlanInfo { RoomNo = roomNo, Plans = new List<RoomPlanModel>() };
            try
            {
                // A null reply keeps the empty list set above, so Plans is never null in the
                // returned info.
                info.Plans = new BBA01.Services.BBA01Service().GetRoomPlanList(new { roomNo = roomNo }) ?? info.Plans;
            }
            catch (System.Exception ex)
            {
                // On failure the error is logged and the empty plan list is returned instead of
                // throwing.
                BN_Utils.LogHelper.Instance.Error("取房间方案失败", ex);
            }
            return info;
        }
    }
}
