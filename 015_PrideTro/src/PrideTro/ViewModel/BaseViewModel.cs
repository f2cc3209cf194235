/*
 * Extends the BN_Base view model with members shared by this program's screens: a static
 * TokenParameters object, a window result, a loading flag, and helpers that show an error box or
 * close a window.
 */
using PrideTro.Model;
using System.Windows;

namespace PrideTro.ViewModel
{
    /// <summary>
    /// 本程序ViewModel的基类: BN_Base 的基类加上画面共用的成员
    /// (不含WPF类型的字段)
    /// </summary>
    public class BaseViewModel : BN_Base.ViewModels.BaseViewModel
    {
        /// <summary>
        /// Static, so a card number set through one view model is visible to every other, as
        /// MainWindowViewModel relies on when it reads it after its dialog closes.
        /// </summary>
        private static readonly TokenParameters _oTokenParameters = new TokenParameters();
        private int _WindowResult;

        /// <summary>
        /// 处理中
        /// </summary>
        public bool Loading { get; set; }

        /// <summary>
        /// 画面间传递的卡号
        /// </summary>
        public TokenParameters oTokenParameters
        {
            get { return _oTokenParameters; }
        }

        /// <summary>
        /// 画面的结果
        /// </summary>
        public MessageBoxResult WindowResult
        {
            get { return (MessageBoxResult)_WindowResult; }
            set { _WindowResult = (int)value; }
        }

        public void ShowErrMsg(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.Show(msg);
        }

        public void CloseWindow(Window view)
        {
            view.Close();
        }
    }
}
