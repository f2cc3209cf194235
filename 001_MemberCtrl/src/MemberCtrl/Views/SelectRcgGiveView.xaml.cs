/*
 * A dialog that lists recharge-bonus rules, each a RcgGiveModel wrapped in a RcgGiveViewModel, and
 * lets the user pick one or add a custom rule through SelfDefineView. The caller loads rules
 * through the constructor or QuerySelectId, which preselects the highest rule the recharge amount
 * reaches. However the window closes, the Closing handler copies the highlighted item's model into
 * selectRcg, which Selected exposes. IsCancel then tells whether the dialog ended without
 * DialogResult true, as Escape and the close button both set it false.
 */
using System.Windows;
using System.Windows.Input;
using MemberCtrl.Models;
using System.Collections.Generic;
using System.Linq;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Views
{
    /// <summary>
    /// SelectRcgGiveView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectRcgGiveView : Window
    {
        #region 属性

        /// <summary>
        /// 选择的充送规则
        /// </summary>
        public RcgGiveModel selectRcg { get; set; }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public SelectRcgGiveView() : this(new List<RcgGiveModel>())
        {
        }

        public SelectRcgGiveView(List<RcgGiveModel> rcgList)
        {
            InitializeComponent();
            this.DataContext = new SelectRcgGiveViewModel(this, rcgList);
            // Runs on every close, cancel included, so selectRcg holds whatever is highlighted
            // even when the user cancelled; it is null when nothing is selected.
            this.Closing += (d, o) => selectRcg = (SelList.SelectedItem as RcgGiveViewModel)?.model;
            this.Loaded += (d, o) =>
                scrollViewer.PreviewMouseWheel += (a, b) =>
                {
                    // With nothing to scroll, the wheel event is marked handled so it goes no
                    // further.
                    if (scrollViewer.ScrollableHeight == 0)
                        b.Handled = true;
                };
            this.PreviewKeyUp += SelectRcgGiveView_PreviewKeyUp;
        }

        #endregion

        #region 售卡/充值的调用

        /// <summary>
        /// 视图模型
        /// </summary>
        public SelectRcgGiveViewModel masterViewModel
        {
            // Null if DataContext has been replaced by something other than a
            // SelectRcgGiveViewModel.
            get { return DataContext as SelectRcgGiveViewModel; }
            set { DataContext = value; }
        }

        /// <summary>
        /// 承载本视图的窗口
        /// </summary>
        public Window OwnKeepWindow { get; set; }

        /// <summary>
        /// 未确定即关闭
        /// </summary>
        public bool IsCancel => DialogResult != true;

        /// <summary>
        /// 确定的充送规则
        /// </summary>
        public RcgGiveModel Selected => selectRcg;

        /// <summary>
        /// 额外赠送
        /// </summary>
        public decimal GotAmount { get; private set; }

        /// <summary>
        /// 载入充送规则 (rcgList 为 null 时沿用), 选中充值金额 recharge 够得着的最高一档
        /// </summary>
        public void QuerySelectId(decimal recharge, List<RcgGiveModel> rcgList, decimal got)
        {
            // Only stored here, for the caller to read back through GotAmount.
            GotAmount = got;
            if (rcgList != null)
            {
                // A non-null list replaces the current rules; passing null keeps the list loaded
                // earlier.
                masterViewModel.SourceRcgGive = new System.Collections.ObjectModel.ObservableCollection<RcgGiveViewModel>(rcgList.Select(o => new RcgGiveViewModel(o)));
            }
            // Example: rules of 100, 200 and 500 with recharge 300 keep 100 and 200 and pick 200;
            // recharge 0 or less keeps all and picks 500; recharge 50 keeps none and selects
            // nothing.
            masterViewModel.SelectItem = masterViewModel.SourceRcgGive?
                .Where(o => recharge <= 0 || (decimal)o.PayMoney <= recharge)
                .OrderByDescending(o => o.PayMoney)
                .FirstOrDefault();
            // ItemsSource is set again because SourceRcgGive may be a new collection, then the
            // preselection is applied to the list.
            SelList.ItemsSource = masterViewModel.SourceRcgGive;
            SelList.SelectedItem = masterViewModel.SelectItem;
        }

        /// <summary>
        /// 自定义充值金额 (SelfDefineView)
        /// </summary>
        private void btn_self_Click(object sender, RoutedEventArgs e)
        {
            var selfDefine = new SelfDefineView { Owner = this };
            // A cancelled custom dialog leaves the rule list untouched.
            if (selfDefine.ShowDialog() != true)
            {
                return;
            }
            // Amounts come from SelfDefineView's getters, which yield 0 for text that does not
            // convert.
            var rule = new RcgGiveViewModel(new RcgGiveModel { IsSelfDefine = "1", payAmt = selfDefine.PayMoney, giveAmt = selfDefine.GiveMoney });
            if (masterViewModel.SourceRcgGive == null)
            {
                masterViewModel.SourceRcgGive = new System.Collections.ObjectModel.ObservableCollection<RcgGiveViewModel>();
            }
            // Appended, so each confirmed custom entry adds another row and becomes the selection.
            masterViewModel.SourceRcgGive.Add(rule);
            SelList.ItemsSource = masterViewModel.SourceRcgGive;
            SelList.SelectedItem = rule;
        }

        #endregion

        #region 事件

        private void SelectRcgGiveView_PreviewKeyUp(object sender, KeyEventArgs e)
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
            // Setting DialogResult false makes IsCancel true for the caller.
            DialogResult = false;
            Close();
        }
    }
}
