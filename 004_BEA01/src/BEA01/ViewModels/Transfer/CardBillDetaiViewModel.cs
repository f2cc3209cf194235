/*
 * Backs a bill detail panel with bindable properties for a hand, a room and a card lookup, and
 * exposes one command that routes to a dialog on the main window. The constructor receives the
 * owning TransferViewModel and wires OnCheckCardCommand to CheckCard. CheckCard finds the
 * TabControl that contains the parent's charge element and branches on its selected tab. The
 * second tab opens check-out cancel, and any other tab opens hand transfer.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using MaterialDesignThemes.Wpf;
using BEA01.Iservices;
using BN_Utils;

namespace BEA01.ViewModels.Transfer
{
    /// <summary>
    /// 卡號
    /// </summary>
    public partial class CardBillDetaiViewModel : BaseViewModel
    {

        ObservableCollection<CardItemDetailViewModel> _SourceBillItem;
        /// <summary>
        /// 顯示訂單的集合數據
        /// </summary>
        public ObservableCollection<CardItemDetailViewModel> SourceBillItem
        {
            get { return default(ObservableCollection<CardItemDetailViewModel>); }
            set { }
        }

        string _HandNo;

        /// <summary>
        /// 單號
        /// </summary>
        public string HandNo
        {
            get { return default(string); }
            set { }
        }

        string _HandId;

        /// <summary>
        /// 號碼
        /// </summary>
        public string HandId
        {
            get { return default(string); }
            set { }
        }

        double _SellAmount;


        public double SellAmount
        {
            get { return 0; }
            set { }
        }

        string _OpenTime;

        /// <summary>
        /// 开房時間
        /// </summary>
        public string OpenTime
        {
            get { return default(string); }
            set { }
        }
        string _StayHours;


        /// <summary>
        /// 住宿时间
        /// </summary>
        public string StayHours
        {
            get { return default(string); }
            set { }
        }


        bool _IsNotLeave;


        /// <summary>
        /// 是否退房如果沒有退房判斷顯示
        /// </summary>
        public bool IsNotLeave
        {
            get { return true; }
            set { }
        }

        bool _IsEnableFilper;

        /// <summary>
        /// 反查
        /// </summary>
        public bool IsEnableFilper
        {
            get { return true; }
            set { }
        }

        bool _IsCardChecked;

        /// <summary>
        /// 卡片是否 勾選狀態
        /// </summary>
        public bool IsCardChecked
        {
            get { return true; }
            set { }
        }

        bool _IsCardMode;

        /// <summary>
        /// 以卡片方式查帳時，卡片以及時間是否能切換狀態
        /// </summary>
        public bool IsCardMode
        {
            get { return true; }
            set { }
        }

        string _RoomId;

        /// <summary>
        /// 房號
        /// </summary>
        public string RoomId
        {
            get { return default(string); }
            set { }
        }

        string _RoomUid;

        /// <summary>
        /// 房號Uid
        /// </summary>
        public string RoomUid
        {
            get { return default(string); }
            set { }
        }


        DelegateCommand _OnCheckCardCommand;

        /// <summary>
        /// 卡片&時間切換
        /// </summary>
        public DelegateCommand OnCheckCardCommand
        {
            get { return default(DelegateCommand); }
            set { }
        }

        TransferViewModel _viewModel;

        /// <summary>
        /// 主交易的区域
        /// </summary>
        public TransferViewModel viewModel
        {
            get { return default(TransferViewModel); }
            set { }
        }


        /// <summary>
        /// The command parameter is passed unchanged to CheckCard, so the binding's
        /// CommandParameter decides the hand transfer flag.
        /// </summary>
        public CardBillDetaiViewModel(TransferViewModel viewModel)
        {
            this.viewModel = viewModel;
            OnCheckCardCommand = new DelegateCommand((d) => CheckCard(d));
        }

        private async void CheckCard(object d)
        {
            // FindParent searches upward from the charge element for the nearest TabControl. Its
            // zero-based SelectedIndex selects the dialog, so reordering the tabs changes which
            // one opens.
            switch (viewModel.charge.FindParent<System.Windows.Controls.TabControl>().SelectedIndex)
            {
                case 1:
                    viewModel.mainWin.OnOpenCheckOutCancel();
                    break;

                default:
                    // The flag is true only when the parameter equals the exact string
                    // "$KEYBOARD_OPEN_HANDTRANSFER". Null gives false without calling Equals, and
                    // any other value, including a boolean true, also gives false.
                    viewModel.mainWin.OnOpenHandTransfer(d == null ? false : d.Equals("$KEYBOARD_OPEN_HANDTRANSFER"));
                    break;
            }
            // The 300 ms delay runs after the dialog call has already been made. Because the
            // method is async void, the command does not wait for it, and exceptions are not
            // returned to the caller.
            await Task.Delay(300);
        }

        private void ToggleEnableAction()
        {
        }
    }
}
