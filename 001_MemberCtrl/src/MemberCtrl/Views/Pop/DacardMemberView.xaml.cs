/*
 * Card return confirmation. It shows the card number and detail from the model. OK sends
 * RefundMember with recordId and cardNo and closes on success. A BnException keeps the window open
 * with its message shown.
 */
using System.Windows;
using BN_Base.Comm;
using MemberCtrl.Dto.Reprint;
using MemberCtrl.IServices;

namespace MemberCtrl.Views.Pop
{
    /// <summary>
    /// 退卡单: 确认后退卡 (IMemberService.RefundMember)
    /// </summary>
    public partial class DacardMemberView : Window
    {
        private readonly DacardMemberModel model;

        /// <summary>
        /// Settable, so the service can be replaced before OK is pressed.
        /// </summary>
        public IMemberService memberService { get; set; } = new IServices.MemberService.MemberService();

        public DacardMemberView(DacardMemberModel model)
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
                // A null model sends null recordId and cardNo; exceptions other than BnException
                // are not caught here.
                memberService.RefundMember(new { recordId = model?.RecordId, cardNo = model?.CardNo });
                Close();
            }
            catch (BnException ex)
            {
                txtError.Text = ex.Message;
            }
        }
    }
}
