/*
 * Checkout dialog listing unsettled items; OK closes it with a true result. CommodityList shows
 * the given items and, when it already sits in a window, makes a view model of them that window's
 * DataContext.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BBA01.Models;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views
{
    /// <summary>
    /// 住客离店: 核对未结商品
    /// </summary>
    public partial class NoLeaveView : Window
    {
        public NoLeaveView()
        {
            InitializeComponent();
        }

        private void OnConfirm(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }

    /// <summary>
    /// 未结商品列表: 填入后为窗口的核对数据
    /// </summary>
    public class CommodityList : ItemsControl
    {
        public void Init(List<KfNoLeaveItem> items)
        {
            ItemsSource = items;
            Window window = Window.GetWindow(this);
            // GetWindow gives null before the list is placed in a window, so calling Init that
            // early sets only the items.
            if (window != null)
                window.DataContext = new KfNLeaveViewModel(items);
        }
    }
}
