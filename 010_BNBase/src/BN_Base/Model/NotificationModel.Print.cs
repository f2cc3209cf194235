/*
 * Adds the fields filled in when a notification is printed to NotificationModel: a print checkbox
 * flag, three text entries, and one red-highlight flag for each entry. The summary on those flags
 * ties them to an entry being left empty.
 */
namespace BN_Base.Model
{
    /// <summary>
    /// 打印通知单时填写的内容
    /// </summary>
    public partial class NotificationModel
    {
        /// <summary>
        /// 勾选打印
        /// </summary>
        public bool IsSelected { get; set; }

        public string GuideSituationABC { get; set; }

        public string GuideSituation { get; set; }

        public string SpecialContent { get; set; }

        /// <summary>
        /// 未填写时标红
        /// </summary>
        public bool IsRed_GuideSituationABC { get; set; }

        public bool IsRed_GuideSituation { get; set; }

        public bool IsRed_SpecialContent { get; set; }
    }
}
