/*
 * Describes a hand card and its bound cards as settable fields, and also serves as an
 * IHandCardExecute body: Execute takes a parameter dictionary and copies its rfid entry into RFID.
 * Nothing here validates or links the fields; status, type and IsLock default to 0 and the strings
 * to null.
 */
using System.Collections.Generic;
using BN_Utils.Utils.HandCard;

namespace BN_Base.Model
{
    /// <summary>
    /// Mixes properties backed by private fields with auto-properties; both behave alike as plain
    /// get/set.
    /// </summary>
    public class HandCardInfoModel : IHandCardExecute
    {
        /// <summary>
        /// Id
        /// </summary>
        private string _id;
        public string id { get => _id; set => _id = value; }


        /// <summary>
        /// 编号
        /// </summary>
        private string _cardno;
        public string cardno { get => _cardno; set => _cardno = value; }


        /// <summary>
        /// 名称
        /// </summary>
        private string _name;
        public string name { get => _name; set => _name = value; }


        /// <summary>
        /// 状态
        /// </summary>
        private int _status;
        public int status { get => _status; set => _status = value; }


        /// <summary>
        /// 类型
        /// </summary>
        private int _type;
        public int type { get => _type; set => _type = value; }


        /// <summary>
        /// 创建时间
        /// </summary>
        private string _createtime;
        public string createtime { get => _createtime; set => _createtime = value; }


        /// <summary>
        /// 备注
        /// </summary>
        private string _remark;
        public string remark { get => _remark; set => _remark = value; }

        /// <summary>
        ///用卡时间
        /// </summary>
        private string _openCardTime;
        public string openCardTime { get => _openCardTime; set => _openCardTime = value; }

        /// <summary>
        ///绑定的使用的卡的ID
        /// </summary>
        private string _cardIds;
        /// <summary>
        /// Held as a single string, like cardnos, not as a collection.
        /// </summary>
        public string cardIds { get => _cardIds; set => _cardIds = value; }

        /// <summary>
        ///绑定的使用的卡的编号
        /// </summary>
        private string _cardnos;
        public string cardnos { get => _cardnos; set => _cardnos = value; }

        /// <summary>
        /// 手牌类型
        /// </summary>
        public string HandType { get; set; }

        /// <summary>
        /// 卡内码 (十六进制)
        /// </summary>
        public string RFID { get; set; }

        /// <summary>
        /// 锁定状态
        /// </summary>
        public int IsLock { get; set; }

        /// <summary>
        /// 读卡事件
        /// </summary>
        public string Event { get; set; }

        public string Location { get; set; }

        public string WO { get; set; }

        public string MO { get; set; }

        public string Color { get; set; }

        public string Size { get; set; }

        /// <summary>
        /// 作为写卡的执行体: 记下读到的卡内码
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            // The indexer throws KeyNotFoundException when the dictionary has no rfid key, and the
            // as cast turns a non-string value into null, which then overwrites any earlier RFID.
            this.RFID = parameters["rfid"] as string;
            // Returns true whenever the key exists, whatever its value was.
            return true;
        }
    }
}
