/*
 * A dialog that reads a new hand card number and compares it with the current staff Code. OK goes
 * through OnCloseWindow, which normalises the input and rejects empty or unchanged values in
 * place. Otherwise it closes with a DialogResult taken from PubFunc.StaffDefComn.
 */
using BDA01.Common;
using BDA01.Models;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace BDA01.Views
{
    /// <summary>
    /// ChangeStaffView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeStaffView : Window
    {
        /// <summary>
        /// Staff record kept from the constructor; only its Code is read, as the number being
        /// replaced.
        /// </summary>
        Models.StaffDetailModel StaffModel;
        /// <summary>
        /// 构造方法
        /// </summary>
        public ChangeStaffView(Models.StaffDetailModel staffModel, string staffNo = null, string typeId = null)
        {
            InitializeComponent();
            this.PreviewKeyDown += Window_KeyDown;
            this.MouseLeftButtonDown += MainWnd_MouseLeftButtonDown;
            StaffModel = staffModel;
            btn_close.Click += btn_close_Click;
        }

        #region 事件
        /// <summary>
        /// 窗体快捷键响应事件
        /// </summary>
        void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// 鼠标左键按下事件，释放主窗体拖动支持
        /// </summary>
        private void MainWnd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
        }

        /// <summary>
        /// 确认关闭窗体
        /// </summary>
        public void OnCloseWindow()
        {
            var oldStaff = StaffModel.Code;
            var newStaff = txtHandCard.Text == null ? "": txtHandCard.Text.Trim();
            // Keeps only the text after the last hyphen, so "A-12-0305" becomes "0305"; input
            // without a hyphen is kept whole.
            if (newStaff.IndexOf("-") != -1) newStaff = newStaff.Split('-').Last();
            
            if (string.IsNullOrEmpty(newStaff))
            {
                txtHandCard.Text = string.Empty;
                txtHandCard.Focus();
                return;
            }
            // When the new number equals the current one, a toast styled with theme brushes is
            // queued on the snackbar and the box is cleared for another try, without closing.
            if (oldStaff == newStaff)
            {
                ToastNotification notif = new ToastNotification(new TextBlock(new Run("转换手牌号错误")));
                notif.Foreground = (Brush)this.TryFindResource("ukBrush_forecolor_secondlygrid_text");
                notif.Background = (Brush)this.TryFindResource("ukBrush_backcolor_secondlygrid_content");
                changeStaffSnackeBar.MessageQueue.Enqueue(notif);
                txtHandCard.Text = string.Empty;
                txtHandCard.Focus();
                return;
            }
            // A true result from StaffDefComn closes with DialogResult false and a false result
            // with true, so the caller sees confirmation only when that check fails.
            if(PubFunc.StaffDefComn(newStaff))
            {
                this.DialogResult = false;
            }
            else
            {
                this.DialogResult = true;
            }
            this.Close();
        }
        #endregion
    }
}
