/*
 * Holds one record with a tag id, its own id, cont text, a remark and a wornTime, each a string
 * property over a private field.
 */
namespace BBA01.Models
{
    public class WornInfo
    {
        /// <summary>
        /// tagId and id are independent values, and nothing here requires them to match or differ.
        /// </summary>
        private string _tagId;
        private string _id;
        private string _cont;
        private string _remark;
        /// <summary>
        /// wornTime is kept as a string, so sorting by time needs parsing first; until assigned it
        /// stays null.
        /// </summary>
        private string _wornTime;
        public string tagId
        {
            get
            {
                return _tagId;
            }
            set
            {
                _tagId = value;
            }
        }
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
        public string cont
        {
            get
            {
                return _cont;
            }
            set
            {
                _cont = value;
            }
        }
        public string remark
        {
            get
            {
                return _remark;
            }
            set
            {
                _remark = value;
            }
        }
        public string wornTime
        {
            get
            {
                return _wornTime;
            }
            set
            {
                _wornTime = value;
            }
        }
    }
}
