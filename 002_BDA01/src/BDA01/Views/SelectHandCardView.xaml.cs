/*
 * Lets the user pick a card, taking the number either from the card reader or from the user. The
 * constructor registers this window as the reader's handler in read mode, and closing the window
 * stops read mode. Reader data arrives through Execute, is shown in the NewCardNo box and is
 * submitted through the view model's command. The closing paths set different results: the close
 * button gives null, Escape gives false, Enter toggles the result, and clicking the new-card
 * element gives true.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BDA01.ViewModels.StaffOperator;
using BN_Utils.Utils.HandCard;

namespace BDA01.Views
{
    /// <summary>
    /// 选择旧卡窗口
    /// </summary>
    public partial class SelectHandCardView : Window, IHandCardExecute
    {
        /// <summary>
        /// Only this initial empty value reaches the view model, because it is copied during
        /// construction. Later assignments are not passed on.
        /// </summary>
        public string cardNo = "";

        /// <summary>
        /// 核对通过, 及其结果
        /// </summary>
        public bool handSuccess;
        public string handResult;

        private readonly SelectHandCardViewModel vm;

        /// <summary>
        /// 加载
        /// </summary>
        public SelectHandCardView()
        {
            InitializeComponent();
            this.DataContext = vm = new SelectHandCardViewModel(this) { CardNo = cardNo };
            // Read mode is tied to this window's lifetime. It starts here and ends through the
            // Closed handler below.
            ActDllHandler.SetReadMode(this);
            this.Closed += (o, s) => ActDllHandler.StopReadMode();
        }

        /// <summary>
        /// 读卡器读到的卡: 填入并核对
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            // A missing "rfid" entry or a value that is not a string yields null, and that null is
            // still displayed and submitted.
            string card = parameters.TryGetValue("rfid", out object rfid) ? rfid as string : null;
            // Invoke runs the work synchronously on the UI thread, which owns the text box and the
            // command. True is returned whatever the submission does.
            Dispatcher.Invoke(() =>
            {
                NewCardNo.Text = card;
                vm.OnClickSubmitCommand.Execute(card);
            });
            return true;
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void OnCloseWindow()
        {
            // The log records the result before it is reset to null.
            BN_Utils.LogHelper.WriteLog($"旧卡选择：DialogResult{DialogResult}");
            DialogResult = null;
            Close();
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
        }

        /// <summary>
        /// 键盘按下事件
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter uses the same toggle as the other dialogs: a null or false result becomes
                // true.
                if (DialogResult != null && (bool)DialogResult)
                    DialogResult = false;
                else
                    DialogResult = true;
                Close();
            }
            else if (e.Key == Key.Escape)
            {
                DialogResult = false;
                Close();
            }
        }

        /// <summary>
        /// 新卡
        /// </summary>
        private void NewPatTb_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            BN_Utils.LogHelper.WriteLog("选择页面：点击查询卡号");
            this.DialogResult = true;
            this.Close();
        }
    }
}
