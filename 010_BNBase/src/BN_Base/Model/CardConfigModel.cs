namespace BN_Base.Model
{
   /// <summary>
   /// Flags are ints, not bools; only 0 and 1 are given meaning.
   /// </summary>
   public class CardConfigModel
    {
        /// <summary>
        /// 锁柜模式
        /// 0：普通模式
        /// 1：白名单模式
        /// </summary>
        public int lock_type { get; set; }


        /// <summary>
        /// 是否支持打包自动开门
        /// 0：否
        /// 1：是
        /// </summary>
        public int is_open_pack_ticket { get; set; }

        /// <summary>
        /// 是否支持添加司机
        /// 0：否
        /// 1：是
        /// </summary>
        public int can_add_svr { get; set; }
    }
}
