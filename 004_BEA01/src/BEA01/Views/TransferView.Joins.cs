/*
 * Holds the transfer window's display state as plain properties. On load, it stores, through
 * PageDataUtil, a transfer choice view model built around the window's TransferViewModel.
 */
using System.Collections.ObjectModel;
using System.Windows;
using BEA01.Models.BillOperatorModel;
using BEA01.ViewModels.BillOperator;
using BEA01.ViewModels.Transfer;

namespace BEA01.Views
{
    /// <summary>
    /// 转账界面的状态 (TransferViewModel 写入)
    /// </summary>
    public partial class TransferView
    {
        public string InputHandCard { get; set; }
        public HandCardDetailModel CardModel { get; set; }
        public KfRoomDetailModel RoomModel { get; set; }
        public string NewHandCard { get; set; }
        public string IsVisRoomMode { get; set; }
        public bool IsInRoomMode { get; set; }
        public string InputToolTip { get; set; }
        public string TextInfo { get; set; }
        public bool IsShowProgress { get; set; }
        public bool IsExpander { get; set; }
        public ObservableCollection<DepositVm> DepositList { get; set; }
        public string IsVisBtn { get; set; }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already be a TransferViewModel when the window loads, or the cast
            // throws.
            PageDataUtil.setPageData(new FormData<ViewModelBase> { data = new BillOperatorTransferChoiceViewModel((TransferViewModel)this.DataContext) });
        }
    }
}
