/*
 * Settable data for MessageBoxEx, which binds Title, Message and ButtonContent and runs
 * ButtonCommand on click. It raises no change notifications, so values changed after binding do
 * not reach the window.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Utility.Tool.Controls
{
    /// <summary>
    /// MessageBoxEx 的内容
    /// </summary>
    public class PlaintMessageBoxViewModel
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public Visibility ContentVisibility { get; set; }

        public double ContentMarginLeft { get; set; }

        public string IconContent { get; set; }

        public bool ShowIcon { get; set; }

        public SolidColorBrush IconBackground { get; set; }

        public double IconWidth { get; set; }

        public double IconHeight { get; set; }

        public string ButtonContent { get; set; }

        public ICommand ButtonCommand { get; set; }
    }
}
