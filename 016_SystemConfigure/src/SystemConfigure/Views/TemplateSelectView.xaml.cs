/*
 * The room template selection page. Its TemplateSelectViewModel receives this view so it can call
 * SelectTemplateType to mark the chosen template.
 */
using System.Windows.Controls;
using SystemConfigure.ViewModels.TemplateSelect;

namespace SystemConfigure.Views {
    /// <summary>
    /// 房态模板选择
    /// </summary>
    public partial class TemplateSelectView : UserControl {
        public TemplateSelectView() {
            InitializeComponent();
            DataContext = new TemplateSelectViewModel(this);
        }

        /// <summary>
        /// 标出选用的模板
        /// </summary>
        public void SelectTemplateType(int index) {
            // Only index 0 shows the tick; any other index clears it.
            RoomMode1Selected.Text = index == 0 ? "√" : "";
        }
    }
}
