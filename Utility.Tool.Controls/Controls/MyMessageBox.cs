/*
 * Joins all texts with no separator and shows them in a blocking OK box titled 提示.
 */
using System.Windows;

namespace Utility.Tool.Controls.Controls
{
    /// <summary>
    /// 提示框 => MessageBoxDlg
    /// </summary>
    public static class MyMessageBox
    {
        public static MessageBoxResult ShowDialog(params string[] texts)
        {
            return MessageBoxDlg.MessageBoxDlg.MessageBoxEx(string.Concat(texts), "提示", MessageBoxButton.OK);
        }
    }
}
