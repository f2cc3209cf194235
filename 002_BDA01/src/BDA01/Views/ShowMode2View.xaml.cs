/*
 * Hosts the mode-2 placement page: it sets a new ShowMode2ViewModel as data context, refreshes it
 * each time the control loads, and routes mouse-wheel input either to the top list or to the outer
 * scroll viewer.
 */
using BDA01.ViewModels.ShowMode2;
using BN_Utils.Utils.HandCard;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Utility.Tool;

namespace BDA01.Views
{
    /// <summary>
    /// 模块2(安置模式2)页面视图
    /// </summary>
    public partial class ShowMode2View : UserControl
    {
        /// <summary>
        /// 创建ShowMode2View实体对象
        /// </summary>
        public ShowMode2View()
        {
            InitializeComponent();
            this.DataContext = new ShowMode2ViewModel();
        }
 
 
        /// <summary>
        /// 鼠标滚轮滑动
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        private void scrollViewer_ScrollChanged(object o, MouseWheelEventArgs s)
        {
            if (this.ListViewTop.Items.Count == 1)
            {
                // With exactly one item in ListViewTop the wheel event is re-raised on that list
                // with the same delta, so the list receives it instead of the outer viewer.
                this.ListViewTop.RaiseEvent(new MouseWheelEventArgs(Mouse.PrimaryDevice, DateTime.Now.Millisecond, s.Delta) { RoutedEvent = UIElement.MouseWheelEvent });
            }
            else
            {
                // Otherwise the outer viewer moves by the raw delta: one notch away from the user
                // gives delta 120 and lowers the offset by 120, scrolling up.
                this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset - s.Delta);
            }
        }

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        private void UserControl_Loaded(object o, RoutedEventArgs s)
        {
            ((ShowMode2ViewModel)this.DataContext).Refresh();
            // The connected-reader message appears only when a card reader object is already
            // present at load time.
            if (ActDllHandler.Reader != null)
            {
                SetHandCardReading();
            }

        }

        /// <summary>
        /// 页面关闭事件
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        private void UserControl_Unloaded_1(object o, RoutedEventArgs s)
        {
            
        }

        /// <summary>
        /// SetHandCardReading
        /// </summary>
        public void SetHandCardReading()
        {
            this.bda01SnackeBar.MessageQueue.Enqueue("读卡器已连接！");
        }
    }
}
