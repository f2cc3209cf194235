/*
 * Refund confirmation for a sale or recharge record. It shows the card and detail. OK calls
 * BackMember with recordId and cardNo and closes on success. A BnException shows its message and
 * leaves the window open.
 */
using System.Windows;
using BN_Base.Comm;
using MemberCtrl.Dto.Reprint;
using MemberCtrl.IServices;

namespace MemberCtrl.Views.Pop
{
    /// <summary>
    /// 退款单: 确认后退该笔售卡/充值 (IMemberService.BackMember)
    /// </summary>
    public partial class RefundMemberMoneyView : Window
    {
        private readonly RefundMemberMoneyModel model;

        public IMemberService memberService { get; set; } = new IServices.MemberService.MemberService();

        public RefundMemberMoneyView(RefundMemberMoneyModel model)
        {
            InitializeComponent();
            this.model = model;
            txtCardNo.Text = "卡号: " + model?.CardNo;
            txtDetail.Text = model?.Detail;
        }

        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null model sends nulls; only BnException is caught, so other errors propagate
                // from the click handler.
                memberService.BackMember(new { recordId = model?.RecordId, cardNo = model?.CardNo });
                Close();
            }
            catch (BnException ex)
            {
                txtError.Text = ex.Message;
            }
        }
    }
}
