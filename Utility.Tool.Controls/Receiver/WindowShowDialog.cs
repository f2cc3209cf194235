/*
 * Shows coded messages through MessageBoxDlg and records the answer on the instance. GetMessage
 * looks a code up in Messages and fills its {0}-style placeholders from args; codes listed in
 * Questions get Yes and No buttons, all others OK. Show blocks until the box closes, then sets
 * responseType.
 */
using System.Collections.Generic;
using System.Windows;

namespace Utility.Tool.Controls.Receiver
{
    /// <summary>
    /// 按消息编码显示的提示窗口 (MessageBoxDlg); 确认类消息的回答在 responseType
    /// </summary>
    public class WindowShowDialog
    {
        public enum ResponseType
        {
            NONE,
            YES,
            NO
        }

        /// <summary>
        /// 消息编码 => 文字 ({0}.. 为参数)
        /// </summary>
        public static Dictionary<string, string> Messages { get; } = new Dictionary<string, string>
        {
            { "ML0001", "请输入内容" },
            { "ML0004", "修改失败" },
            { "ML0005", "修改完成" },
            { "ML0027", "没有此员工" },
            { "ML0036", "确认修改吗？" },
            { "ML0075", "换房完成" },
            { "ML0163", "换房" },
            { "EL0084", "新房间与原房间相同" },
            { "EL0002", "{0}失败 ({1})" },
        };

        /// <summary>
        /// 要回答 是/否 的消息
        /// </summary>
        public static HashSet<string> Questions { get; } = new HashSet<string> { "ML0036" };

        public string Title { get; set; } = "提示";

        public ResponseType responseType { get; set; }

        /// <summary>
        /// 编码的文字; 表中没有的编码 (如服务器的提示) 原样显示
        /// </summary>
        public static string GetMessage(string code, params string[] args)
        {
            string text;
            // A null code is looked up as empty, is not found and comes back null; an unknown code
            // is its own text. Example: GetMessage("EL0002", "A", "B") gives "A失败 (B)"; with fewer
            // args than placeholders string.Format throws FormatException.
            return Messages.TryGetValue(code ?? string.Empty, out text) ? string.Format(text, args) : code;
        }

        /// <summary>
        /// 显示编码的消息, 记下回答
        /// </summary>
        public void Show(string code, params string[] args)
        {
            // A null code is checked as empty, so it gets OK only.
            bool question = Questions.Contains(code ?? string.Empty);
            MessageBoxResult result = MessageBoxDlg.MessageBoxDlg.MessageBoxEx(GetMessage(code, args), Title, question ? MessageBoxButton.YesNo : MessageBoxButton.OK);
            // OK and Yes give YES; No, and None from closing without a click, give NO, so an
            // OK-only message closed by the title bar records NO.
            responseType = result == MessageBoxResult.Yes || result == MessageBoxResult.OK ? ResponseType.YES : ResponseType.NO;
        }
    }
}
