/*
 * Carries one person's entry record as ten string properties. Each is a plain get and set over its
 * own private field, with no validation or conversion, and every value is null until it is
 * assigned.
 */
namespace BBA01.Models
{
    public class KfEnterInfo
    {
        private string _id;
        /// <summary>
        /// cardId and cardno are kept apart, and setting one never updates the other.
        /// </summary>
        private string _cardId;
        private string _cardno;
        private string _name;
        private string _sex;
        /// <summary>
        /// entryTime, stayTime and leaveTime are strings, so ordering or subtracting them needs
        /// parsing first; a plain string compare goes by characters, so "9" sorts after "10".
        /// </summary>
        private string _entryTime;
        /// <summary>
        /// idenNo is kept as text, so leading zeros and letters survive as given; for example,
        /// "0012X" stays exactly "0012X".
        /// </summary>
        private string _idenNo;
        /// <summary>
        /// Holds the type as a display name only; nothing here checks that it agrees with idenNo.
        /// </summary>
        private string _idenTypeName;
        private string _stayTime;
        private string _leaveTime;
        /// <summary>
        /// No constructor or initializer sets these fields, so a freshly created instance returns
        /// null from every getter until the caller fills it.
        /// </summary>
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
        public string cardId
        {
            get
            {
                return _cardId;
            }
            set
            {
                _cardId = value;
            }
        }
        public string cardno
        {
            get
            {
                return _cardno;
            }
            set
            {
                _cardno = value;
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
        public string sex
        {
            get
            {
                return _sex;
            }
            set
            {
                _sex = value;
            }
        }
        public string entryTime
        {
            get
            {
                return _entryTime;
            }
            set
            {
                _entryTime = value;
            }
        }
        public string idenNo
        {
            get
            {
                return _idenNo;
            }
            set
            {
                _idenNo = value;
            }
        }
        public string idenTypeName
        {
            get
            {
                return _idenTypeName;
            }
            set
            {
                _idenTypeName = value;
            }
        }
        public string stayTime
        {
            get
            {
                return _stayTime;
            }
            set
            {
                _stayTime = value;
            }
        }
        public string leaveTime
        {
            get
            {
                return _leaveTime;
            }
            set
            {
                _leaveTime = value;
            }
        }
    }
}
