namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 可用額應繳訂金查詢
    /// </summary>
    public class KfOverDepositModel
    {
        /// <summary>
        /// 房號
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        /// 入住日期
        /// </summary>
        public string entryTime { get; set; }

        /// <summary>
        /// 預計退房時間
        /// </summary>
        public string expectTime { get; set; }

        /// <summary>
        /// 客戶名稱
        /// </summary>
        public string custName { get; set; }

        /// <summary>
        ///　房費
        /// </summary>
        public double roomFee { get; set; }

        /// <summary>
        /// 累計負債
        /// </summary>
        public double debtAmt { get; set; }

        /// <summary>
        /// 備註
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 終端訂金
        /// </summary>
        public double depositAmt
        {
            // Derived on every read and has no setter. For example, roomFee 1500 plus debtAmt 300
            // gives 1800. A negative debt lowers it, and double sums can carry binary rounding.
            get { return roomFee + debtAmt; }
        }
    }
}
