/*
 * Describes a deal room as received data plus screen-only state. The PascalCase properties RoomNo,
 * RoomName and RoomUid alias the camelCase fields, so both spellings read and write the same
 * value. cardsList builds view models from cards lazily on first read. cardsList, CardList,
 * ControlPaths and UILabels are marked JsonIgnore, so they live only on the object and are left
 * out of JSON. DealRoomPaths and DealRoomLabels are small holders created once for each room.
 */
using System.Collections.Generic;
using BEA01.Models.GroupCards;

namespace BEA01.Models.DealStaffAndRoom
{
    /// <summary>
    /// 成交房间信息实体Model
    /// </summary>
    public class DealRoomModel
    {

        public string roomId { get; set; }
      
        public string roomNo { get; set; }

        public string roomName { get; set; }

        public string roomStatusVal { get; set; }

        public int roomStatus { get; set; }

        public List<CardModel> cards { get; set; }

        /// <summary>
        /// Each alias has no storage of its own, so setting either name changes the other.
        /// </summary>
        public string RoomNo { get => this.roomNo; set => this.roomNo = value; }
        public string RoomName { get => this.roomName; set => this.roomName = value; }
        public string RoomUid { get => this.roomId; set => this.roomId = value; }
        public string FloorNo { get; set; }

        // 转房请求: 转出的单、手牌与房间
        public string SourceOrderId { get; set; }
        public string SourceCardNo { get; set; }
        public string SourceCardId { get; set; }
        public string SourceCardNoShow { get; set; }
        public string SourceRoomNo { get; set; }
        public string SourceRoomUid { get; set; }
        public string SourceRoomCode { get; set; }
        public string CheckboxId { get; set; }

        // 离场处理: 1 有消费; 房卡状态 3 已退卡, 5 退卡失败; 各按钮是否可点
        public string isConsumption { get; set; }
        public string roomCardStatus { get; set; }
        public string preSettEnableClick { get; set; }
        public string cancelRoomEnableClick { get; set; }
        public string noOrders { get; set; }

        private List<BEA01.ViewModels.DealStaffAndRoom.DealCardViewModel> _cardsList;

        /// <summary>
        /// 房间的卡 (界面)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<BEA01.ViewModels.DealStaffAndRoom.DealCardViewModel> cardsList
        {
            get
            {
                // The list is built only once. After the first read, later changes to cards do not
                // show until the setter replaces or nulls the cache. If cards is null the result
                // is an empty list; 3 cards give 3 view models in the same order.
                if (this._cardsList == null)
                {
                    this._cardsList = new List<BEA01.ViewModels.DealStaffAndRoom.DealCardViewModel>();
                    foreach (CardModel card in this.cards ?? new List<CardModel>())
                    {
                        this._cardsList.Add(new BEA01.ViewModels.DealStaffAndRoom.DealCardViewModel(null, card));
                    }
                }
                return this._cardsList;
            }
            set { this._cardsList = value; }
        }


        /// <summary>
        /// 离场处理读到的房间卡
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<CardModel> CardList = new List<CardModel>();

        /// <summary>
        /// 刷新房间卡的设定项
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DealRoomPaths ControlPaths { get; } = new DealRoomPaths();

        /// <summary>
        /// 房间的显示: 待取卡数
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DealRoomLabels UILabels { get; } = new DealRoomLabels();
    }
}

namespace BEA01.Models.DealStaffAndRoom
{
    /// <summary>
    /// This is exposed get-only on DealRoomModel, so each room keeps one instance whose path
    /// strings are filled in place.
    /// </summary>
    public class DealRoomPaths
    {
        public string IsToGetReservePath { get; set; }
        public string CreateTimePath { get; set; }
        public string SetStatePath { get; set; }
        public string AuthCodePath { get; set; }
    }

    public class DealRoomLabels
    {
        /// <summary>
        /// This starts at 0 for each new room, and nothing in these models changes it.
        /// </summary>
        public int RemainClips { get; set; }
    }
}
