/*
 * Holds one day's summary figures: a set of int counts, two current-day payment items, a list of
 * pushed items and an item for earlier days' unpaid orders. Each public property simply reads or
 * writes its own private backing field, with no checks and no link between fields, so setters can
 * be called in any order and no total is derived from the others. The list field stays null until
 * a caller assigns one, since nothing here creates it, so readers should check for null before
 * iterating.
 */
using System.Collections.Generic;

namespace BDA01.Models
{
    public class TodaySumModel
    {
        /// <summary>
        /// 消费流水
        /// </summary>
        private int _consumeFlow;
        /// <summary>
        /// Like every count in this class, the setter stores any int, including zero or negative
        /// values, because it does no range check; the value is taken as given.
        /// </summary>
        public int consumeFlow
        {
            get
            {
                return _consumeFlow;
            }
            set
            {
                _consumeFlow = value;
            }
        }

        /// <summary>
        /// 师傅上钟数量
        /// </summary>
        private int _staffItemNumTotal;
        public int staffItemNumTotal
        {
            get
            {
                return _staffItemNumTotal;
            }
            set
            {
                _staffItemNumTotal = value;
            }
        }

        /// <summary>
        /// 推送总数量
        /// </summary>
        private int _presentHandTotalNum;
        /// <summary>
        /// This total is stored separately from presentHandList, and nothing here keeps it equal to
        /// that list's Count, so a caller that changes one must update the other itself.
        /// </summary>
        public int presentHandTotalNum
        {
            get
            {
                return _presentHandTotalNum;
            }
            set
            {
                _presentHandTotalNum = value;
            }
        }

        /// <summary>
        /// 轮牌总数量
        /// </summary>
        private int _rollNumTotal;
        public int rollNumTotal
        {
            get
            {
                return _rollNumTotal;
            }
            set
            {
                _rollNumTotal = value;
            }
        }

        /// <summary>
        /// 选钟数量
        /// </summary>
        private int _chooseNumTotal;
        public int chooseNumTotal
        {
            get
            {
                return _chooseNumTotal;
            }
            set
            {
                _chooseNumTotal = value;
            }
        }

        /// <summary>
        /// 点钟数量
        /// </summary>
        private int _callNumTotal;
        public int callNumTotal
        {
            get
            {
                return _callNumTotal;
            }
            set
            {
                _callNumTotal = value;
            }
        }

        /// <summary>
        /// 特指数量
        /// </summary>
        private int _pickNumTotal;
        public int pickNumTotal
        {
            get
            {
                return _pickNumTotal;
            }
            set
            {
                _pickNumTotal = value;
            }
        }

        /// <summary>
        /// 转牌总数量
        /// </summary>
        private int _wheelNumTotal;
        public int wheelNumTotal
        {
            get
            {
                return _wheelNumTotal;
            }
            set
            {
                _wheelNumTotal = value;
            }
        }

        /// <summary>
        /// 加牌总数量
        /// </summary>
        private int _addNum;
        /// <summary>
        /// Unlike the other count properties, this name has no Total suffix, but it is handled the
        /// same way: a plain stored int.
        /// </summary>
        public int addNum
        {
            get
            {
                return _addNum;
            }
            set
            {
                _addNum = value;
            }
        }

        /// <summary>
        /// 挂帐
        /// </summary>
        private NoPayOrderItem _noPayOrderItem;
        /// <summary>
        /// The setter keeps whatever reference the caller passes, null included, and does no
        /// validation.
        /// </summary>
        public NoPayOrderItem noPayOrderItem
        {
            get
            {
                return _noPayOrderItem;
            }
            set
            {
                _noPayOrderItem = value;
            }
        }

        /// <summary>
        /// 收款
        /// </summary>
        private PaidOrderItem _paidOrderItem;
        public PaidOrderItem paidOrderItem
        {
            get
            {
                return _paidOrderItem;
            }
            set
            {
                _paidOrderItem = value;
            }
        }

        /// <summary>
        /// 推送排钟
        /// </summary>
        private List<PresentHand> _presentHandList;
        /// <summary>
        /// The setter stores the caller's list reference itself, not a copy, so later changes to
        /// that list, or to the list returned by the getter, show up here.
        /// </summary>
        public List<PresentHand> presentHandList
        {
            get
            {
                return _presentHandList;
            }
            set
            {
                _presentHandList = value;
            }
        }

        /// <summary>
        /// 往日挂账
        /// </summary>
        private OtherDayNoPaid _otherDayNoPayOrderItem;
        /// <summary>
        /// Typed OtherDayNoPaid rather than NoPayOrderItem, so this item for earlier days is kept
        /// apart from the same-day noPayOrderItem and is set on its own.
        /// </summary>
        public OtherDayNoPaid otherDayNoPayOrderItem
        {
            get
            {
                return _otherDayNoPayOrderItem;
            }
            set
            {
                _otherDayNoPayOrderItem = value;
            }
        }
    }
}
