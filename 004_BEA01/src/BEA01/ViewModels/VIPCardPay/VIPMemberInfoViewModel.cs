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
    /// 会员验证窗口的去向: 验证通过后关闭验证窗口 (确定)
    /// </summary>
    public class PageNavigator
    {
        public static PageNavigator Instance { get; } = new PageNavigator();

        /// <summary>
        /// 回到会员卡列表
        /// </summary>
        public void toCardListPage()
        {
            this.CloseAuthWindows();
        }

        /// <summary>
        /// 回到会员支付
        /// </summary>
        public void toMainPageFromVIP()
        {
            this.CloseAuthWindows();
        }

        private void CloseAuthWindows()
        {
            foreach (Window w in Application.Current.Windows.OfType<Window>().Where(w => w is VIPAuthInputView || w is VIPAuthMethodsView).ToList())
            {
                w.DialogResult = true;
            }
        }
    }
}
