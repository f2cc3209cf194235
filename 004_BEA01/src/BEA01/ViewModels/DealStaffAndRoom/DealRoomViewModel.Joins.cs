/*
 * Adds card access and a prompt to DealRoomViewModel, and defines the helpers around it.
 * DealRoomCardReader fetches a room's group cards on a worker thread and returns a JSON
 * BasicResultModel whose Data is itself a JSON array, so readers deserialize twice: once for the
 * envelope and once for Data. RoomBLL counts cards by their in-cabinet flag, and Method turns JSON
 * into objects through JSONHelper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BEA01.Iservices;
using BEA01.Models;
using BN_Base.Comm;
using Newtonsoft.Json;

namespace BEA01.ViewModels.DealStaffAndRoom
{
    public partial class DealRoomViewModel
    {
        /// <summary>
        /// 房间的卡 (服务端给的)
        /// </summary>
        public List<DealCardViewModel> Cards => this.model.cardsList;

        /// <summary>
        /// 提示
        /// </summary>
        public Task ShowMessageAsync(string title, string msg)
        {
            return MessageBoxDlg.MessageBoxDlg.ShowMsg(title, msg);
        }
    }

    /// <summary>
    /// 房间的卡列表 (GetGroupRoomCard), 应答为 JSON 的 BasicResultModel
    /// </summary>
    public class DealRoomCardReader
    {
        private readonly IBEA01Service service;

        public DealRoomCardReader(IBEA01Service service)
        {
            this.service = service;
        }

        /// <summary>
        /// The returned task completes with a JSON string rather than objects.
        /// </summary>
        public Task<string> MEA02_TCPGetList(string roomNo)
        {
            return Task.Run(() =>
            {
                try
                {
                    // A null service result or a null roomList becomes an empty list, which leads
                    // to an empty card array.
                    var rooms = this.service.GetGroupRoomCard(new { roomNo })?.roomList ?? new List<Models.GroupCards.RoomModel>();
                    // Only rooms whose roomNo matches exactly are used, and a room with null cards
                    // contributes nothing. Every card is marked 否 for both flags.
                    var cards = rooms.Where(r => r.roomNo == roomNo).SelectMany(r => r.cards ?? new List<Models.GroupCards.CardModel>())
                        .Select(c => new BEA_GET_CARG_LIST_DataModel { CARD_NO = c.cardNo, IS_FOR_SPOT = "否", IS_REVERSE_FOR_SPOT = "否" }).ToList();
                    // Data holds a second JSON string, so the envelope's Data is escaped JSON.
                    return JsonConvert.SerializeObject(new BasicResultModel { Result = "0000", Data = JsonConvert.SerializeObject(cards) });
                }
                catch (BnException ex)
                {
                    // Only BnException becomes a 9999 envelope; any other exception faults the
                    // returned task.
                    return JsonConvert.SerializeObject(new BasicResultModel { Result = "9999", Message = ex.Message });
                }
            });
        }
    }

    /// <summary>
    /// 房间的待取卡数
    /// </summary>
    public static class RoomBLL
    {
        public static int GET_SEND_CAB_QTY(List<BEA_GET_CARG_LIST_DataModel> list)
        {
            // For a list built by DealRoomCardReader, every card carries 否, so three cards give 3.
            return list.Count(c => c.IS_FOR_SPOT == BCA01.BCA_Proj_Param.IsForSpotValue.否.ToString());
        }
    }
}

namespace BEA01.Models
{
    /// <summary>
    /// 应答: Result "0000" 成功, Data 为数据 (JSON)
    /// </summary>
    public class BasicResultModel
    {
        /// <summary>
        /// "0000" on success; "9999" when the reader catches a BnException.
        /// </summary>
        public string Result { get; set; }
        /// <summary>
        /// Set from the exception message on failure; left null on success.
        /// </summary>
        public string Message { get; set; }
        public string Data { get; set; }
    }

    /// <summary>
    /// 房间的一张卡: 是否在柜 (是/否), 是否预留
    /// </summary>
    public class BEA_GET_CARG_LIST_DataModel
    {
        public string CARD_NO { get; set; }
        public string IS_FOR_SPOT { get; set; }
        public string IS_REVERSE_FOR_SPOT { get; set; }
    }
}

namespace Utility.DataProc.Base
{
    /// <summary>
    /// JSON 文本转为对象
    /// </summary>
    public static class Method
    {
        public static T SerializeObject<T>(string json)
        {
            return BEA01.Common.JSONHelper.DeserializeObject<T>(json);
        }
    }
}

namespace BCA01
{
    public static class BCA_Proj_Param
    {
        /// <summary>
        /// 卡是否在柜
        /// </summary>
        public enum IsForSpotValue
        {
            /// <summary>
            /// ToString of these members gives the Chinese word itself, which is compared with
            /// IS_FOR_SPOT strings.
            /// </summary>
            是,
            否
        }
    }
}
