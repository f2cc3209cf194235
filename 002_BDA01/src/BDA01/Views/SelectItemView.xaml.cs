using BDA01.Models;
using BDA01.ViewModels.StaffOperator;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace BDA01.Views
{
    /// <summary>
    /// 选择项目窗口
    /// </summary>
    public partial class SelectItemView : Window
    {
        #region 成员变量

        /// <summary>
        /// 选择的项目
        /// </summary>
        private ServerItemModel _selectItem = null;

        /// <summary>
        /// 卡号
        /// </summary>
        private string _cardNo = "";

        /// <summary>
        /// 卡ID
        /// </summary>
        private string _cardId;

        /// <summary>
        /// 房间ID
        /// </summary>
        private string _roomId;

        /// <summary>
        /// 消息推送用的ID
        /// </summary>
        private string _pushId;

        /// <summary>
        /// 打印数量
        /// </summary>
        private int _num;

        #endregion

        #region 成员属性

        /// <summary>
        /// 选择的项目
        /// </summary>
        public ServerItemModel SelectItem { get => _selectItem; set => _selectItem = value; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo { get => _cardNo; set => _cardNo = value; }

        /// <summary>
        /// 卡ID
        /// </summary>
        public string CardId { get => _cardId; set => _cardId = value; }

        /// <summary>
        /// 房间ID
        /// </summary>
        public string RoomId { get => _roomId; set => _roomId = value; }

        /// <summary>
        /// 消息推送用的ID
        /// </summary>
        public string PushId { get => _pushId; set => _pushId = value; }

        /// <summary>
        /// 打印数量
        /// </summary>
        public int Num { get => _num; set => _num = value; }

        /// <summary>
        /// 已有的项目 (不可重复选)
        /// </summary>
        public List<ItemViewModel> oldItemList { get; set; }

        /// <summary>
        /// 原项目ID / 类型
        /// </summary>
        public string oldItemId { get; set; }
        public string oldTypeId { get; set; }

        /// <summary>
        /// 选择的结果 {Name, Value (项目ID), DrugUnit, Num}, 及是否勾选确认
        /// </summary>
        public dynamic handResult { get; set; }
        public bool handSuccess { get; set; }

        /// <summary>
        /// 选择结束 (确定后隐藏, 或关闭)
        /// </summary>
        public event System.EventHandler EnterEvent;

        #endregion

        /// <summary>
        /// 选择项目构造函数
        /// </summary>
        public SelectItemView(List<ServerItemModel> list, string oldItemId, string staffNo = null, string typeId = null, int type = 0)
        {
            InitializeComponent();
            // Both ids are stored here before the view model is built, and the same values are
            // also passed to its constructor.
            this.oldItemId = oldItemId;
            this.oldTypeId = typeId;
            this.DataContext = new SelectItemViewModel(this, list, oldItemId, staffNo, typeId, type);
            // Raised on every change to hidden, which covers both hiding after confirmation and
            // closing; a window shown and hidden again raises it again.
            this.IsVisibleChanged += (o, e) => { if (!this.IsVisible) EnterEvent?.Invoke(this, System.EventArgs.Empty); };
        }

        /// <summary>
        /// 载入要更换的项目 (原项目不可再选; 换成一个项目: 单选)
        /// </summary>
        public System.Threading.Tasks.Task LoadDataGrid(OnServiceItemModel item)
        {
            // A null item clears oldItemId. Only the view's property changes here; the view model
            // got its id in the constructor.
            this.oldItemId = item?.item_id;
            ((SelectItemViewModel)this.DataContext).IsChecked = true;
            ((SelectItemViewModel)this.DataContext).IsVisCheck = "Visible";
            // No asynchronous work is done; the returned task is already complete, so awaiting
            // callers continue at once.
            return System.Threading.Tasks.Task.FromResult(0);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void OnCloseWindow()
        {
            BN_Utils.LogHelper.WriteLog($"旧卡选择：DialogResult{DialogResult}");
            // DialogResult is not set here, so it keeps whatever value it already had.
            Close();
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
        }

        /// <summary>
        /// 键盘按下事件
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Both keys close without setting DialogResult, so the caller cannot tell Enter from
            // Escape by that value.
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// 新卡
        /// </summary>
        private void NewPatTb_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            BN_Utils.LogHelper.WriteLog("选择页面：点击查询卡号");
            // This is the only handler in this window that sets DialogResult, and that requires
            // the window to have been opened with ShowDialog.
            this.DialogResult = true;
            this.Close();
        }



    }
}
