/*
 * Deposit window: the operator picks a payment method and enters an amount, and Save sends a
 * deposit request for the room through the view model's service, closing with a true result on
 * success. Input and service errors go to the view model's error display. SetMessage and
 * StartMessageAnimal let other code show a message and fade it out.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using BBA01.ViewModels.KfMode;
using DRAROTRA.ViewModels.Deposit;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// KfDepositView.xaml 的交互逻辑: 选支付方式收押金
    /// </summary>
    public partial class KfDepositView : Window
    {
        /// <summary>
        /// 取支付方式的条件: 房间与已有的支付方式
        /// </summary>
        public object initPayList { get; set; }

        private readonly KfDepositViewModel vm;

        public KfDepositView(string roomId, string roomUid, int type, string name)
        {
            InitializeComponent();
            initPayList = new { roomId = roomId, roomUid = roomUid, type = type };
            DataContext = vm = new KfDepositViewModel(this, roomId, roomUid, type, name);
        }

        public void SetMessage(string msg)
        {
            txtMessage.Text = msg;
        }

        public void StartMessageAnimal()
        {
            // Fades the message from fully visible to invisible over three seconds; each call
            // restarts the fade from 1.
            txtMessage.BeginAnimation(OpacityProperty, new DoubleAnimation(1, 0, TimeSpan.FromSeconds(3)));
        }

        private void OnClickSave(object sender, RoutedEventArgs e)
        {
            var pay = lstPayMethod.SelectedItem as PaymethodViewModel;
            // Rejects a missing method, text that is not a number, and amounts of zero or less;
            // for example "abc", "0" and "-5" all show the prompt, while "12.5" goes on with 12.5.
            if (pay == null || !double.TryParse(txtAmount.Text, out double amount) || amount <= 0)
            {
                vm.ShowErrMsg("请选择支付方式并输入金额");
                return;
            }
            try
            {
                // payType is null when the chosen method has no model; if the call throws, the
                // window stays open and shows the message.
                vm.bba01Service.KfSavehardOrderDeposit(new { roomId = vm.RoomId, roomUid = vm.RoomUid, type = vm.Type, payType = pay.PaymethodModel?.id, amount = amount });
                DialogResult = true;
            }
            catch (Exception ex)
            {
                vm.ShowErrMsg(ex.Message);
            }
        }

        private void OnClickClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
