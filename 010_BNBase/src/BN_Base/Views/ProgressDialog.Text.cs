/*
 * Stores the busy text in the dialog's ToolTip.
 */
namespace BN_Base.Views {
    public partial class ProgressDialog {
        /// <summary>
        /// 忙碌时的提示文字
        /// </summary>
        public string ProgressText {
            // A tooltip that is not a string reads as null.
            get => this.ToolTip as string;
            set => this.ToolTip = value;
        }
    }
}
