namespace BN_Utils.Api.MemberCard
{
    /// <summary>
    /// 会员卡读卡结果
    /// </summary>
    public class MemberCardActionModel
    {
        /// <summary>
        /// 读卡设备 (端口)
        /// </summary>
        public string devInfo { get; set; }

        /// <summary>
        /// 提示
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo { get; set; }

        /// <summary>
        /// 卡类型
        /// </summary>
        public int Kind { get; set; }

        /// <summary>
        /// 是否读卡成功
        /// </summary>
        public bool isSuccess { get; set; }

        /// <summary>
        /// 附加数据
        /// </summary>
        public string Extend { get; set; }
    }
}
