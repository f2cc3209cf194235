/*
 * View model for the takeout ordering screen. It loads the dishes of the selected work area
 * through BCA01Service into SourceDishes. Each dish click becomes an order line in SourceItems,
 * and each line keeps its num, discAmount and payAmount consistent with each other. Every change
 * to SourceItems or to a line ends in UpdateTotal, so the three bound totals are recomputed from
 * the lines. Choosing an area through the dialog reloads the dish list, and OpenAccountCommand
 * forwards to the partial OpenAccount.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BCA01.IService;
using BCA01.IService.BCA01Service;
using BCA01.Models;
using BN_Base.BaseControls;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.DataCache;
using BN_Base.Model;
using BN_Base.ViewModels;
using BN_Utils.Helpers;
using MaterialDesignThemes.Wpf;
using TakeOutCtrl.IServices;
using TakeOutCtrl.IServices.WmCtrlService;
using TakeOutCtrl.Models;

namespace TakeOutCtrl.ViewModels
{
    /// <summary>
    /// 外卖点单 (无手牌): 工作区的菜品, 点单明细 (加减份数, 删除, 单品折扣), 功能按钮, 结账
    /// </summary>
    public partial class TakeoutMainViewModel : BaseViewModel
    {
        private readonly object view;
        private readonly IWmCtrlService _dataService;
        private readonly IBCA01Service bca01Service;
        private ObservableCollection<ItemDetailViewModel> _sourceDishes = new ObservableCollection<ItemDetailViewModel>();
        private WorkAreaModel _selectArea;
        private string _excuteType;
        private bool _isShowPayMethods;

        /// <summary>
        /// 点单明细
        /// </summary>
        public ObservableCollection<ItemViewModel> SourceItems { get; } = new ObservableCollection<ItemViewModel>();

        /// <summary>
        /// 工作区的菜品
        /// </summary>
        public ObservableCollection<ItemDetailViewModel> SourceDishes
        {
            get { return _sourceDishes; }
            set { SetProperty(ref _sourceDishes, value); }
        }

        /// <summary>
        /// 功能按钮
        /// </summary>
        public ObservableCollection<FuncViewModel> SourceFuncs { get; }

        /// <summary>
        /// 功能的快捷键 (与 EnumRuntimeData.SelectItemsEnumItem 一一对应)
        /// </summary>
        public List<FuncEnumItem> FuncCodeIcon => EnumRuntimeData.SelectItemsEnumItem;

        public WorkAreaModel SelectArea
        {
            get { return _selectArea; }
            set { SetProperty(ref _selectArea, value); }
        }

        /// <summary>
        /// 点一行时的操作: "Sub" 减一份, 其他加一份
        /// </summary>
        public string ExcuteType
        {
            get { return _excuteType; }
            set { SetProperty(ref _excuteType, value); }
        }

        /// <summary>
        /// 右侧的支付方式
        /// </summary>
        public bool IsShowPayMethods
        {
            get { return _isShowPayMethods; }
            set { SetProperty(ref _isShowPayMethods, value); }
        }

        /// <summary>
        /// 合计 (单价 x 份数)
        /// </summary>
        public double TotalAmount => Math.Round(SourceItems.Sum(i => i.model.price * i.model.num), 2);

        /// <summary>
        /// 单品优惠
        /// </summary>
        public double DiscAmount => Math.Round(SourceItems.Sum(i => i.model.discAmount), 2);

        /// <summary>
        /// 应收
        /// </summary>
        public double PayAmount => Math.Round(SourceItems.Sum(i => i.model.payAmount), 2);

        /// <summary>
        /// 本界面所在的窗口
        /// </summary>
        public WindowHostProxy wHostProxy => new WindowHostProxy(view as DependencyObject);

        public DelegateCommand OnSelectDishCommand { get; }
        public DelegateCommand OnChooseAreaCommand { get; }
        public DelegateCommand OnSetExcuteTypeCommand { get; }
        public DelegateCommand OpenAccountCommand { get; }

        public TakeoutMainViewModel(object view)
        {
            this.view = view;
            _dataService = new WmCtrlService();
            bca01Service = new BCA01Service();
            // The function buttons come from the shortcut list with the settle item left out,
            // while FuncCodeIcon still exposes the full list.
            SourceFuncs = new ObservableCollection<FuncViewModel>(EnumRuntimeData.SelectItemsEnumItem
                .Where(f => f != EnumRuntimeData.SettleEnumItem)
                .Select(f => new FuncViewModel(this) { FuncCode = f.FuncCode, FuncName = f.FuncName }));
            // The parameter is cast with as, so a parameter that is not a dish arrives as null,
            // and AddDish ignores null.
            OnSelectDishCommand = new DelegateCommand(o => AddDish(o as ItemDetailViewModel));
            // The command returns at the first await, and the dish reload happens later, after the
            // dialog closes.
            OnChooseAreaCommand = new DelegateCommand(async o => await ChooseArea());
            OnSetExcuteTypeCommand = new DelegateCommand(o => ExcuteType = o as string);
            OpenAccountCommand = new DelegateCommand(o => OpenAccount());
            // At construction SelectArea is still null, so the first load asks for items with a
            // null areaId.
            LoadDishes();
        }

        /// <summary>
        /// 结账 (TakeoutMainViewModel.Pay.cs)
        /// </summary>
        partial void OpenAccount();

        /// <summary>
        /// 列出所选工作区的菜品 (IBCA01Service.GetItemList)
        /// </summary>
        public void LoadDishes()
        {
            try
            {
                // The type, first-code and bar-code filters are sent empty, so only the area
                // narrows the list.
                var res = bca01Service.GetItemList(new { areaId = SelectArea?.areaId, typeId = string.Empty, firstCode = string.Empty, barCode = string.Empty });
                // A null response or a null itemList gives an empty list. The collection is
                // replaced through the setter rather than cleared, so bindings see a new instance.
                SourceDishes = new ObservableCollection<ItemDetailViewModel>((res?.itemList ?? new List<ItemModel>()).Select(i => new ItemDetailViewModel(i)));
            }
            catch (BnException ex)
            {
                // Only BnException is caught here; any other exception propagates to the caller.
                ShowErr(ex.Message);
            }
        }

        /// <summary>
        /// 选工作区 (BCA01 的 AreaDialog), 再列出该区的菜品
        /// </summary>
        public async Task ChooseArea()
        {
            // If the dialog is cancelled or returns something that is not a WorkAreaModel, area
            // becomes null, and the previous area and dishes stay unchanged.
            var area = await DialogHost.Show(new BCA01.Views.AreaDialog(this), "RootDialog") as WorkAreaModel;
            if (area == null)
                return;
            SelectArea = area;
            LoadDishes();
        }

        /// <summary>
        /// 点一个菜: 已点的加一份, 否则新加一行
        /// </summary>
        public void AddDish(ItemDetailViewModel dish)
        {
            if (dish == null)
                return;
            // Lines are matched by item id only. Picking the same dish again, even after switching
            // area, adds to the existing line, whose area fields stay those of its first pick.
            var line = SourceItems.FirstOrDefault(i => i.model.itemId == dish.itemModel.id);
            if (line != null)
            {
                // This goes through SetNum so that the per-unit discount carries over to the new
                // quantity.
                SetNum(line, line.model.num + 1);
                return;
            }
            // A new line starts with no discount, so payAmount equals the price of one unit. The
            // area fields are null when no area has been chosen.
            var model = new WmItemModel
            {
                itemId = dish.itemModel.id,
                itemName = dish.ItemName,
                price = dish.ItemPrice,
                num = 1,
                payAmount = dish.ItemPrice,
                areaId = SelectArea?.areaId,
                areaName = SelectArea?.areaName
            };
            // The view model's Num is set separately from model.num, and both start at 1.
            SourceItems.Add(new ItemViewModel(this, model) { Num = 1, IsEnableClickPlus = true, IsEnableClickSub = true });
            UpdateTotal();
        }

        /// <summary>
        /// 改份数: 单品优惠每份不变; 0 份时删去该行
        /// </summary>
        public void SetNum(ItemViewModel item, double num)
        {
            // A zero or negative count deletes the line. For example, "Sub" on a one-unit line
            // gives 0 and removes it.
            if (num <= 0)
            {
                SourceItems.Remove(item);
                UpdateTotal();
                return;
            }
            // The per-unit discount is derived from the old totals, and the num > 0 guard avoids
            // dividing by zero. Example: num 2 with discAmount 3 gives 1.5 per unit; setting num 3
            // then gives discAmount 4.5, and at price 10 the payAmount is 30 − 4.5 = 25.5.
            double unitDisc = item.model.num > 0 ? item.model.discAmount / item.model.num : 0;
            item.model.num = num;
            item.model.discAmount = Math.Round(unitDisc * num, 2);
            item.model.payAmount = Math.Round(item.model.price * num - item.model.discAmount, 2);
            item.Num = num;
            // The model's fields change in place, so this notification makes the row re-read them.
            item.RaisePropertyChanged("model");
            UpdateTotal();
        }

        /// <summary>
        /// 单品折扣: rate 为折扣率 (85 即 8.5 折, 100 不打折), 在 0 到 100 之间
        /// </summary>
        public bool SetSingleDisc(ItemViewModel item, double rate)
        {
            // An out-of-range rate shows a message and returns false, leaving the line unchanged.
            if (rate < 0 || rate > 100)
            {
                ShowErr("折扣应在 0 到 100 之间");
                return false;
            }
            double amount = item.model.price * item.model.num;
            // The rate replaces any earlier discount rather than stacking on it. Example: price
            // 20, num 2 and rate 85 give amount 40, discAmount 6 and payAmount 34. A rate of 0
            // gives payAmount 0.
            item.model.discAmount = Math.Round(amount * (100 - rate) / 100, 2);
            item.model.payAmount = Math.Round(amount - item.model.discAmount, 2);
            // The "折" mark appears only for rates below 100, so a rate of 100 clears it.
            item.TextIcon = rate < 100 ? "折" : null;
            item.RaisePropertyChanged("model");
            UpdateTotal();
            return true;
        }

        public Task OnDeleteItem(ItemViewModel item)
        {
            SourceItems.Remove(item);
            UpdateTotal();
            return Task.CompletedTask;
        }

        /// <summary>
        /// 点一行: 按 ExcuteType 减一份或加一份
        /// </summary>
        public Task OnClickButton(ItemViewModel item)
        {
            // Only the exact string "Sub" subtracts. Any other value, including null, adds one
            // unit, and a result of 0 removes the line through SetNum.
            SetNum(item, item.model.num + (ExcuteType == "Sub" ? -1 : 1));
            return Task.CompletedTask;
        }

        /// <summary>
        /// 单品折扣: 输入折扣率
        /// </summary>
        public void OnClickSingleDisc(ItemViewModel item)
        {
            var input = UIHelper.ShowInputKeyBoard(string.Empty, "折扣率 (85 即 8.5 折)", 3, true);
            // If the keyboard is cancelled or the text is not a number, nothing changes.
            // Out-of-range numbers still reach SetSingleDisc, which rejects them with a message.
            if (input.Key && double.TryParse(input.Value, out double rate))
                SetSingleDisc(item, rate);
        }

        private void UpdateTotal()
        {
            // The totals are computed properties with no backing fields, so they update only when
            // these notifications are raised. TotalAmount is price × num before discounts, and
            // each of the three sums is rounded to 2 decimals.
            UpdatePropertys(nameof(TotalAmount), nameof(DiscAmount), nameof(PayAmount));
        }
    }
}
