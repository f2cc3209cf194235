/*
 * Carries the conditions and rows of a batch order update between layers: area, date, work, room
 * and desk values, an integer mode, the list of order lines to change, a command text and the
 * resulting order id. Each member is a plain get/set property with no validation, so callers fill
 * in only what their update needs.
 */
using System.Collections.Generic;

namespace BCA01.Models
{
    /// <summary>
    /// 批量修改订单条件传输的对象
    /// </summary>
    public class BatchUpdateOrderModel
    {
        /// <summary>
        /// Each string backing field stays null until it is set, and the properties read and write
        /// it with no trimming or checks.
        /// </summary>
        private string _orderArea;
        public string orderArea
        {
            get { return _orderArea; }
            set { _orderArea = value; }
        }

        private string _orderDate;
        public string orderDate
        {
            get { return _orderDate; }
            set { _orderDate = value; }
        }

        private string _workNo;
        public string workNo
        {
            get { return _workNo; }
            set { _workNo = value; }
        }

        private string _roomNo;
        public string roomNo
        {
            get { return _roomNo; }
            set { _roomNo = value; }
        }

        private string _deskNo;
        public string deskNo
        {
            get { return _deskNo; }
            set { _deskNo = value; }
        }
        private int _mode;
        /// <summary>
        /// An unset mode reads as 0, the int default, so a caller that never sets it gets mode 0
        /// rather than an error.
        /// </summary>
        public int mode
        {
            get { return _mode; }
            set { _mode = value; }
        }


        /// <summary>
        /// 要修改的订单
        /// </summary>
        public List<OrderTemp> aryUpd { get; set; }

        /// <summary>
        /// 批量修改的存储过程语句
        /// </summary>
        public string sqlCmd { get; set; }

        /// <summary>
        /// 一笔要修改的订单
        /// </summary>
        public class OrderTemp
        {
            /// <summary>
            /// TransDate and TransTime are strings, so no date parsing or format check happens here
            /// and the builder of each row decides the format.
            /// </summary>
            public string TransDate { get; set; }

            public string TransTime { get; set; }

            public string ReMark { get; set; }

            public string OrderId { get; set; }

            /// <summary>
            /// 单价 (改过价时为新单价)
            /// </summary>
            public double Price { get; set; }

            /// <summary>
            /// 改价的授权人
            /// </summary>
            public string StaffCode { get; set; }
        }

        /// <summary>
        /// 建立的订单号
        /// </summary>
        public string orderId { get; set; }
    }
}
