/*
 * Holds the verified member's coupons and raw authentication data as a single shared instance, and
 * moves the member verification dialogs forward. After the SMS is sent, an input dialog opens over
 * the most recent methods dialog. When verification succeeds, the VIP payment view model is told
 * the member is authenticated, and the open verification dialogs are then ended with a true
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BEA01.Dto;
using BEA01.Views;

namespace BEA01.ViewModels.VIPCardPay
{
    /// <summary>
    /// 验证通过的会员: 券与积分, 验证的原始数据
    /// </summary>
    public class VIPMemberInfoViewModel
    {
        private static readonly VIPMemberInfoViewModel instance = new VIPMemberInfoViewModel();

        public static VIPMemberInfoViewModel getInstance()
        {
            return instance;
        }

        public List<CouponInfo> CouponInfo { get; set; } = new List<CouponInfo>();

        public string RawAuthData { get; set; }
    }

    /// <summary>
    /// 会员验证窗口的去向: 短信发出后输入验证码, 验证通过后记下认证并关闭验证窗口
    /// </summary>
    public class PageNavigator
    {
        public static PageNavigator Instance { get; } = new PageNavigator();

        /// <summary>
        /// 短信已发出: 输入验证码
        /// </summary>
        public void toCardListPage()
        {
            // LastOrDefault takes the last methods window listed. If none is open, the owner is
            // null.
            Window methods = Application.Current.Windows.OfType<VIPAuthMethodsView>().LastOrDefault();
            new VIPAuthInputView { Owner = methods }.ShowDialog();
        }

        /// <summary>
        /// 验证通过: 回到会员支付
        /// </summary>
        public void toMainPageFromVIP()
        {
            CreditReturn.VIPCardPayViewModel.instance?.Authenticated();
            // ToList takes a snapshot before closing windows changes the collection. Reverse ends
            // the later-listed windows first. Setting DialogResult closes each window as an
            // accepted modal dialog.
            foreach (Window w in Application.Current.Windows.OfType<Window>().Where(w => w is VIPAuthInputView || w is VIPAuthMethodsView).Reverse().ToList())
            {
                w.DialogResult = true;
            }
        }
    }
}
