using System.Collections.Generic;
using BN_Utils.CheckUtil;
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
    }
}
