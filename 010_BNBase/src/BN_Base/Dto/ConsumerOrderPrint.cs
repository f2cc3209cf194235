/*
 * Holds one consumer order for printing: header details such as the counter, time, card, room,
 * desk and server, plus a list of item rows, each with a name, quantity, amount and sales staff.
 * Every property passes straight through to its private field, so the classes add no checks or
 * defaults beyond the language's own.
 */
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class ConsumerOrderPrint
    {
        #region Fields

        /// <summary>
        /// Any int is stored as given; no check limits it to the documented values, and it is 0
        /// when never set.
        /// </summary>
        private int _mode;
        private string _areaname;
        private string _date;
        private string _cardno;

        private string _roomno;
        private string _deskno;
        private string _workerno;
        private string _workername;
        /// <summary>
        /// Null until assigned, so an order built without setting items has no list at all rather
        /// than an empty one.
        /// </summary>
        private List<Item> _items;

        #endregion Fields

        #region Properties

        /// <summary>
        /// 打印模式，1=小票模式。2=发票模式
        /// </summary>
        public int mode { get => _mode; set => _mode = value; }

        /// <summary>
        /// 餐厅名称
        /// </summary>
        public string areaName { get => _areaname; set => _areaname = value; }

        /// <summary>
        /// 下单时间
        /// </summary>
        public string date { get => _date; set => _date = value; }

        /// <summary>
        /// 用户编码
        /// </summary>
        public string cardNo { get => _cardno; set => _cardno = value; }

        /// <summary>
        /// 房间号
        /// </summary>
        public string roomNo { get => _roomno; set => _roomno = value; }

        /// <summary>
        /// 桌位号
        /// </summary>
        public string deskNo { get => _deskno; set => _deskno = value; }

        /// <summary>
        /// 服务员编码
        /// </summary>
        public string workerNo { get => _workerno; set => _workerno = value; }

        /// <summary>
        /// 服务员姓名
        /// </summary>
        public string workerName { get => _workername; set => _workername = value; }

        /// <summary>
        /// 打印项目
        /// </summary>
        public List<Item> items { get => _items; set => _items = value; }

        #endregion Properties
    }

    public class Item
    {
        #region Fields

        private string _itemname;
        private double _itemnum;
        /// <summary>
        /// The amount is stored per item and not computed from itemNum, so only the caller keeps a
        /// row's quantity and amount consistent.
        /// </summary>
        private double _itemamount;
        private string _itemstaff;

        #endregion Fields


        #region Properties

        /** 项目名称 */
        public string itemName { get => _itemname; set => _itemname = value; }

        /** 数量 */
        public double itemNum { get => _itemnum; set => _itemnum = value; }

        /**单项项目消费金额 */
        public double itemAmount { get => _itemamount; set => _itemamount = value; }

        /** 销售人员 */
        public string itemStaff { get => _itemstaff; set => _itemstaff = value; }

        #endregion Properties
    }
}
