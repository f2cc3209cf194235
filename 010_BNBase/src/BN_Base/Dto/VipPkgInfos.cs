namespace BN_Base.Dto
{
    /// <summary>
    /// VIP套餐
    /// </summary>
    public class VipPkgInfos
    {

        /// <summary>
        /// VIP套餐名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 已使用次数
        /// </summary>
        public int useCount { get; set; }

        /// <summary>
        /// 总次数
        /// </summary>
        public int count { get; set; }

    }
}
