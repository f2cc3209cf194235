/*
 * Print preview window: Print opens the system print dialog and, if the dialog is confirmed,
 * prints the printArea element with the window title as the job description.
 */
using System.Windows;
using System.Windows.Controls;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// PrintPreviewPop.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPreviewPop : Window
    {
        public PrintPreviewPop()
        {
            InitializeComponent();
        }

        private void OnClickPrint(object sender, RoutedEventArgs e)
        {
            var dialog = new PrintDialog();
            // ShowDialog returns a nullable bool; cancelling or closing the dialog gives false or
            // null, and nothing is printed.
            if (dialog.ShowDialog() == true)
            {
                dialog.PrintVisual(printArea, Title);
            }
        }

        private void OnClickClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
