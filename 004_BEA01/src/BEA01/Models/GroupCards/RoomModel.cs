using System;
using System.Collections.Generic;

namespace BEA01.Models.GroupCards
{
    /// <summary>
    /// 团建房间Modle
    /// </summary>
    public class RoomModel
    {
        /// <summary>
        /// 团建房间Id
        /// </summary>
        public String roomId { get; set; }
        /// <summary>
        /// 团建房间编号
        /// </summary>
        public String roomNo { get; set; }
        /// <summary>
        /// 团建房间名称
        /// </summary>
        public String roomName { get; set; }
        /// <summary>
        /// 团建房间状态
        /// </summary>
        public String roomStatus { get; set; }
        /// <summary>
        /// 团建房间状态
        /// </summary>
        public String roomStatusVal { get; set; }
        /// <summary>
        /// 团建房间UID
        /// </summary>
        public String roomUid { get; set; }
        /// <summary>
        /// 团建房间备注
        /// </summary>
        public String roomRemark { get; set; }
        /// <summary>
        /// 操作类型
        /// 前端确认团建操作时需要处理的业务
        ///  OPVALU 查看团建信息
        ///  OPCONF 确认团建信息
        ///  OPSETT 结算团建房间
        /// </summary>
        public int openType { get; set; }
        /// <summary>
        /// 是否被服务使用中
        /// 0 未使用
        /// 1 使用中
        /// </summary>
        public int isHave { get; set; }
        /// <summary>
        /// 团建房间卡片列表
        /// </summary>
        public List<CardModel> cards { get; set; }

        /// <summary>
        /// CardList and Cards return the same list object as cards, not copies. A change made
        /// through one is seen through all three, and a null cards makes all three null.
        /// </summary>
        public List<CardModel> CardList => this.cards;
        public List<CardModel> Cards => this.cards;
        public String RoomId => this.roomId;
        public String RoomNo => this.roomNo;
        public String RoomName => this.roomName;
        public String RoomUid => this.roomUid;
        /// <summary>
        /// Remark reads roomRemark, not a field named remark.
        /// </summary>
        public String Remark => this.roomRemark;
        /// <summary>
        /// RoomCode returns roomStatusVal, not roomStatus or roomNo.
        /// </summary>
        public String RoomCode => this.roomStatusVal;

        /// <summary>
        /// 房间已选
        /// </summary>
        public bool? IsRoomAuth { get; set; }
    }
}
