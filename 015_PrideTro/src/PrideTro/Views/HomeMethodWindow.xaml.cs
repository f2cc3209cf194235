/*
 * A window that shows the chosen function's name and code and closes when its button is pressed.
 */
using System.Windows;

namespace PrideTro.Views
{
    /// <summary>
    /// 功能画面: 显示所选功能的名称与代码
    /// </summary>
    public partial class HomeMethodWindow : Window
    {
        public HomeMethodWindow(string funcName, string funcCode)
        {
            InitializeComponent();
            this.Title = funcName;
            // The name comes first, then the code in parentheses. For example, name "X" and code
            // "01" show "X (01)".
            this.funcText.Text = funcName + " (" + funcCode + ")";
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
