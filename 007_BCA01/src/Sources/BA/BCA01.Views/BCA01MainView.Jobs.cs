/*
 * Click handlers of the main view open modal windows or dialog-host dialogs, read their results
 * after they close, and hand them to the BCA01MainViewModel reached through Controller. Choosing
 * an area reloads the item types, and an item click asks for a quantity before adding the item to
 * the new order. Lines of the old order can be refunded or charged back, and lines of the new
 * order get a desk number, remark or tastes. ShowOwned gives each window the host window as its
 * owner and blocks until the window closes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BCA01.IService;
using BCA01.Models;
using BCA01.ViewModels;
using BN_Base.Model;
using BN_Base.Views;
using MaterialDesignThemes.Wpf;

namespace BCA01.Views
{
    /// <summary>
    /// 卖扣界面上各按钮打开的对话框
    /// </summary>
    public partial class BCA01MainView
    {
        /// <summary>
        /// DataContext is read through dynamic, so it must expose a vm member at runtime. If vm is
        /// not a BCA01MainViewModel, the result is null.
        /// </summary>
        private BCA01MainViewModel Controller => ((dynamic)this.DataContext).vm as BCA01MainViewModel;

        /// <summary>
        /// The same window is returned after ShowDialog, so callers can read its result properties
        /// in one expression.
        /// </summary>
        private T ShowOwned<T>(T window) where T : Window
        {
            window.Owner = Window.GetWindow(this);
            window.ShowDialog();
            return window;
        }

        /// <summary>
        /// 选择营业区域, 再取该区域的商品分类
        /// </summary>
        private void Btn_area_Click(object sender, RoutedEventArgs e)
        {
            // selectedWorkArea is read after the window closes; it is null when nothing was
            // chosen, and SelectArea ignores null.
            this.SelectArea(this.ShowOwned(new SelectSelAreaView()).selectedWorkArea);
        }

        private void SelectArea(WorkAreaModel area)
        {
            if (area != null)
            {
                this.Controller.SelAreaId = area.areaId;
                this.Controller.SelAreaName = area.areaName;
                // The old area's types are cleared before the reload, so they do not stay listed
                // next to the new ones.
                this.Controller.SourceItemType.Clear();
                this.Controller.UpdateItemTypeList(area.areaId);
            }
        }

        /// <summary>
        /// 营业区域对话框 (AreaDialog): 有营业点可选而尚未选时打开, 选中的区域再取商品分类
        /// </summary>
        private async void ChooseArea()
        {
            // Returns early when area selection is turned off, when an area is already chosen, or
            // when a dialog is already open on the "BCA01Dialog" host.
            if (!this.Controller.IsShowArea || !string.IsNullOrEmpty(this.Controller.SelAreaId) || DialogHost.IsDialogOpen("BCA01Dialog"))
            {
                return;
            }
            this.Controller.AreaDialog = new AreaDialog(this);
            // A cancelled dialog yields null, which SelectArea ignores.
            this.SelectArea(await DialogHost.Show(this.Controller.AreaDialog, "BCA01Dialog") as WorkAreaModel);
        }

        /// <summary>
        /// 选中的商品分类的商品
        /// </summary>
        private void ItemType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly selected type is used. When the selection is cleared there is
            // no added item, so nothing runs.
            var type = e.AddedItems.OfType<ItemTypeViewModel>().FirstOrDefault();
            if (!string.IsNullOrEmpty(type?.ItemId))
            {
                type.OnSelectItemTypeCommand.Execute(null);
            }
        }

        private void Btn_item_Click(object sender, RoutedEventArgs e)
        {
            this.AddItem((sender as FrameworkElement).DataContext as ItemDetailViewModel);
        }

        /// <summary>
        /// 输入数量后把商品加入新单 (点商品, 或商品码的选取)
        /// </summary>
        public void AddItem(ItemDetailViewModel item)
        {
            // Invoke runs the quantity window on the UI thread and blocks the caller until it
            // closes, so a caller on another thread can use this too.
            this.Dispatcher.Invoke(() =>
            {
                var input = this.ShowOwned(new InputPriceView(item.ItemName, item.ItemImg));
                // A quantity of zero or less, such as after a cancel, adds nothing. Qty is set on
                // the dish view model itself before it is handed to AddNewOrder.
                if (input.Num > 0)
                {
                    item.Qty = input.Num;
                    this.Controller.AddNewOrder(item);
                }
            });
        }

        /// <summary>
        /// 旧单的一笔: 输入认退数量
        /// </summary>
        private void Btn_refund_Click(object sender, RoutedEventArgs e)
        {
            var line = (sender as FrameworkElement).DataContext as OrderItemViewModel;
            // 同右键的认退 (MouseRightMenuViewModel "RefundNum"): 状态 7 的不能再退, 无认退权限时先授权
            if (line.orderModel.ORD_CLS == 7)
            {
                BN_Base.Utils.Msg.MsgBox.ShowModelDialog("提示", "不能再退菜品，请联系售货员");
                return;
            }
            // A result of 0 means the refund right is missing, and the refund continues only if
            // FuncAuthView returns a FuncResult of true.
            if (this.Controller.HasAuthority("AUTH_REFUND") == 0)
            {
                var auth = this.ShowOwned(new FuncAuthView("确定授权？"));
                if (!(auth.FuncResult is bool authorized && authorized))
                    return;
            }
            var numView = new RefundNumView(line.CanRefundQty);
            var numViewModel = new RefundNumViewModel(numView) { MaxNum = line.CanRefundQty };
            numView.DataContext = numViewModel;
            // 只有确定 (EndCallBack true) 才算认退: 返回或标题栏的关闭都不算
            double refundNum = 0;
            numView.EndCallBack = o => refundNum = o != null && bool.Parse(o.ToString()) ? numViewModel.ReFundNum : 0;
            this.ShowOwned(numView);
            // The amount is checked against CanRefundQty again, so an entry above it is dropped.
            // For example, with 3 refundable units an entry of 2 is confirmed, and an entry of 4
            // is ignored.
            if (refundNum > 0 && refundNum <= line.CanRefundQty)
            {
                line.RefundQty = refundNum;
                // SelectOldItem is set to the refunded line, which also makes it the line that
                // reprint uses.
                this.Controller.SelectOldItem = line;
                this.Controller.RefundOrder(line);
            }
        }

        /// <summary>
        /// 旧单的一笔: 退单 (数量加减)
        /// </summary>
        private void Btn_chargeBack_Click(object sender, RoutedEventArgs e)
        {
            var line = (sender as FrameworkElement).DataContext as OrderItemViewModel;
            var view = new ChargeBackOrderView();
            var model = ((dynamic)view.DataContext).vm as ChargeBackOrderModel;
            model.CardNo = line.CardNO;
            model.RoomNo = line.RoomNo;
            model.ItemName = line.ItemName;
            // The dialog starts with the full refundable quantity.
            model.Num = line.CanRefundQty;
            model.OrderId = line.OrderId;
            model.ItemId = line.ItemId;
            model.AreaId = line.AreaId;
            model.Price = line.Price;
            // 只有确定 (OnClickSubmitCommand) 才算退单
            model.IsShowProgress = false;
            this.ShowOwned(view);
            // IsShowProgress is reset to false before the window opens, so it is true here only if
            // the dialog set it during submit.
            if (model.IsShowProgress && model.ChargeBackNum > 0)
            {
                line.RefundQty = model.ChargeBackNum;
                this.Controller.SelectOldItem = line;
                this.Controller.RefundOrder(line);
            }
        }

        /// <summary>
        /// 新单的一笔: 桌号
        /// </summary>
        private void Btn_deskNo_Click(object sender, RoutedEventArgs e)
        {
            var line = (sender as FrameworkElement).DataContext as ItemViewModel;
            var view = new DeskNoView();
            // Only a DialogResult of true writes the desk number; closing the window any other way
            // keeps the old one.
            if (this.ShowOwned(view).DialogResult == true)
            {
                line.DeskNo = view.DeskNo;
            }
        }

        /// <summary>
        /// 新单的一笔: 备注
        /// </summary>
        private void Btn_remark_Click(object sender, RoutedEventArgs e)
        {
            var line = (sender as FrameworkElement).DataContext as ItemViewModel;
            // The window starts with the current remark, and whatever Remark holds on close is
            // copied back, whichever way the window was closed.
            line.Remark = this.ShowOwned(new RemarkView { Remark = line.Remark }).Remark;
        }

        /// <summary>
        /// 新单的一笔: 口味
        /// </summary>
        private void Btn_taste_Click(object sender, RoutedEventArgs e)
        {
            var line = (sender as FrameworkElement).DataContext as ItemViewModel;
            var view = new TasteView(line.ItemCode, line.ItemName, string.Empty, line.SalePrice);
            if (this.ShowOwned(view).DialogResult == true)
            {
                var taste = (TasteViewModel)view.DataContext;
                // The checked options of every taste group are flattened into a fresh id list that
                // replaces TagIds; with nothing checked the list is empty.
                line.TagIds = taste.SourceTasteType.SelectMany(t => t.SourceSel).Where(s => s.IsChecked).Select(s => s.model.id).ToList();
            }
        }

        /// <summary>
        /// 汇总对账
        /// </summary>
        private void Btn_sumAccount_Click(object sender, RoutedEventArgs e)
        {
            var view = new SumAccountView();
            var model = new SumAccountViewModel(view);
            // A null area name is passed to printing as an empty string.
            model.PrintDataDic["AreaCode"] = this.Controller.SelAreaName ?? string.Empty;
            view.DataContext = model;
            this.ShowOwned(view);
        }

        /// <summary>
        /// 补打选中旧单的单据
        /// </summary>
        private void Btn_reprint_Click(object sender, RoutedEventArgs e)
        {
            // When no old line is selected, a null order id is passed on.
            this.Controller.RePrintOrderList(this.Controller.SelectOldItem?.OrderId);
        }

        /// <summary>
        /// 认刷手牌 / 手动输入 切换
        /// </summary>
        private void Btn_mode_Click(object sender, RoutedEventArgs e)
        {
            // Toggles between mode 1 (card swipe) and mode 3 (manual entry), and SetReadingMode
            // then applies the new mode.
            this.Controller.mode = this.Controller.IsCardMode ? 3 : 1;
            this.Controller.SetReadingMode();
        }

        /// <summary>
        /// 母手牌: 选择服务类型, 员工 (SelectServiceTypeViewModel 取员工列表) 与推送编号, 记在新单的每一笔
        /// </summary>
        public void OnSelectServiceType()
        {
            this.Dispatcher.Invoke(() =>
            {
                var view = new SelectServiceTypeView();
                var model = new SelectServiceTypeViewModel(view);
                view.DataContext = model;
                this.ShowOwned(view);
                // A checked staff member takes precedence over view.staffNo. SetServiceType is
                // called however the window was closed.
                var staff = model.SourceStaff.FirstOrDefault(s => s.IsChecked);
                this.Controller.SetServiceType(view.serviceType, staff?.StaffNo ?? view.staffNo, view.pushNo, view.overFlg);
            });
        }
    }
}
