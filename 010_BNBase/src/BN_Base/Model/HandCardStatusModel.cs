/*
 * Carries a device number, an integer status and a card UID as a plain settable record; status
 * defaults to 0 and both strings to null.
 */
namespace BN_Base.Model
{
   public class HandCardStatusModel
    {
        /// <summary>
        /// 手持设备编号
        /// </summary>
        private string _cardno;
        public string cardno { get => _cardno; set => _cardno = value; }

        /// <summary>
        /// 状态
        /// </summary>
        private int _status;
        public int status { get => _status; set => _status = value; }

        /// <summary>
        /// 卡片ID
        /// </summary>
        private string _cardUid;
        public string cardUid { get => _cardUid; set => _cardUid = value; }

    }
}
