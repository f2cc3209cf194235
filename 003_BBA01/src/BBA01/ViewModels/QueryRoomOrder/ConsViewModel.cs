/*
 * Wraps one queued consultation record for the room list: it exposes the card number and status
 * flag, maps the flag to a background colour name, and builds a right-click menu whose items
 * depend on that flag. Each MenuViewModel in the menu holds its owning ConsViewModel. When the
 * item's command runs, it sends that row's model and its own FuncType to the parent
 * QueryRoomOrderViewModel.ChangePushNo, which asks the service to move the row in the queue. The
 * parent reference must therefore be set before any menu command runs.
 */
using System.Collections.ObjectModel;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BBA01.Services;
using BBA01.IServices;

using BBA01.Models;
using BBA01.ViewModels.QueryRoomOrder;

namespace BBA01.ViewModels.QueryRoomOrder
{
    /// <summary>
    /// 功能描述：房间病人显示框
    /// </summary>
    public class ConsViewModel : BaseViewModel
    {

        #region 变量

        /// <summary>
        /// 会诊序号实体
        /// </summary>
        private QueryRoomOrderModel m_model;

        /// <summary>
        /// 菜单队列
        /// </summary>
        private ObservableCollection<MenuViewModel> m_sourceMouseRightMenu = new ObservableCollection<MenuViewModel>();

        /// <summary>
        /// 是否显示详细菜单
        /// </summary>
        private string m_isShowMenu;

        /// <summary>
        /// Parent list view model that the menu commands call back into to reorder the queue.
        /// </summary>
        private QueryRoomOrderViewModel m_pViewModel;
        #endregion

        #region 属性

        /// <summary>
        /// 会诊序号实体
        /// </summary>
        public QueryRoomOrderModel model
        {
            get { return m_model; }
            // Replacing the model rebuilds the menu from scratch, so the items always match the
            // new Flg; clearing first keeps old items from piling up.
            set { m_model = value; SourceMouseRightMenu.Clear(); CreateMouseRightMenu(); }
        }

        /// <summary>
        /// CardNo
        /// </summary>
        public string CardNo
        {
            // Like Flg and BackColor, this reads straight from m_model, so a null model throws
            // here.
            get { return m_model.CardNo; }
        }

        /// <summary>
        /// Flg
        /// </summary>
        public string Flg
        {
            get { return m_model.Flg; }
        }

        /// <summary>
        /// BackColor
        /// </summary>
        public string BackColor
        {
            get
            {
                // Flg "0" gives Orange and "1" gives LimeGreen; "2", null and any other value fall
                // through to White.
                if (m_model.Flg == "0")
                {
                    return "Orange"; 
                }
                else if (m_model.Flg == "1")
                {
                    return "LimeGreen";
                }
                else if (m_model.Flg == "2")
                {
                    return "White";
                }
                else
                {
                    return "White";
                }
            }
        }



        /// <summary>
        /// 菜单队列
        /// </summary>
        public ObservableCollection<MenuViewModel> SourceMouseRightMenu
        {
            get { return m_sourceMouseRightMenu; }
            // Replacing the collection does not rebuild the menu; the model setter only refills
            // whichever collection is held at that moment.
            set { m_sourceMouseRightMenu = value; }
        }

        /// <summary>
        /// 是否显示详细菜单
        /// </summary>
        public string IsShowMenu
        {
            get { return m_isShowMenu; }
            set { m_isShowMenu = value; }
        }

        public QueryRoomOrderViewModel pViewModel { get => m_pViewModel; set => m_pViewModel = value; }
        #endregion

        #region 构造

        /// <summary>
        /// 构造函数
        /// </summary>
        public ConsViewModel(QueryRoomOrderViewModel pViewModel, QueryRoomOrderModel model)
        {
            // Starts as "Collapsed", and nothing shown here changes it.
            IsShowMenu = "Collapsed";
            this.pViewModel = pViewModel;
            // The model setter already clears and rebuilds the menu, and the next two lines do it
            // again; because Clear runs first, the list still ends with a single set of items.
            this.model = model;
            SourceMouseRightMenu.Clear();
            CreateMouseRightMenu();
        }

        #endregion





        /// <summary>
        /// 病人右键菜单
        /// </summary>
        private void CreateMouseRightMenu()
        {
            // Only Flg "0" gets menu items; for "1", "2" or any other value the menu stays empty.
            switch (m_model.Flg)
            {
                case "0": //创建等等

                    // FuncType is the number later passed on as the reorder type: this item sends
                    // 2 and the next one sends 1.
                    SourceMouseRightMenu.Add(new MenuViewModel(this) { FuncName = "向后移", FuncType = 2, FuncIcon = "/BBA01;component/Images/upArrowBar.ico" });
                    SourceMouseRightMenu.Add(new MenuViewModel(this) { FuncName = "向前移", FuncType = 1, FuncIcon = "/BBA01;component/Images/GoTop.ico" });

                    break;
                case "1": //执行中




                    break;
                case "2": //无会诊


                    break;
                default:

                    break;
            }
        }
    }

    /// <summary>
    /// 功能描述：菜单实体类
    /// </summary>
    public class MenuViewModel
    {
        #region 变量
        /// <summary>
        /// 菜单名称
        /// </summary>
        private string m_funcName;

        /// <summary>
        /// 菜单类型
        /// </summary>
        private int m_funcType;

        /// <summary>
        /// Icon path string, such as the component resource paths set in CreateMouseRightMenu.
        /// </summary>
        private string m_funcIcon;

        /// <summary>
        /// 菜单按钮事件
        /// </summary>
        private DelegateCommand m_onclickRightMouseMenuCommand;

        /// <summary>
        /// Row that owns this menu item; its model and parent are used when the item is clicked.
        /// </summary>
        private ConsViewModel m_viewModel;
        #endregion

        #region 属性

        /// <summary>
        /// 菜单名称
        /// </summary>
        public string FuncName
        {
            get { return m_funcName; }
            set { m_funcName = value; }
        }

        /// <summary>
        /// 菜单类型
        /// </summary>
        public int FuncType
        {
            get { return m_funcType; }
            set { m_funcType = value; }
        }

        public string FuncIcon { get => m_funcIcon; set => m_funcIcon = value;  }

        /// <summary>
        /// 菜单按钮事件
        /// </summary>
        public DelegateCommand OnClickRightMouseMenuCommand
        {
            get { return m_onclickRightMouseMenuCommand; }
            set { m_onclickRightMouseMenuCommand = value; }
        }

        public ConsViewModel viewModel { get => m_viewModel; set => m_viewModel = value; }
        #endregion

        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        public MenuViewModel(ConsViewModel viewModel)
        {
            this.viewModel = viewModel;
            // Each item gets its own command, tied to its own row and FuncType.
            this.OnClickRightMouseMenuCommand = new DelegateCommand((o) =>
            {
                OnClickRightMouseMenu(o);
            });
        }
        #endregion



        /// <summary>
        /// 菜单回调处理方法
        /// </summary>
        /// <param name="obj"></param>
        public async void OnClickRightMouseMenu(object obj)
        {
            // The command parameter obj is ignored. The call uses only the owning row's model and
            // this item's FuncType; for example, 向前移 sends the row's model with type 1.
            viewModel.pViewModel.ChangePushNo(viewModel.model, FuncType);
        }
    }
}
