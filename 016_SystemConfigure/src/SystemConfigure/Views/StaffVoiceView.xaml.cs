/*
 * The voice announcement settings page, bound to a new StaffVoiceViewModel. Edits flowing back
 * from the page trigger SaveVoiceSettings.
 */
using System.Windows.Controls;
using System.Windows.Data;
using SystemConfigure.ViewModels.StaffVoice;

namespace SystemConfigure.Views {
    /// <summary>
    /// 语音播报设置: 技师、点单、呼叫的播报文本与次数, 试播
    /// </summary>
    public partial class StaffVoiceView : UserControl {
        public StaffVoiceView() {
            InitializeComponent();
            // OnPlaySourceUpdated casts DataContext to StaffVoiceViewModel, so the DataContext
            // must stay of that type.
            DataContext = new StaffVoiceViewModel();
        }

        /// <summary>
        /// 页上改了播报文本或次数: 改为设定并保存
        /// </summary>
        private void OnPlaySourceUpdated(object sender, DataTransferEventArgs e) {
            ((StaffVoiceViewModel)DataContext).SaveVoiceSettings();
        }
    }
}
