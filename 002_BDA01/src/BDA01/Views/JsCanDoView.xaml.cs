/*
 * A dialog whose content comes from a JsCanDoViewModel built for one staff id and given this
 * window. Unlike the sibling dialogs it registers no drag handler, so only Escape and btn_Close
 * close it.
 */
using BDA01.Models;
using BDA01.ViewModels.ShowMode2;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BDA01.Views
{
    /// <summary>
    /// JsCanDoView.xaml 的交互逻辑
    /// </summary>
    public partial class JsCanDoView : Window
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public JsCanDoView(string staffId)
        {
            InitializeComponent();
            this.DataContext = new JsCanDoViewModel(this, staffId);
            // PreviewKeyDown lets the window see Escape before any focused control can handle the
            // key.
            this.PreviewKeyDown += Window_KeyDown;

            btn_Close.Click += btn_Close_Click;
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
        /// 关闭按钮点击事件
        /// </summary>
        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            // Explicit false marks the close as a cancel for the ShowDialog caller.
            this.DialogResult = false;
            this.Close();
        }
        #endregion
    }
}
