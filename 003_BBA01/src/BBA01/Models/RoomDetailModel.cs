using Newtonsoft.Json;
using System.Collections.Generic;

namespace BBA01.Models
{
    /// <summary>
    /// 钟点房房间详情
    /// </summary>
    public class RoomDetailModel
    {
        /// <summary>
        /// 房间已开时长
        /// </summary>
        public int hours { get; set; }
        /// <summary>
        /// 房间状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 房间号
        /// </summary>
        public string roomNo { get; set; }
        /// <summary>
        /// 房间名
        /// </summary>
        public string roomName { get; set; }
        /// <summary>
        /// 楼层名
        /// </summary>
        public string floorName { get; set; }
        /// <summary>
        /// 开房时间
        /// </summary>
        public string startTime { get; set; }
        /// <summary>
        /// 房间已使用时间
        /// </summary>
        public double useTime { get; set; }
        /// <summary>
        /// 是否超时
        /// </summary>
        public int overTime { get; set; }
        /// <summary>
        /// 计划剩余时间
        /// </summary>
        public int surplus { get; set; }
        /// <summary>
        /// 产品计划表ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 计划方案表ID
        /// </summary>
        public string planId { get; set; }
        /// <summary>
        /// 计划方案名
        /// </summary>
        public string planName { get; set; }
        /// <summary>
        /// 产品计划表房间状态
        /// </summary>
        public string statusStr { get; set; }
        /// <summary>
        /// 展示用备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 备注窗口的写法: 房间空间状态 (status)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public RoomRes Res => new RoomRes { SpaceS = new RoomSpace { Type = status } };

        /// <summary>
        /// Created on the first read of RoomInfo and reused after that. The view reads the model
        /// live, so later field changes still show through it.
        /// </summary>
        private RoomInfoView roomInfo;

        /// <summary>
        /// 单房界面的写法: 房号, 楼层, 房型, 房间, 方案, 备注
        /// </summary>
        [JsonIgnore]
        public RoomInfoView RoomInfo => roomInfo ?? (roomInfo = new RoomInfoView(this));

        /// <summary>
        /// 房间的首张手牌 (无手牌为 "00")
        /// </summary>
        [JsonIgnore]
        public string RoomHand => cardlist?.Count > 0 ? cardlist[0].cardno : "00";

        /// <summary>
        /// Reads straight from the owning model instead of copying fields, so every property shows
        /// the model's current values.
        /// </summary>
        public class RoomInfoView
        {
            private readonly RoomDetailModel model;

            /// <summary>
            /// model must not be null, or every property below throws NullReferenceException when
            /// read.
            /// </summary>
            public RoomInfoView(RoomDetailModel model)
            {
                this.model = model;
            }

            public string RoomNo => model.roomNo;
            public string RoomFloor => model.floorName;
            /// <summary>
            /// Shows roomName under the name the single-room screen expects.
            /// </summary>
            public string RoomType => model.roomName;
            public string RoomId => model.id;
            public string RoomPlanId => model.planId;
            /// <summary>
            /// Stored on this view only, not on the model. Because RoomInfo is cached, a value set
            /// here lasts as long as the model and is never serialized.
            /// </summary>
            public string IsShowHandList { get; set; } = "1";

            /// <summary>
            /// Writes through to model.remark, so editing the remark in the view also changes what
            /// the model serializes.
            /// </summary>
            public string PostRemark
            {
                get { return model.remark; }
                set { model.remark = value; }
            }
        }

        /// <summary>
        /// Res builds a new RoomRes on every read, so setting SpaceS.Type changes only that copy
        /// and never reaches status.
        /// </summary>
        public class RoomRes
        {
            public RoomSpace SpaceS { get; set; }
        }

        public class RoomSpace
        {
            public string Type { get; set; }
        }
        /// <summary>
        /// 产品计划表计划结束原因
        /// </summary>
        public string cooRemark { get; set; }
        /// <summary>
        /// 登记的身份证紧急信息
        /// </summary>
        public List<CardInfo> cardlist { get; set; }
        /// <summary>
        /// 分组键
        /// </summary>
        public string group_key { get; set; }
        /// <summary>
        /// 下单员工工号
        /// </summary>
        public string staffNo { get; set; }
        /// <summary>
        /// 下单员工的姓名
        /// </summary>
        public string staffName { get; set; }
        /// <summary>
        /// 服务计划起始时间
        /// </summary>
        public string start_time { get; set; }
        /// <summary>
        /// 下单人与客户关系
        /// </summary>
        public string occType { get; set; }
        /// <summary>
        /// 锁编号
        /// </summary>
        public string lockNo { get; set; }
        /// <summary>
        /// 呼叫次数
        /// </summary>
        public long dai { get; set; }
        /// <summary>
        /// 是否违和 ("True"/"False")
        /// </summary>
        public string isMistake { get; set; }
        public string itemClassCode { get; set; }
        public string mistakeItemClassCode { get; set; }
        public string roomGuestInfoId { get; set; }
    }
}
