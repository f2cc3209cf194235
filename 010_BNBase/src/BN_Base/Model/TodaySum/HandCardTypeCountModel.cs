namespace BN_Base.Model.TodaySum
{
    public class HandCardTypeCountModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 总计
        /// </summary>
        public int allcount { get; set; }

        /// <summary>
        /// 已发数量
        /// </summary>
        public int usecount { get; set; }

        /// <summary>
        /// 未发数量
        /// </summary>
        public int unUsedCount
        {
            // Computed on every read and never stored: 10 total and 3 issued gives 7. It goes
            // negative if usecount exceeds allcount.
            get { return allcount - usecount; }
        }
    }
}
