/*
 * Carries the settings for one prompt on an overlay layer: which layer it targets, the text, and
 * whether a progress indicator shows. IsShowProgress holds the strings "Visible" or "Hidden"
 * rather than a bool. By default the progress indicator is hidden and the prompt is centred both
 * ways.
 */
using System.Windows;

namespace BN_Utils.Utils.Message
{
    /// <summary>
    /// 遮罩层上的一条提示
    /// </summary>
    public class MessageInfo
    {
        public MessageInfo()
        {
        }

        public MessageInfo(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// 遮罩层名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 提示内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 进度 ("Visible"/"Hidden")
        /// </summary>
        public string IsShowProgress { get; set; } = "Hidden";

        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Center;

        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Center;

        /// <summary>
        /// 弹出显示
        /// </summary>
        public bool IsOpenShow { get; set; }
    }
}
