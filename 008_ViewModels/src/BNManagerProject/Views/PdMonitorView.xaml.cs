/*
 * Window shell for error messages, whose content comes entirely from its XAML.
 */
using System.Windows;

namespace BNManagerProject.Views
{
    /// <summary>
    /// 错误提示 (PdMonitorViewModel)
    /// </summary>
    public partial class PdMonitorView : Window
    {
        public PdMonitorView()
        {
            InitializeComponent();
        }
    }
}
