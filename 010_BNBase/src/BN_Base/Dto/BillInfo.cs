/*
 * Plain data holders for printing bills and card sales: an order bill with its item lines, a
 * card-sale record with payment lines and nested lists, a reprint record, and a single payment
 * line. None of the types holds logic or checks its values. Each is a set of public
 * auto-properties that callers fill and read, so no call order applies.
 */
using System;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// Bill header whose totals sit beside the item lines in orderlist. Nothing here computes them
    /// or checks them against those lines, so whoever fills the object must keep them consistent.
    /// </summary>
    public class PrePrintOrderBillPrint
    {
        public string operatorCode
        {
            get;
            set;
        }
        public string operatorName
        {
            get;
            set;
        }
        public string fristCardNo
        {
            get;
            set;
        }
        public Double totalNum
        {
            get;
            set;
        }
        public Double discAmount
        {
            get;
            set;
        }
        public Double totalAmount
        {
            get;
            set;
        }
        public Double totalBalance
        {
            get;
            set;
        }
        public Double cardNum
        {
            get;
            set;
        }
        /// <summary>
        /// Starts null, like every list property in these types, because no initializer is given;
        /// assign a list before adding lines.
        /// </summary>
        public List<ItemDetail> orderlist
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One line of an order bill; num, balance and discAmount are Double, so they can hold
    /// fractional values.
    /// </summary>
    public class ItemDetail
    {
        public string itemName
        {
            get;
            set;
        }
        public string cardno
        {
            get;
            set;
        }
        public Double num
        {
            get;
            set;
        }
        public Double balance
        {
            get;
            set;
        }
        public Double discAmount
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The amount fields here are strings, unlike the Double amounts in PayInfo. Values arrive
    /// already formatted, and this type does no arithmetic on them.
    /// </summary>
    public class SaleCardPrint
    {
        public string recordNo
        {
            get;
            set;
        }
        public string cardNo
        {
            get;
            set;
        }
        public string amount
        {
            get;
            set;
        }
        public string realPayAmount
        {
            get;
            set;
        }
        public string realDonation
        {
            get;
            set;
        }
        public string dateTime
        {
            get;
            set;
        }
        public string memberCardName
        {
            get;
            set;
        }
        public string staffNo
        {
            get;
            set;
        }
        public string staffName
        {
            get;
            set;
        }
        public List<PayInfo> payList
        {
            get;
            set;
        }
        public List<YjStaff> performances
        {
            get;
            set;
        }
        public List<MemberGiveCoupon> giveCoupons
        {
            get;
            set;
        }
        public List<PkgInfos> pkgInfos
        {
            get;
            set;
        }
        public string cardTypeName
        {
            get;
            set;
        }
    }
    public class SaleCardReprint
    {
        /// <summary>
        /// Plain int that defaults to 0 when unset; no range or set of values is enforced here.
        /// </summary>
        public int ioType
        {
            get;
            set;
        }
        public string recordNo
        {
            get;
            set;
        }
        public ReprintCardInfo cardinfo
        {
            get;
            set;
        }

        public string happenTime
        {
            get;
            set;
        }
        public string payNames
        {
            get;
            set;
        }
        public string staffNo
        {
            get;
            set;
        }
        public string staffName
        {
            get;
            set;
        }
        public List<YjStaff> performances
        {
            get;
            set;
        }
        public List<PkgInfos> pkgInfos
        {
            get;
            set;
        }
    }



    /// <summary>
    /// One payment line: payAmount is Double while payType stays a string, and outTradeNo and
    /// terminalTrace are plain strings with no format enforced.
    /// </summary>
    public class PayInfo
    {
        public string payName
        {
            get;
            set;
        }
        public string typeName
        {
            get;
            set;
        }
        public Double payAmount
        {
            get;
            set;
        }
        public string payType
        {
            get;
            set;
        }
        public string outTradeNo
        {
            get;
            set;
        }
        public string terminalTrace
        {
            get;
            set;
        }
    }
}
