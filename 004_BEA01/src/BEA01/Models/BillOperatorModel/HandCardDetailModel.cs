namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 手卡明细
    /// </summary>
    public partial class HandCardDetailModel
    {
        /// <summary>
        /// 状态索引
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public string cardno { get; set; }

        /// <summary>
        /// 名称
        /// </summary>

        public string name { get; set; } 

        /// <summary>
        /// 状态 0表示没有领取 >0表示有人领取了
        /// </summary>

        public int status { get; set; }

        /// <summary>
        /// 类型
        /// </summary>

        public int type { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>

        public string createtime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>

        public string remark { get; set; }

        /// <summary>
        /// 开卡时间
        /// </summary>

        public string openCardTime { get; set; }

        /// <summary>
        /// NFC卡号对应的id
        /// </summary>

        public string cardIds { get; set; }

        /// <summary>
        /// 卡号代码
        /// </summary>
        public string cardnos { get; set; }

        /// <summary>
        /// NFC卡的Uid
        /// </summary>
        public string card_uid { get; set; }
    }
}
