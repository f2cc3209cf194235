/*
 * A taste-selection dialog whose DataContext is a TasteViewModel built from the item's id, name,
 * image and price. Note exposes that model's selection, and the submit button closes the dialog
 * with DialogResult true.
 */
using System.Windows;
using BCA01.ViewModels;

namespace BCA01.Views
{
    /// <summary>
    /// 口味 (标签) 选择: 确定后 Note 为选中的口味
    /// </summary>
    public partial class TasteView : Window
    {
        public TasteView(string itemId, string itemName, string itemImg, double itemPrice)
        {
            this.InitializeComponent();
            // Note reads through DataContext, so it becomes null if DataContext is later replaced
            // with anything other than a TasteViewModel.
            this.DataContext = new TasteViewModel(this, itemId, itemName, itemImg, itemPrice);
        }

        /// <summary>
        /// 选中的口味
        /// </summary>
        public string Note => (this.DataContext as TasteViewModel)?.Note;

        public void BeginLoading() => this.loading.Visibility = Visibility.Visible;

        public void EndLoading() => this.loading.Visibility = Visibility.Collapsed;

        private void Btn_submit_Click(object sender, RoutedEventArgs e) => this.DialogResult = true;
    }
}
