namespace DRAROTRA.Dto
{
    /// <summary>
    /// Flat view of one card. id and the time fields are plain strings, not parsed values. cardIds
    /// and cardnos each pack several available cards into one string, while type lists no codes
    /// here.
    /// </summary>
    public class HandCardDetail
    {
        /// <summary>
        /// 卡片id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 卡片编号
        /// </summary>
        public string cardno { get; set; }
        /// <summary>
        /// 卡片姓名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 卡片状态（1-已售 2-丢失/ 3-在免费套餐期 4-收费使用期 5-已过期/停用）
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 卡片类型
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createtime { get; set; }
        /// <summary>
        /// 卡片信息备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 开卡时间
        /// </summary>
        public string openCardTime { get; set; }
        /// <summary>
        /// 多个可用卡的Id
        /// </summary>
        public string cardIds { get; set; }
        /// <summary>
        /// 多个可用卡卡号
        /// </summary>
        public string cardnos { get; set; }
        /// <summary>
        /// 房屋编号
        /// </summary>
        public string roomNo { get; set; }
    }
}
