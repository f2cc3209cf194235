/*
 * Opens the card number dialog modally and copies any card number left in the shared
 * TokenParameters into InputNo.
 */
using BN_Base.Commands;
using PrideTro.Views;
using System.Windows;

namespace PrideTro.ViewModel
{
    public partial class MainWindowViewModel
    {
        private DelegateCommand _OnShowKeyPassCommand;

        /// <summary>
        /// 输入卡号
        /// </summary>
        public DelegateCommand OnShowKeyPassCommand
        {
            // The command is created on first read and reused afterwards.
            get { return _OnShowKeyPassCommand ?? (_OnShowKeyPassCommand = new DelegateCommand(o => this.v_OnShowKeyPassCommand())); }
        }

        /// <summary>
        /// 输入卡号 / 刷员工卡
        /// </summary>
        public void v_OnShowKeyPassCommand()
        {
            KeyPassView view = new KeyPassView();
            view.Owner = Application.Current.MainWindow;
            view.ShowDialog();
            if (!string.IsNullOrEmpty(this.oTokenParameters.ReqCardNo))
            {
                this.InputNo = this.oTokenParameters.ReqCardNo;
                // Clearing ReqCardNo stops the same number from being applied again after the next
                // dialog.
                this.oTokenParameters.ReqCardNo = null;
            }
        }
    }
}
