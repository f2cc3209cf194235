/*
 * Groups a list of AssessOrder items and a list of AssessInfo items with one name string.
 */
using System.Collections.Generic;

namespace BEA01.Models.ServiceEval
{
    public class ServiceEvalModel
    {
        /// <summary>
        /// Both lists stay null until assigned, so callers must set them before iterating.
        /// </summary>
        public List<AssessOrder> assessOrders
        {
            get;
            set;
        }
        public List<AssessInfo> assessInfos
        {
            get;
            set;
        }


        /// <summary>
        /// 评价人
        /// </summary>
        public string EmployeeName { get; set; }
    }
}
