/*
 * A dialog for changing the service item of a waiting-queue entry. The model constructor builds an
 * EditJsWaitItemViewModel with a new BDA01Service and the waiting model, loads the item type list,
 * then binds it. Choosing a type reloads that type's items into the items list and reselects the
 * view model's current item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BDA01.Views
{
    /// <summary>
    /// EditJsWaitItemView.xaml 的交互逻辑
    /// </summary>
    public partial class EditJsWaitItemView : Window
    {
        object _selectItem;
        /// <summary>
        /// 选中项
        /// </summary>
        public object SelectItem
        {
            get { return _selectItem; }
            set { _selectItem = value; }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public EditJsWaitItemView()
        {
            InitializeComponent();
            this.PreviewKeyDown += Window_KeyDown;
            this.MouseLeftButtonDown += MainWnd_MouseLeftButtonDown;

            btn_close.Click += btn_close_Click;
        }

        /// <summary>
        /// 等候的单改项目 (看板的等候队列打开)
        /// </summary>
        public EditJsWaitItemView(Models.JSOnWaitingModel model) : this()
        {
            // The service and model are set through the initializer before
            // GetJsServiceItemTypeList runs, and the type list is loaded before DataContext is
            // assigned.
            var vm = new ViewModels.ShowMode2.EditJsWaitItemViewModel(this) { bda01Service = new IServices.BDA01Service.BDA01Service(), waitingModel = model };
            vm.GetJsServiceItemTypeList();
            this.DataContext = vm;
        }

        /// <summary>
        /// 换项目类型: 载入该类型的项目
        /// </summary>
        private void itemTypes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var vm = this.DataContext as ViewModels.ShowMode2.EditJsWaitItemViewModel;
            // Returns when no view model is bound, as with the parameterless constructor, or when
            // the selection is not an ItemTypeViewModel, such as null after clearing. It also
            // returns when the same type is picked again, which avoids a needless reload.
            if (vm == null || !(itemTypes.SelectedItem is BN_Base.ViewModels.JsAssign.ItemTypeViewModel type) || type == vm.SelectItemType)
                return;
            vm.SelectItemType = type;
            vm.GetJsServiceItemList(type.Id);
            // Set directly after the load so the list shows the new type's items; SelectedItem
            // takes effect only if the view model's item is among them.
            items.ItemsSource = vm.SourceItem;
            items.SelectedItem = vm.SelectItem;
        }

        #region 事件
        /// <summary>
        /// 窗体快捷键响应事件
        /// </summary>
        void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// 鼠标左键按下事件，释放主窗体拖动支持
        /// </summary>
        private void MainWnd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 确认关闭窗体
        /// </summary>
        public void OnCloseWindow()
        {
            this.DialogResult = true;
            this.Close();
        }
        #endregion
    }
}
