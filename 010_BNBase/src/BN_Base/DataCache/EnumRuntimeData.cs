using System.Collections.Generic;
using System.Windows.Input;

namespace BN_Base.DataCache
{
    /// <summary>
    /// 运行时的功能按钮
    /// </summary>
    public static class EnumRuntimeData
    {
        /// <summary>会员信息维护</summary>
        public static FuncEnumItem MemberInfoEnumItem { get; } = new FuncEnumItem { FuncCode = "WF064", FuncCodeName = "264", FuncName = "会员信息" };

        /// <summary>自定义菜名录入</summary>
        public static FuncEnumItem CustomMenuEnumItem { get; } = new FuncEnumItem { FuncCode = "WF065", FuncCodeName = "265", FuncName = "自定义菜" };

        /// <summary>锁定屏幕</summary>
        public static FuncEnumItem LockEnumItem { get; } = new FuncEnumItem { FuncCode = "WF066", FuncCodeName = "266", FuncName = "锁屏" };

        /// <summary>Pos上支付</summary>
        public static FuncEnumItem PosPaymentEnumItem { get; } = new FuncEnumItem { FuncCode = "WF067", FuncCodeName = "267", FuncName = "POS支付" };

        /// <summary>查询商品本日库存</summary>
        public static FuncEnumItem InventoryItemEnumItem { get; } = new FuncEnumItem { FuncCode = "WF068", FuncCodeName = "268", FuncName = "本日库存" };

        /// <summary>已下单未结款商品</summary>
        public static FuncEnumItem NoAccountItemEnumItem { get; } = new FuncEnumItem { FuncCode = "WF069", FuncCodeName = "269", FuncName = "未结款商品" };

        /// <summary>最近发送厨房</summary>
        public static FuncEnumItem RecentlyItemEnumItem { get; } = new FuncEnumItem { FuncCode = "WF070", FuncCodeName = "270", FuncName = "最近发送厨房" };

        /// <summary>结账 (回车)</summary>
        public static FuncEnumItem SettleEnumItem { get; } = new FuncEnumItem { FuncCode = "WF071", FuncCodeName = "271", FuncName = "结账", HotKey = (int)Key.Enter };

        /// <summary>
        /// 选用的功能
        /// </summary>
        public static List<FuncEnumItem> SelectItemsEnumItem { get; } = new List<FuncEnumItem>
        {
            MemberInfoEnumItem, CustomMenuEnumItem, LockEnumItem, PosPaymentEnumItem,
            InventoryItemEnumItem, NoAccountItemEnumItem, RecentlyItemEnumItem, SettleEnumItem
        };
    }
}
