/*
 * Room change window. Its view model is built from this window and the room model, and the choice
 * lists are loaded only after the window has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using BBA01.Models;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// KfChgRoomView.xaml 的交互逻辑
    /// </summary>
    public partial class KfChgRoomView : Window
    {
        /// <summary>
        /// 换房单号
        /// </summary>
        public string DetailId { get; set; }

        public KfChgRoomView(KfDRoomModel model)
        {
            InitializeComponent();
            DataContext = new KfChgRoomViewModel(this, model);
        }

        /// <summary>
        /// If DataContext no longer holds a KfChgRoomViewModel, the as-cast yields null and loading
        /// is skipped.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as KfChgRoomViewModel)?.LoadChoices();
        }

        private void OnClickClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
