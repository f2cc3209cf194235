/*
 * Fills the guest list of the stay-extension finish screen and writes room cards for it.
 * LoadCustInfo takes guests from the BillCustInfo JSON when it is set, otherwise from the enter
 * records. It gives each guest the new leave time and chooses between making and modifying a card
 * based on its Param. MakeRoomCard writes one guest's card through the view's precall and keeps
 * the returned RFID on the model. ShowRoomCard registers the card with SetRoomCard and adds a line
 * to RoomCards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BBA01.Models;
using BN_Utils.Extends;
using BN_Utils.Helpers;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 续住完成: 住客 (房单的 BillCustInfo, 否则入住记录) 与为其写的房卡
    /// </summary>
    public partial class KfAddDayFinishViewModel
    {
        /// <summary>
        /// 已写的房卡 (房间 到期 卡号)
        /// </summary>
        public ObservableCollection<string> RoomCards { get; } = new ObservableCollection<string>();

        /// <summary>
        /// 住客: 续住后的离店时间; 已有卡参数的为修改, 否则制卡
        /// </summary>
        public void LoadCustInfo()
        {
            var list = new ObservableCollection<KfAddDayFinishCustInfo>();
            // BillCustInfo is a JSON array of string maps, and a JSON null adds no rows. Rows
            // without RoomNo use the model's room number, and a missing CustName or Param stays
            // null.
            if (!string.IsNullOrEmpty(this.model.BillCustInfo))
            {
                foreach (var row in Newtonsoft.Json.JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(this.model.BillCustInfo) ?? new List<Dictionary<string, string>>())
                    list.Add(new KfAddDayFinishCustInfo(this) { RoomNo = row.TryGetValue("RoomNo", out string no) ? no : this.model.RoomNo, CustName = row.TryGetValue("CustName", out string name) ? name : null, Param = row.TryGetValue("Param", out string param) ? param : null });
            }
            else
            {
                // Without bill data, each enter record becomes one guest in the model's room, with
                // its card number as Param.
                foreach (KfEnterInfo enter in this.model.EnterList ?? new List<KfEnterInfo>())
                    list.Add(new KfAddDayFinishCustInfo(this) { RoomNo = this.model.RoomNo, CustName = enter.name, Param = enter.cardno });
            }
            foreach (var item in list)
            {
                item.LeaveTime = this.expectTime;
                // An empty Param or one shorter than 6 characters means there is no card yet.
                // Example: "12345" gives 制卡 and "123456" gives 修改.
                item.FuncName = item.Param.IsEmpty() || item.Param.Length < 6 ? "制卡" : "修改";
                // Items go into SourceCustInfo here; the local list only gathers them first.
                this.SourceCustInfo.Add(item);
            }
        }

        /// <summary>
        /// 忙时显示等待, 完成后关闭
        /// </summary>
        private async void ShowLoading(Func<Task> work)
        {
            UIHelper.ShowLoading();
            try
            {
                await work();
            }
            finally
            {
                // CloseLoading runs in finally, so the indicator closes whether work completes or
                // throws.
                UIHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 为一位住客写房卡
        /// </summary>
        public void MakeRoomCard(KfAddDayFinishCustInfo item, Dictionary<string, string> dic)
        {
            // A negative return from the precall means the write failed. The guest is named in the
            // error, and nothing is stored or registered.
            if (this.view.BLL_PrecallProccess(item.Param, out string rfid) < 0)
            {
                this.ShowErrMsg("写房卡失败: " + item.CustName);
                return;
            }
            // The RFID is kept on the model before registering, so the model holds the last card
            // written.
            this.model.RfidUUID = rfid;
            // dic must contain roomId and endTime, or the indexer throws. The card counts as new
            // only when FuncName is 制卡.
            this.ShowRoomCard(dic["roomId"], dic["endTime"], rfid, item.FuncName == "制卡");
        }

        /// <summary>
        /// 登记写好的房卡 (SetRoomCard) 并列出
        /// </summary>
        private void ShowRoomCard(string roomNo, string endTime, string rfid, bool isNew)
        {
            // type is 1 for a new card and 2 otherwise. roomId comes from the model, while roomNo
            // is the dic value passed in by MakeRoomCard.
            this.bba01Service.SetRoomCard(new { roomId = this.model.RoomId, roomNo = roomNo, endTime = endTime, type = isNew ? 1 : 2, rfid = rfid, orderId = this.model.OrderId });
            // Each entry is room, end time and RFID, separated by spaces.
            this.RoomCards.Add(roomNo + " " + endTime + " " + rfid);
        }
    }
}
