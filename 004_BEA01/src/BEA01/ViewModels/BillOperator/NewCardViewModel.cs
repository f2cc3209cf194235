using System.Windows;
using System.Windows.Controls;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 结账界面的会员卡区: 选择支付方式时清空读到的卡
    /// </summary>
    public class NewCardViewModel : BaseViewModel
    {
        /// <summary>
        /// 区域标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 读到的卡号
        /// </summary>
        public string CardNo { get; set; }

        /// <summary>
        /// 卡数据区
        /// </summary>
        public UIElement OperatorDatArea { get; } = new ContentControl();

        /// <summary>
        /// 清空读到的卡
        /// </summary>
        public void ClearCardDataPlace()
        {
            this.CardNo = null;
        }
    }

    /// <summary>
    /// 结账界面的储值区: 选择支付方式时回到初始
    /// </summary>
    public class RechargeAreaViewModel : BaseViewModel
    {
        /// <summary>
        /// 输入的储值金额
        /// </summary>
        public string Amount { get; set; }

        /// <summary>
        /// 卡数据区的图标
        /// </summary>
        public string CardIcon { get; set; }

        public void initViewContest()
        {
            this.Amount = null;
        }

        public void initCardDataView()
        {
            this.CardIcon = null;
        }
    }
}
