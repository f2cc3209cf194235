/*
 * Holds a staff list: StaffListDataModel extends BaseDataModel and nests StaffData, whose
 * stafflist carries Staff entries with id, number and name.
 */
using System.Collections.Generic;

namespace BN_Base.Model.BEA01DataModel
{
    public class StaffListDataModel: BaseDataModel
    {
        public StaffData data { get; set; }
    }

    public class StaffData
    {
        /// <summary>
        /// Not initialised here, so it stays null until assigned.
        /// </summary>
        public List<Staff> stafflist { get; set; }
    }

    public class Staff
    {
        public long staffId { get; set; }
        public string staffNo { get; set; }
        public string staffName { get; set; }
    }
}
