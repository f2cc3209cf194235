/*
 * Describes one staff member in a position list. Each lowercase property wraps a private field
 * that the caller fills. The two expression properties at the end derive their values from those
 * fields on every read, and nothing is validated on set.
 */
using BN_Utils;

namespace BDA01.Models
{
    public class JsPoistionDetailModel
    {
        private string _staffNo;
        public string staffNo
        {
            get { return _staffNo; }
            set { _staffNo = value; }
        }

        private string _name;
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _groupName;
        public string groupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        private string _workStatusVal;
        public string workStatusVal
        {
            get { return _workStatusVal; }
            set { _workStatusVal = value; }
        }

        /// <summary>
        /// Numeric status kept beside the text workStatusVal. The two are set separately, and
        /// nothing here keeps them consistent.
        /// </summary>
        private int _workStatus;
        public int workStatus
        {
            get { return _workStatus; }
            set { _workStatus = value; }
        }

        private int _rounds;
        public int rounds
        {
            get { return _rounds; }
            set { _rounds = value; }
        }

        private string _sexVal;
        public string sexVal
        {
            get { return _sexVal; }
            set { _sexVal = value; }
        }

        private string _id;
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _indexs;
        public int indexs
        {
            get { return _indexs; }
            set { _indexs = value; }
        }

        /// <summary>
        /// IsAlarm turns on only when this is exactly 1. purOverStatus plays no part in that test.
        /// </summary>
        private int _overStatus;
        public int overStatus
        {
            get { return _overStatus; }
            set { _overStatus = value; }
        }

        private int _purOverStatus;
        public int purOverStatus
        {
            get { return _purOverStatus; }
            set { _purOverStatus = value; }
        }

        /// <summary>
        /// 加班中 (overStatus 1) 的行标红
        /// </summary>
        public bool IsAlarm => overStatus == 1;

        /// <summary>
        /// Read-only alias of id, so change id to change it.
        /// </summary>
        public string StaffID => id;
    }
}
