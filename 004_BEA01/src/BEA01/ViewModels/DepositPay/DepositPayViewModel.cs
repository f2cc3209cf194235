/*
 * Drives the deposit payment dialog. The constructor stores the order and room ids, wires the
 * submit command and loads the order's deposits into SourceDeposit and the wrapped SourceItems.
 * Choosing an item through SelectItem also sets SelectDeposit; submit copies that to view.payRes
 * and closes the dialog with a true result, while ReTourn clears both so the caller gets null.
 * DepositRefund shares the owner's selection and ErrMsg, confirms a refund in its own modal
 * window, calls RefundDeposit, prints the result and then invokes the caller's closing handler.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BEA01.Common;
using MaterialDesignThemes.Wpf;
using BEA01.Iservices;
using BEA01.Models.DepositPay;
using BEA01.Views;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;

namespace BEA01.ViewModels.DepositPay
{
    /// <summary>
    /// 储值支付: 订单关联的储值 (GetOrderDepositList), 选中的储值用于支付
    /// </summary>
    public class DepositPayViewModel : BaseViewModel
    {
        /// <summary>
        /// Each view model creates its own service instance.
        /// </summary>
        private readonly IBEA01Service bea01Service = new BEA01Service();
        /// <summary>
        /// Passed unchanged, together with roomUidList, as the filter of the GetOrderDepositList
        /// request.
        /// </summary>
        private readonly List<string> idList;
        private readonly List<string> roomUidList;

        public DepositPayView view { get; }

        public ObservableCollection<DepositModel> SourceDeposit { get; set; } = new ObservableCollection<DepositModel>();

        public DepositModel SelectDeposit { get; set; }

        /// <summary>
        /// 各押金 (可退款)
        /// </summary>
        public ObservableCollection<DepositItemViewModel> SourceItems { get; set; } = new ObservableCollection<DepositItemViewModel>();

        /// <summary>
        /// 选中的押金
        /// </summary>
        public DepositItemViewModel SelectItem
        {
            get => this.selectItem;
            set
            {
                // Setting null also clears SelectDeposit, so the submit check then fails.
                this.selectItem = value;
                this.SelectDeposit = value?.model;
            }
        }
        private DepositItemViewModel selectItem;

        /// <summary>
        /// 押金退款
        /// </summary>
        public DepositRefund paymethodVM { get; }

        public string ErrMsg { get; set; }

        public DelegateCommand OnClickSubmitCommand { get; }

        public DepositPayViewModel(DepositPayView view, List<string> idList, List<string> roomUidList)
        {
            this.view = view;
            this.idList = idList;
            this.roomUidList = roomUidList;
            // Created before InitData. It reads owner.SelectItem only when gotoMsgWindow is
            // called, so it always sees the current selection.
            this.paymethodVM = new DepositRefund(this);
            this.OnClickSubmitCommand = new DelegateCommand(o =>
            {
                // With no selection the dialog stays open and ErrMsg explains why.
                if (this.SelectDeposit == null)
                {
                    this.ErrMsg = "请选择储值";
                    return;
                }
                // payRes is set before DialogResult, because setting DialogResult on a dialog ends
                // ShowDialog and the caller then reads payRes.
                this.view.payRes = this.SelectDeposit;
                this.view.DialogResult = true;
            });
            // Loading happens synchronously inside the constructor, so constructing this view
            // model calls the service.
            this.InitData();
        }

        /// <summary>
        /// 读取订单的储值
        /// </summary>
        public void InitData()
        {
            try
            {
                // A null result becomes an empty collection. Both collections are replaced with
                // new instances rather than refilled.
                this.SourceDeposit = new ObservableCollection<DepositModel>(this.bea01Service.GetOrderDepositList(new { idList, roomUidList }) ?? new List<DepositModel>());
                // Each item gets this view model as its owner, one per deposit, in service order.
                this.SourceItems = new ObservableCollection<DepositItemViewModel>(this.SourceDeposit.Select(d => new DepositItemViewModel(this, d)));
            }
            catch (BnException ex)
            {
                // Only BnException is caught; on failure the collections keep their previous,
                // initially empty, contents.
                this.ErrMsg = ex.Message;
            }
        }

        /// <summary>
        /// 取消: 不用储值
        /// </summary>
        public void ReTourn()
        {
            this.SelectDeposit = null;
            // Clears the result the caller reads, so a cancelled dialog yields null.
            this.view.payRes = null;
        }
    }

    /// <summary>
    /// 退选中的押金: 有输入控件 (储值卡号与金额) 时显示它, 确定后退款 (ClearHardOrderDeposit) 并打印退款小票; 然后 closing
    /// </summary>
    public class DepositRefund
    {
        private readonly DepositPayViewModel owner;

        public DepositRefund(DepositPayViewModel owner)
        {
            this.owner = owner;
        }

        public DepositPayView view => this.owner.view;

        public void gotoMsgWindow(Window windowOwner, Dictionary<string, dynamic> dialogOwnerVM, DialogClosingEventHandler closing)
        {
            // With no selection, the method returns before the closing handler is invoked.
            DepositModel deposit = this.owner.SelectItem?.model;
            if (deposit == null)
            {
                this.owner.ErrMsg = "请选择押金";
                return;
            }
            // The "control" entry is optional. Without an InputCardNoControl, the refund uses the
            // deposit's hardCardNo and payAmount.
            var control = dialogOwnerVM.TryGetValue("control", out dynamic c) ? c as InputCardNoControl : null;
            var ok = new System.Windows.Controls.Button { Content = "退款", Margin = new Thickness(8), IsDefault = true };
            var panel = new System.Windows.Controls.StackPanel { Margin = new Thickness(16) };
            // Shows the method name and the amount to two decimals; for example, a payAmount of
            // 12.5 shows as "12.50".
            panel.Children.Add(new System.Windows.Controls.TextBlock { Text = string.Format("{0} {1:0.00}", deposit.pmName, deposit.payAmount), Margin = new Thickness(0, 0, 0, 8) });
            if (control != null)
            {
                panel.Children.Add(control);
            }
            panel.Children.Add(ok);
            // The title comes from the "title" entry when present, otherwise 押金退款.
            var dialog = new Window
            {
                Title = dialogOwnerVM.TryGetValue("title", out dynamic title) ? (string)title : "押金退款",
                Owner = windowOwner, Width = 360, SizeToContent = SizeToContent.Height, WindowStartupLocation = WindowStartupLocation.CenterOwner, Content = panel
            };
            // Setting DialogResult closes the modal window with true. Closing it any other way
            // returns false, and no refund is made.
            ok.Click += (s, e) => dialog.DialogResult = true;
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    // The card number and amount come from the input control when one is present.
                    // A new service instance performs the refund, and its result goes straight to
                    // the printer.
                    BN_Utils.Services.BN_PrintService.Print("押金退款", new BEA01Service().RefundDeposit(deposit, control != null ? control.CrdNoTxt.Text : deposit.hardCardNo, control != null ? (double)control.TxnAmt.Value : deposit.payAmount));
                }
                catch (BnException ex)
                {
                    // A failed refund is reported through the owner's ErrMsg, and closing still
                    // runs afterwards.
                    this.owner.ErrMsg = ex.Message;
                }
            }
            // Invoked after a confirmed, cancelled or failed refund alike, with this as the
            // sender.
            closing?.Invoke(this, new DialogClosingEventArgs(null));
        }
    }
}
