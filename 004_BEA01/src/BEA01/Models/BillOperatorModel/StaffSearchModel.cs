/*
 * Holds the three string values returned for one staff search result. StaffNo and StaffName are
 * read-only aliases that return the same values as the lowercase properties.
 */
namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 技师查询
    /// </summary>
    public class StaffSearchModel
    {
        private string _staffId;

        private string _staffNo;

        private string _staffName;
        public string staffId
        {
            get { return _staffId; }
            set { _staffId = value; }
        }
        public string staffNo
        {
            get { return _staffNo; }
            set { _staffNo = value; }
        }
        public string staffName
        {
            get { return _staffName; }
            set { _staffName = value; }
        }


        /// <summary>
        /// With no setter, these aliases mirror staffNo and staffName: when staffNo is set, StaffNo
        /// returns the new value.
        /// </summary>
        public string StaffNo => this.staffNo;
        public string StaffName => this.staffName;
    }
}
