using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// 转账订单
    /// </summary>
    public class TransferPrint
    {

        /// <summary>
        /// 卡号（原来的付款卡号）
        /// </summary>
        public string card { get; set; }

        /// <summary>
        /// 付款卡号（原来的卡号）
        /// </summary>
        public string cards { get; set; }

        /// <summary>
        /// 消费金额
        /// </summary>
        public double amount { get; set; }

        /// <summary>
        /// 操作员工号
        /// </summary>
        public string operatorCode { get; set; }

        /// <summary>
        /// 充值时间
        /// </summary>
        public string createTime { get; set; }

        /// <summary>
        /// 充值联动卡余额
        /// </summary>
        public double depositAmt { get; set; }

        /// <summary>
        /// Card rows printed with the transfer, one TransferItem each.
        /// </summary>
        public List<TransferItem> srcAllCardInfo { get; set; }
    }
    /// <summary>
    /// num and price are double, so a line total price * num can carry binary rounding. For
    /// example, 0.1 * 3 gives 0.30000000000000004 unless it is rounded before printing.
    /// </summary>
    public class TransferItem
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        public string itemName { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public double num { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public double price { get; set; }

        /// <summary>
        /// 工号
        /// </summary>
        public string staffNo { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string staffName { get; set; }

        /// <summary>
        /// 工区号
        /// </summary>
        public string workNo { get; set; }

        /// <summary>
        /// 工区
        /// </summary>
        public string workName { get; set; }

        /// <summary>
        /// 区域
        /// </summary>
        public string areaName { get; set; }

        /// <summary>
        /// 部门楼层
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string cardNo { get; set; }
    }
}
