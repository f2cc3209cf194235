using BN_Base.Config;
using System.Windows;
using System.Windows.Input;
using MemberCtrl.Models;
using BN_Base;
using System.Collections.Generic;
using System.Windows.Controls;

namespace MemberCtrl.Views
{
    /// <summary>
    /// SelectRcgGiveView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectRcgGiveView : Window
    {
        #region 属性

        /// <summary>
        /// 选择的充送规则
        /// </summary>
        public RcgGiveModel selectRcg { get; set; }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public SelectRcgGiveView(List<RcgGiveModel> rcgList)
        {
            InitializeComponent();
            this.Loaded += (d, o) =>
                scrollViewer.PreviewMouseWheel += (a, b) =>
                {
                    if (scrollViewer.ScrollableHeight == 0)
                        b.Handled = true;
                };
            this.PreviewKeyUp += SelectRcgGiveView_PreviewKeyUp;
        }

        #endregion

        #region 事件

        private void SelectRcgGiveView_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                OnCloseWindow();
            }
        }

        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
        }

        #endregion

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void OnCloseWindow()
        {
            DialogResult = false;
            Close();
        }
    }
}
