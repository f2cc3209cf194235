/*
 * Carries the transfer screen's choice step and sends the chosen items to the target hand card.
 * The choice view model wraps the TransferViewModel and a check state. PageDataUtil keeps one
 * static page slot. goNext only acts when it receives a choice whose state is Check and a target
 * card is entered. It then passes every checked item that has an order model to the service, and
 * shows any BnException message in a dialog.
 */
using System.Collections.Generic;
using System.Linq;
using BEA01.Iservices;
using BEA01.ViewModels.Transfer;
using BN_Base.Comm;

namespace BEA01.ViewModels.BillOperator
{
    public abstract class ViewModelBase
    {
    }

    /// <summary>
    /// 页面的数据
    /// </summary>
    public class FormData<T>
    {
        public T data { get; set; }
    }

    public enum CheckState
    {
        None,
        Check
    }

    public class CheckStateHolder
    {
        /// <summary>
        /// The state can be changed only through setCurrCheckState, and it starts as None.
        /// </summary>
        public CheckState CurrCheckState { get; private set; }

        public void setCurrCheckState(CheckState state)
        {
            this.CurrCheckState = state;
        }
    }

    /// <summary>
    /// 转账界面中选中要转的项目
    /// </summary>
    public class BillOperatorTransferChoiceViewModel : ViewModelBase
    {
        public BillOperatorTransferChoiceViewModel(TransferViewModel transfer)
        {
            this.Transfer = transfer;
        }

        public TransferViewModel Transfer { get; }

        public CheckStateHolder checkState { get; } = new CheckStateHolder();

        /// <summary>
        /// The list is recomputed from the transfer's bills at each call.
        /// </summary>
        public List<CardItemDetailViewModel> getItems(string operatorId)
        {
            return this.Transfer.ChosenItems;
        }
    }

    /// <summary>
    /// 打开中的转账界面的数据
    /// </summary>
    public static class PageDataUtil
    {
        /// <summary>
        /// A single static slot holds the data, so setting it replaces any earlier page.
        /// </summary>
        private static FormData<ViewModelBase> pageData;

        public static FormData<ViewModelBase> getPageData()
        {
            return pageData;
        }

        public static void setPageData(FormData<ViewModelBase> data)
        {
            pageData = data;
        }
    }

    /// <summary>
    /// 选定后: 选中的项目转入转账界面输入的手牌 (TransferAct)
    /// </summary>
    public static class PageNextUtil
    {
        public static void goNext(FormData<ViewModelBase> formData)
        {
            var choice = formData.data as BillOperatorTransferChoiceViewModel;
            // A wrong data type or an unchecked state ends the call silently, with no message.
            if (choice == null || choice.checkState.CurrCheckState != CheckState.Check)
            {
                return;
            }
            string target = choice.Transfer.TargetCardId;
            // Without a target card nothing is sent, and the user is asked to enter one.
            if (string.IsNullOrEmpty(target))
            {
                MessageBoxDlg.MessageBoxDlg.Show("请先输入转入的手牌");
                return;
            }
            try
            {
                // This repeats the ChosenItems filter but sends the order models rather than the
                // row view models.
                new Iservices.BEA01Service.BEA01Service().TransferItems(target, choice.Transfer.SourceHandBill
                    .SelectMany(b => b.ItemList.Where(i => i.ItemChecked && i.orderItemModel != null).Select(i => i.orderItemModel)).ToList());
            }
            catch (BnException ex)
            {
                MessageBoxDlg.MessageBoxDlg.Show(ex.Message);
            }
        }
    }
}
