/*
 * Represents one menu or toolbar entry of the main window. Most settable properties raise
 * PropertyChanged through the base view model, so bound controls update. The view factory, dialog
 * flags and secondary view model hold what is needed to open and refresh the entry's view. The
 * first constructor ties an instance to its owning MainWindowViewModel, and the parameterless one
 * leaves that link null.
 */
using System.ComponentModel;
namespace BNManagerProject.ViewModel
{
    public class ToolBarViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private object _content = null;
        private string _keyEnter = "";
        private string _param = "";
        private string _menuIcon = "";
        private string _menuColor = "";
        private object _viewContent = null;
        /// <summary>
        /// Selection state that, unlike SelfPlaceViewModel.IsSelected, notifies bound views when it
        /// changes.
        /// </summary>
        private bool _isSelected = false;

        private BN_Base.Commands.DelegateCommand _onBtnClickedCommand;
        /// <summary>
        /// Back reference to the owning main window view model; it is set only through the first
        /// constructor or the viewModel property, and neither raises a change event.
        /// </summary>
        private MainWindowViewModel _viewModel;

        public object Content {
            get => _content;
            set
            {
                _content = value;
                // Property names are passed as literal strings, so renaming a property without its
                // string silently stops updates to the bindings.
                OnPropertyChanged(new PropertyChangedEventArgs("Content"));
            }
        }
        public string KeyEnter {
            get => _keyEnter;
            set
            {
                _keyEnter = value;
                OnPropertyChanged(new PropertyChangedEventArgs("KeyEnter"));
            }
        }
        public string Param {
            get => _param;
            set
            {
                _param = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Param"));
            }
        }
        public object ViewContent
        {
            get { return _viewContent; }
            set
            {
                _viewContent = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ViewContent"));
            }
        }
        public string MenuIcon {
            get => _menuIcon;
            set
            {
                _menuIcon = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MenuIcon"));
            }
        }
        public string MenuColor {
            get => _menuColor;
            set
            {
                _menuColor = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MenuColor"));
            }
        }
        public bool IsSelected {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
            }
        }

		#region Command
        /// <summary>
        /// Raises a change event on replacement, so a command assigned after binding still reaches
        /// the button.
        /// </summary>
        public BN_Base.Commands.DelegateCommand OnBtnClickedCommand
        {
            get => _onBtnClickedCommand;
            set
            {
                _onBtnClickedCommand = value;
                OnPropertyChanged(new PropertyChangedEventArgs("OnBtnClickedCommand"));
            }
        }
		#endregion
		public MainWindowViewModel viewModel { get => _viewModel; set => _viewModel = value; }

        public ToolBarViewModel(MainWindowViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Leaves viewModel null, so code that follows the back reference must allow for entries
        /// built this way.
        /// </summary>
        public ToolBarViewModel()
        {
        }

        #region 主界面的菜单项
        private string _title = "";
        private string _location = "";
        /// <summary>
        /// Entries start visible; setting Collapsed or Hidden through IsVisible notifies the view.
        /// </summary>
        private System.Windows.Visibility _isVisible = System.Windows.Visibility.Visible;

        /// <summary>
        /// 菜单名称
        /// </summary>
        public string Title { get => _title; set { _title = value; OnPropertyChanged(new PropertyChangedEventArgs("Title")); } }
        /// <summary>
        /// 视图位置 (模块路由或视图名, 与 mqtt 的主题对应)
        /// </summary>
        public string Location { get => _location; set { _location = value; OnPropertyChanged(new PropertyChangedEventArgs("Location")); } }
        /// <summary>
        /// 图标字符
        /// </summary>
        public string IconCls { get; set; }
        /// <summary>
        /// IconCls and these colour properties are plain auto-properties with no change event, so
        /// they must be set before the entry is bound; later changes do not reach the view.
        /// </summary>
        public string BackgroundColor { get; set; }
        public string BackgroundColor2 { get; set; }
        public string BorderColor { get; set; }
        public System.Windows.Visibility IsVisible { get => _isVisible; set { _isVisible = value; OnPropertyChanged(new PropertyChangedEventArgs("IsVisible")); } }
        /// <summary>
        /// 创建视图: 首次选中时创建 Content; IsDialog 时每次选中新建窗口, 以主界面的对话框打开
        /// </summary>
        public System.Func<object> View { get; set; }
        /// <summary>
        /// 视图是窗口 (对话框)
        /// </summary>
        public bool IsDialog { get; set; }
        /// <summary>
        /// 窗口与主界面并存 (如顾客的同步屏), 不以对话框打开
        /// </summary>
        public bool IsModeless { get; set; }
        /// <summary>
        /// 视图正在操作 (打印等) 时不刷新
        /// </summary>
        public bool IsOpreationing { get; set; }
        /// <summary>
        /// 未选中时收到 mqtt 更新, 选中时再刷新
        /// </summary>
        public bool IsMqttUpdate { get; set; }
        /// <summary>
        /// 视图的上下文, 收到 mqtt 更新时刷新
        /// </summary>
        public ISecondaryViewModel SecondaryViewModel { get; set; }
        /// <summary>
        /// 选中的前台自助点单号
        /// </summary>
        public SelfPlaceViewModel SelfPlaceViewModel { get; set; }
        #endregion
        

    }
}
