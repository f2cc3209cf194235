/*
 * Keypad dialog with two modes. When staff reading is requested, a KeyBoardViewModel built from
 * the window, title and flag drives it. Otherwise the window is its own data context, exposing
 * InputNo, FuncResult and Rfid. The constructor sets a shortened title, picks the data context and
 * connects the snackbar on Loaded. The dialog ends with false on cancel and with true through
 * OnCloseAsTrue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BN_Base.ViewModels;
using LoggerHelper = BN_Utils.LogHelper;
using MWarningMessageBox = MessageBoxDlg.MessageBoxDlg;

namespace BN_Base.Views
{
    /// <summary>
    /// KeyboardView.xaml 的交互逻辑
    /// </summary>
    public partial class KeyboardView : Window
    {
        /// <summary>
        /// 员工号
        /// </summary>
        public string InputNo { get; set; }

        /// <summary>
        /// 函数执行结果
        /// </summary>
        public object FuncResult { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string Rfid { get; set; }

        /// <summary>
        /// <paramref name="title"/>
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="IsStaffReading">True时，读取员工标识阅读器</param>
        public KeyboardView(string title="请输入手牌", bool IsStaffReading=false)
        {
            try
            {
                InitializeComponent();
                this.Topmost = true;
                // SetTitle runs before the data context is chosen. A null title throws here, goes
                // to the catch below, and leaves DataContext unset.
                SetTitle(title);

                if (IsStaffReading)
                {
                    // 将DataContext设置为RfidWindowViewModel
                    this.DataContext = new KeyBoardViewModel(this, title, IsStaffReading);
                }
                else //手牌号键盘
                {
                    // In the default hand-tag mode, bindings resolve against this window's own
                    // properties.
                    this.DataContext = this;
                }
                this.Loaded += delegate
                {
                    // Unlike KeyPassView, this checks that the snackbar element exists before
                    // using it.
                    if (keyBoardSnackeBar!=null)
                        keyBoardSnackeBar.PseudoParent = this;
                };
            }
            catch(Exception e)
            {
                LoggerHelper.Error(e);
                MWarningMessageBox.Show("小键盘窗体加载异常！");
            }
        }

        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            // Ends the ShowDialog call with false; this throws if the window was not opened as a
            // dialog.
            this.DialogResult = false;
        }

        /// <summary>
        /// 这个函数会在界面上点击确定后调用
        /// </summary>
        public void OnCloseAsTrue()
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="title"></param>
        public void SetTitle(string title)
        {
            // Removes every occurrence of 输入 and then 请. The default title 请输入手牌 becomes 手牌, and a
            // title containing neither is kept unchanged.
            this.Title = title.Replace("输入", "").Replace("请", "");
        }
    }
}
