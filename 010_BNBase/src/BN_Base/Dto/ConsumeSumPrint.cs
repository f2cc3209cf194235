/*
 * Holds a consumption summary for printing as a three-level tree: the summary carries a time
 * range, a staff number and per-counter groups, and each group carries totals plus item rows. The
 * classes have no logic; each property reads and writes its own private field, so callers build
 * the tree by setting properties from the top down.
 */
using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// 消费汇总单
    /// </summary>
    public class ConsumeSumPrint
    {
        #region Fields

        /// <summary>
        /// Times are plain strings, so no parsing or range check happens here.
        /// </summary>
        private string _starttime;
        private string _endtime;
        private string _staffno;
        /// <summary>
        /// Stays null until assigned, as do the item lists below, so code walking the tree must
        /// handle a missing list as well as an empty one.
        /// </summary>
        private List<ConsumeList> _sumlist;
        #endregion Fields

        #region Properties

        /// <summary>
        /// 打印日期起始时间
        /// </summary>
        public string startTime { get => _starttime; set => _starttime = value; }
        /// <summary>
        /// 打印日期结束时间
        /// </summary>
        public string endTime { get => _endtime; set => _endtime = value; }

        /// <summary>
        /// 员工编号(为空或无该参数时不区分收银员)
        /// </summary>
        public string staffNo { get => _staffno; set => _staffno = value; }

        /// <summary>
        /// 打印列表
        /// </summary>
        public List<ConsumeList> sumList { get => _sumlist; set => _sumlist = value; }

        #endregion Properties
    }

    /// <summary>
    /// 消费汇总模型
    /// </summary>
    public class ConsumeList
    {
        #region Fields

        private string _areaname;
        /// <summary>
        /// Totals are stored, not derived from orderlist; nothing here sums the rows, so whoever
        /// fills a group must keep the totals in step with them.
        /// </summary>
        private double _totalnum;
        private double _totalamount;
        private List<ConsumeItem> _orderlist;

        #endregion Fields

        #region Properties

        /// <summary>
        /// 餐厅柜台名称
        /// </summary>
        public string areaName { get => _areaname; set => _areaname = value; }

        /// <summary>
        /// 下单数量
        /// </summary>
        public double totalNum { get => _totalnum; set => _totalnum = value; }
        /// <summary>
        /// 下单金额
        /// </summary>
        public double totalAmount { get => _totalamount; set => _totalamount = value; }

        /// <summary>
        /// 汇总列表
        /// </summary>
        public List<ConsumeItem> orderlist { get => _orderlist; set => _orderlist = value; }

        #endregion Properties
    }

    /// <summary>
    /// 消费汇总项目模型
    /// </summary>
    public class ConsumeItem
    {
        #region Fields

        private string _itemid;
        private string _name;
        private double _num;
        private double _price;
        private string _unit;
        /// <summary>
        /// amount is likewise independent of num and price: num 2 at price 3.5 gives amount 7 only
        /// if the caller sets it.
        /// </summary>
        private double _amount;
        private string _statusval;

        #endregion Fields

        #region Properties

        public string itemId { get => _itemid; set => _itemid = value; }
        public string name { get => _name; set => _name = value; }
        public double num { get => _num; set => _num = value; }
        public double price { get => _price; set => _price = value; }
        public string unit { get => _unit; set => _unit = value; }
        public double amount { get => _amount; set => _amount = value; }
        public string statusVal { get => _statusval; set => _statusval = value; }

        #endregion Properties
    }
}
