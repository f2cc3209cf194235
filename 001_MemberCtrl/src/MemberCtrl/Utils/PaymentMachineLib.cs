using System;
using MemberCtrl.Models;

namespace MemberCtrl
{
    /// <summary>
    /// 收款: 金额记在支付方式上 (payMoney), 交回画面的下一步; 收款本身在售卡 / 充值提交时
    /// (现金记入支付概览, 扫码 QRCodePayView, 其它方式 PayingView)
    /// </summary>
    public static class PaymentMachineLib
    {
        public static void Load(PayMethodModel paymethodModel, Action<object, object> next)
        {
            next?.Invoke(paymethodModel, paymethodModel?.payMoney);
        }
    }
}
