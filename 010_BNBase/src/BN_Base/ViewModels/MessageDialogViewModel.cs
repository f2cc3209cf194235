/*
 * Content of a prompt dialog: a title, a message and a button set, all fixed when the object is
 * built. The button set is chosen by wrapping a MessageDialogButtonsEnum value in
 * MessageDialogButtonsType.
 */
namespace BN_Base.ViewModels
{
    /// <summary>
    /// 提示对话框的内容: 标题、消息、按钮
    /// </summary>
    public class MessageDialogViewModel
    {
        public MessageDialogViewModel(string title, string message, object owner, MessageDialogButtonsType buttons)
        {
            this.Title = title;
            this.Message = message;
            this.Buttons = buttons;
        }

        /// <summary>
        /// All three properties are get-only and are set only by the constructor, so a dialog's
        /// content cannot change after construction.
        /// </summary>
        public string Title { get; }
        public string Message { get; }
        public MessageDialogButtonsType Buttons { get; }
    }

    /// <summary>
    /// 提示对话框的按钮
    /// </summary>
    public class MessageDialogButtonsType
    {
        public MessageDialogButtonsType(MessageDialogButtonsEnum buttons)
        {
            this.Buttons = buttons;
        }

        public MessageDialogButtonsEnum Buttons { get; }
    }

    public enum MessageDialogButtonsEnum
    {
        /// <summary>
        /// 只有确定
        /// </summary>
        Info,

        /// <summary>
        /// 确定与取消
        /// </summary>
        Confirm
    }
}
