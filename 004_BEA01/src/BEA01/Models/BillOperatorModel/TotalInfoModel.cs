/*
 * Holds four double amounts shown as the top totals, each a plain read-write property, plus
 * RealMoney as a read-only view of noPayAmount. No amount is derived from the others.
 */
namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 顶部信息-收款户需要的业绩金额、应收金额、已收金额、剩余金额
    /// </summary>
    public class TotalInfoModel
    {
        /// <summary>
        /// All four start at 0.0. Each is stored separately: with totalAmount 100 and payAmount 30,
        /// noPayAmount stays 0 until it is assigned.
        /// </summary>
        private double _totalAmount;
        private double _payAmount;
        private double _discAmount;
        private double _noPayAmount;
        public double totalAmount
        {
            get { return _totalAmount; }
            set { _totalAmount = value; }
        }
        public double payAmount
        {
            get { return _payAmount; }
            set { _payAmount = value; }
        }
        public double discAmount
        {
            get { return _discAmount; }
            set { _discAmount = value; }
        }
        public double noPayAmount
        {
            get { return _noPayAmount; }
            set { _noPayAmount = value; }
        }

        /// <summary>
        /// 应收 (未付金额)
        /// </summary>
        public double RealMoney => this.noPayAmount;
    }
}
