namespace BN_Base.Model.LockerAndDoorModel
{
    /// <summary>
    /// 储物柜
    /// </summary>
    public class LockerModel
    {
        /// <summary>
        /// 卡号
        /// </summary>
        public string cardno { get; set; }
        /// <summary>
        /// 储物柜Id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 柜子使用状态
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 柜子类型
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 鞋技师状态
        /// </summary>
        public int shoeStatus { get; set; }
    }
} 
