/*
 * A dialog for choosing a member's main type, whose list and selection live in a
 * SelectTypeViewModel built with a reference to this window. When the window closes by any route,
 * the chosen type's typeId and typeName are copied into MemberTypeId and MemberTypeName for the
 * caller. Escape and the close button both close it with DialogResult false.
 */
using System.Windows;
using System.Windows.Input;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Views
{
    /// <summary>
    /// SelectTypeView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectTypeView : Window
    {
        #region 属性

        /// <summary>
        /// 选择的主类型ID
        /// </summary>
        public string MemberTypeId { get; set; }
        /// <summary>
        /// 选择的主类型名称
        /// </summary>
        public string MemberTypeName { get; set; }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public SelectTypeView()
        {
            InitializeComponent();
            this.PreviewKeyUp += SelectTypeView_PreviewKeyUp;
            this.DataContext = new SelectTypeViewModel(this);
            this.Closing += (d, o) =>
            {
                // Runs on every close, including cancel, so the two properties mirror the current
                // selection and are null when nothing is selected.
                var type = (DataContext as SelectTypeViewModel)?.SelectType;
                MemberTypeId = type?.typeId;
                MemberTypeName = type?.typeName;
            };
        }

        #endregion

        #region 事件

        private void SelectTypeView_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                OnCloseWindow();
            }
        }

        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
        }

        #endregion

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void OnCloseWindow()
        {
            // DialogResult false lets the ShowDialog caller tell a cancel from a confirmed choice.
            DialogResult = false;
            Close();
        }
    }
}
