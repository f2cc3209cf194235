namespace DRAROTRA
{
    /// <summary>
    /// 手牌模块设定
    /// </summary>
    public class BAA01Model
    {
        /// <summary>
        /// 是否单人手牌（0:否 1:是）
        /// </summary>
        public int IsSingleHandCard { get; set; }

        /// <summary>
        /// 是否登记证件信息（0:否 1:是）
        /// </summary>
        public int CheckIdInfo { get; set; }

        /// <summary>
        /// 是否核验身份（0:否 1:是）
        /// </summary>
        public int CheckIdentity { get; set; }
    }
}
