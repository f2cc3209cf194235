/*
 * Holds one room-linked entry with three identifiers (id, roomId, roomUid), a code, a lock number,
 * a name and a long dai. All values are stored and returned unchanged without checks.
 */
namespace BBA01.Models
{
    public class KfEntryInfoModel
    {
        private string _id;
        /// <summary>
        /// roomId and roomUid are separate fields, and setting one leaves the other as it was.
        /// </summary>
        private string _roomId;
        private string _roomUid;
        private string _code;
        /// <summary>
        /// _dai is the only non-string field here; as a long it starts at 0 rather than null, so an
        /// unset value looks the same as an explicit 0.
        /// </summary>
        private long _dai;
        /// <summary>
        /// lockNo is a string, so leading zeros are kept; for example, "007" is not reduced to 7.
        /// </summary>
        private string _lockNo;
        private string _name;
        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public string roomId
        {
            get
            {
                return _roomId;
            }
            set
            {
                _roomId = value;
            }
        }
        public string roomUid
        {
            get
            {
                return _roomUid;
            }
            set
            {
                _roomUid = value;
            }
        }
        public string code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }
        public long dai
        {
            get
            {
                return _dai;
            }
            set
            {
                _dai = value;
            }
        }
        public string lockNo
        {
            get
            {
                return _lockNo;
            }
            set
            {
                _lockNo = value;
            }
        }
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
    }
}
