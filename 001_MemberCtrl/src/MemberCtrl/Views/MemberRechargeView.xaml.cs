/*
 * Recharge window: the view model becomes the DataContext and the delegate of the shared
 * MemberCardOriginExcute, which is started here and disposed when the window closes.
 */
using System.Windows;
using BN_Utils.Utils.MemberCard;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 会员充值: 刷卡或输入卡号/手机号, 选卡种、充送规则和支付方式
    /// </summary>
    public partial class MemberRechargeView : Window
    {
        public MemberRechargeView(string cardNo = null)
        {
            InitializeComponent();
            var viewModel = new MemberRechargeViewModel(this, cardNo);
            this.DataContext = viewModel;
            // The delegate is set before Excute so the run reports to this view model.
            MemberCardOriginExcute.SetMemberCardExecuteDelegate(viewModel);
            MemberCardOriginExcute.Excute();
            this.Closed += (s, e) => MemberCardOriginExcute.Dispose();
        }

        /// <summary>
        /// 充值结果
        /// </summary>
        public MessageBoxResult Result { get; set; }
    }
}
