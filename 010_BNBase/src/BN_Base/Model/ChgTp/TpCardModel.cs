namespace BN_Base.Model.ChgTpItem
{
    /// <summary>
    /// 库存卡券实体类
    /// </summary>
    public class TpCardModel
    {
        /// <summary>
        /// 流水ID
        /// </summary>
        public string orderId { get; set; }

        /// <summary>
        /// 票券卡号
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 票券卡号
        /// </summary>
        public string cardno { get; set; }

        /// <summary>
        /// 票券卡号(UID)
        /// </summary>
        public string card_uid { get; set; }

        /// <summary>
        /// 类型(卡:card,券:ticket)
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 类型名称(卡)
        /// </summary>
        public string typeName { get; set; }

        /// <summary>
        /// 服务项目名称(卡)
        /// </summary>
        public string serverName { get; set; }

        /// <summary>
        /// 服务项目价格(卡)
        /// </summary>
        public double serverPrice { get; set; }

        /// <summary>
        /// 出厂时间String
        /// </summary>
        public string timeStr { get; set; }

        /// <summary>
        /// 卡类型ID（卡）
        /// </summary>
        public string achmId { get; set; }

        /// <summary>
        /// 卡类型编号（卡）
        /// </summary>
        public string achmCode { get; set; }

        /// <summary>
        /// 卡类型名称（卡）
        /// </summary>
        public string achmName { get; set; }

        /// <summary>
        /// 套票ID
        /// </summary>
        public string pkgTktId { get; set; }

        /// <summary>
        /// 性别（卡）
        /// </summary>
        public int sex { get; set; }

        /// <summary>
        /// 是否套票（卡）
        /// </summary>
        public int is_pack_ticket { get; set; }
    }
}
