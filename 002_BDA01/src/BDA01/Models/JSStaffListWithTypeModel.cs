/*
 * Groups staff under a work type: workType and workTypes strings plus a matching JSStaffInfoModel
 * list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BDA01.Models
{
    public class JSStaffListWithTypeModel
    {
        public string workType { get; set; }
        public string workTypes { get; set; }
        public List<JSStaffInfoModel> list { get; set; }
    }
}
