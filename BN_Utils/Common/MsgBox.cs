/*
 * An instance wrapper around MessageBoxDlg.MessageBoxEx. Title, message and button kind are fixed
 * at construction, and ShowDialog then shows the box and keeps its result.
 */
using System.Windows;

namespace MessageBoxDlg
{
    /// <summary>
    /// 提示框按钮
    /// </summary>
    public enum MessageButtonType
    {
        OK,
        OKCancel,
        YesNo
    }

    /// <summary>
    /// 提示框 => MessageBoxDlg
    /// </summary>
    public class MsgBox
    {
        private readonly string title;
        private readonly string msg;
        private readonly MessageButtonType type;

        public MsgBox(string title, string msg, MessageButtonType type)
        {
            this.title = title;
            this.msg = msg;
            this.type = type;
        }

        /// <summary>
        /// Set by ShowDialog. It stays MessageBoxResult.None, the default, until ShowDialog has
        /// run.
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        public bool? ShowDialog()
        {
            // OK maps to OK and YesNo maps to YesNo; every other value, meaning OKCancel, maps to
            // OKCancel.
            Result = MessageBoxDlg.MessageBoxEx(msg, title, type == MessageButtonType.OK ? MessageBoxButton.OK : type == MessageButtonType.YesNo ? MessageBoxButton.YesNo : MessageBoxButton.OKCancel);
            // True when OK or Yes was chosen, otherwise false. It is never null despite the bool?
            // type.
            return Result == MessageBoxResult.OK || Result == MessageBoxResult.Yes;
        }

        public static MessageBoxResult ShowOK(string msg)
        {
            // Shows the message with an empty title and a single OK button.
            return MessageBoxDlg.MessageBoxEx(msg, string.Empty, MessageBoxButton.OK);
        }
    }
}
