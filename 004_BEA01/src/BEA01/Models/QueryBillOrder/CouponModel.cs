/*
 * Plain data holder for one coupon entry: four text fields and an integer count, with no logic or
 * validation, so any field may be null.
 */
namespace BEA01.Models.QueryBillOrder
{
    public class CouponModel
    {
        public string coupType
        {
            get;
            set;
        }
        public string coupTypeName
        {
            get;
            set;
        }
        public string coupName
        {
            get;
            set;
        }
        /// <summary>
        /// Defaults to 0 when never set, so a zero cannot be told apart from a missing value.
        /// </summary>
        public int coupNum
        {
            get;
            set;
        }
        public string coupNo
        {
            get;
            set;
        }
    }
}
