/*
 * Plain data shapes for a transfer record: TestViewModel holds one transfer's header fields and a
 * cardList of TestDetail lines. Each TestDetail line carries its own card, item, staff, quantity
 * and amount.
 */
namespace BN_Base.ViewModels.TransferList
{
    using System.Collections.Generic;

    public class TestViewModel
    {
        public string createTime { get; set; }

        public string outCardNo { get; set; }

        public string inCardNo { get; set; }

        public double num { get; set; } = 0;

        public double amount { get; set; } = 0;

        public string operName { get; set; }

        public string terminal { get; set; }

        /// <summary>
        /// This list is not initialised here, so it is null until it is assigned.
        /// </summary>
        public List<TestDetail> cardList { get; set; }
    }

    public class TestDetail
    {
        public string cardNo { get; set; }

        public string itemName { get; set; }

        public string staffNo { get; set; }

        /// <summary>
        /// Numeric fields start at 0 rather than being left unset.
        /// </summary>
        public double num { get; set; } = 0;

        public double amount { get; set; } = 0;

        public string createTime { get; set; }
    }
}
