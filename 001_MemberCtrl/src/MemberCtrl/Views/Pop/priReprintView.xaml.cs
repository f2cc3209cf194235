/*
 * Reprint window for a sale receipt: it shows the card and detail, and Print sends printArea to a
 * printer the user chooses.
 */
using System.Windows;
using System.Windows.Controls;
using MemberCtrl.Dto.Reprint;

namespace MemberCtrl.Views.Pop
{
    /// <summary>
    /// 重打售卡小票
    /// </summary>
    public partial class priReprintView : Window
    {
        public priReprintView(ReprintModel model)
        {
            InitializeComponent();
            txtCardNo.Text = "卡号: " + model?.CardNo;
            txtDetail.Text = model?.Detail;
        }

        private void btn_print_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                // The window Title becomes the print job description; cancelling the dialog prints
                // nothing.
                dialog.PrintVisual(printArea, Title);
            }
        }
    }
}
