namespace BN_Base.Views
{
    public partial class NotificationView
    {
        /// <summary>
        /// 有通知时可打印
        /// </summary>
        public bool CanPrint { get; set; }

        /// <summary>
        /// 诱导情况可编辑
        /// </summary>
        public bool CanguideSituation { get; set; } = true;

        /// <summary>
        /// 特殊内容可编辑
        /// </summary>
        public bool CanSpecialContent { get; set; } = true;
    }
}
