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
        /// <summary>
        /// 柜号
        /// </summary>
        public string LockerCode { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 锁控板地址
        /// </summary>
        public int SDLAddress { get; set; }
        /// <summary>
        /// 锁控板状态 (0 休眠)
        /// </summary>
        public int SDLStatus { get; set; }
        /// <summary>
        /// 显示状态
        /// </summary>
        public int BinState { get; set; }
        /// <summary>
        /// 是否待归还
        /// </summary>
        public bool IsReturnBin { get; set; }
        /// <summary>
        /// 图标
        /// </summary>
        public string GuiImage { get; set; }
        public string GUIImage { get => GuiImage; set => GuiImage = value; }
    }
} 
