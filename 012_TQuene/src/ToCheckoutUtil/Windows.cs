// ToCheckoutUtil (a utility library the code names and the first commit lacks): only what T_Quene calls.
using System.Linq;
using System.Windows;

namespace ToCheckoutUtil
{
    public enum WindowKey
    {
        MESSAGEBOX
    }

    /// <summary>
    /// 消息框的文字: 标题 (Prefix), 内容 (Underline, Suffix)
    /// </summary>
    public class TableMessageBoxViewModel
    {
        public static TableMessageBoxViewModel Instance { get; } = new TableMessageBoxViewModel();

        public string Prefix { get; set; }

        public string Underline { get; set; }

        public string Suffix { get; set; }
    }

    /// <summary>
    /// 程序的窗口: 显示消息框, 关闭某类窗口
    /// </summary>
    public class RootWindowViewModel
    {
        public static RootWindowViewModel Instance { get; } = new RootWindowViewModel();

        public void ShowWindow(WindowKey key)
        {
            TableMessageBoxViewModel box = TableMessageBoxViewModel.Instance;
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(box.Underline + box.Suffix, box.Prefix, MessageBoxButton.OK);
        }

        public void CloseWindow<T>() where T : Window
        {
            foreach (T window in Application.Current.Windows.OfType<T>().ToList())
            {
                window.Close();
            }
        }
    }
}
