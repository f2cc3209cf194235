/*
 * Holds one online payment record as settable properties with no behaviour; the class is partial,
 * so other declarations may add members.
 */
namespace BEA01.Models.QueryBillOrder
{
    public partial class OnLinePayModel
    {
        public string id
        {
            get;
            set;
        }
        public string payType
        {
            get;
            set;
        }
        /// <summary>
        /// A double, so sums of decimal amounts can carry binary rounding error.
        /// </summary>
        public double amount
        {
            get;
            set;
        }
        /// <summary>
        /// A bare int; statusName is set separately, and nothing here keeps the two in step.
        /// </summary>
        public int status
        {
            get;
            set;
        }
        public string statusName
        {
            get;
            set;
        }
        public string payTypeName
        {
            get;
            set;
        }
    }
}
