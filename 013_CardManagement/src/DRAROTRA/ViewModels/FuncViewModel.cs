/*
 * Describes one button of the hand-card function menu: a display name, a FuncCode naming the view
 * the button opens, and an Icon that no built entry sets. HandCardFuncs returns the menu as
 * fourteen entries in a fixed order.
 */
using System.Collections.Generic;
using BN_Base.ViewModels;

namespace DRAROTRA.ViewModels
{
    public class FuncViewModel : BaseViewModel
    {
        public string FuncName { get; set; }
        public string FuncCode { get; set; }
        public string Icon { get; set; }

        public FuncViewModel()
        {

        }

        /// <summary>
        /// Returns a shallow copy made by MemberwiseClone, typed as object, so callers must cast it
        /// back to FuncViewModel.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// 手牌功能按钮（FuncCode: 打开的界面）
        /// </summary>
        public static List<FuncViewModel> HandCardFuncs()
        {
            // A new list and new items are built on each call, so no caller shares an instance or
            // sees another caller's edits.
            return new List<FuncViewModel>
            {
                new FuncViewModel { FuncName = "押金", FuncCode = "DepositView" },
                new FuncViewModel { FuncName = "手动开牌", FuncCode = "ManualOpenView" },
                new FuncViewModel { FuncName = "快速录入", FuncCode = "QuickInsertView" },
                new FuncViewModel { FuncName = "账单查询", FuncCode = "QueryCardBillView" },
                new FuncViewModel { FuncName = "特殊卡种", FuncCode = "SpecialCardTypeView" },
                new FuncViewModel { FuncName = "特殊备注", FuncCode = "SpecialRemarkView" },
                new FuncViewModel { FuncName = "手牌备注", FuncCode = "HandCardRemarkView" },
                new FuncViewModel { FuncName = "换牌", FuncCode = "ChangeHandCardView" },
                new FuncViewModel { FuncName = "套票", FuncCode = "TpView" },
                new FuncViewModel { FuncName = "取消读卡", FuncCode = "CancelAsReadingView" },
                new FuncViewModel { FuncName = "手牌操作", FuncCode = "OperatorView" },
                new FuncViewModel { FuncName = "扫码支付", FuncCode = "QRCodePayView" },
                new FuncViewModel { FuncName = "押金记录", FuncCode = "HandDepositHisView" },
                new FuncViewModel { FuncName = "通知", FuncCode = "NotificationView" }
            };
        }

    }
}
