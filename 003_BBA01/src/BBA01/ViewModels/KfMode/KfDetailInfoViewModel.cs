/*
 * Holds one room's detail for the detail window: guests, deposits and reminder items, plus
 * commands for checkout, credit checkout, deposit refund and guest registration. InitData fetches
 * the detail with KfGetRoomDetailByUid, and Fill splits it into new guest and deposit collections.
 * Each command that changes the room ends by calling InitData again, so the lists match the
 * server. When the object is built from a board room, only RefreshCommand exists; when it is built
 * from a fetched detail, all commands are wired and the lists are filled at once.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 客房详情: 房间信息, 住客, 押金, 提醒事项
    /// </summary>
    public class KfDetailInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// 客房详情 (KfGetRoomDetailByUid)
        /// </summary>
        public KfDRoomModel model { get; set; }

        /// <summary>
        /// 看板上的房间
        /// </summary>
        public RoomModel roomModel { get; set; }

        public BBA01MainViewModel MainViewModel { get; set; }

        /// <summary>
        /// 所在的客房详情窗口
        /// </summary>
        public KfDetailViewModel ParentDetail { get; set; }

        public IBBA01Service bba01Service { get; set; }

        public ObservableCollection<KfDPersonViewModel> SourcePerson { get; set; } = new ObservableCollection<KfDPersonViewModel>();
        public ObservableCollection<Depo> SourceDeposit { get; set; } = new ObservableCollection<Depo>();
        public ObservableCollection<KfServiceViewModel> SourceWorn { get; set; } = new ObservableCollection<KfServiceViewModel>();

        public string RoomNo => model?.RoomNo ?? roomModel?.code;
        public string CustName => model?.MbrName ?? roomModel?.custName;
        /// <summary>
        /// Sum of amount over the deposits currently listed; 0 when there are none.
        /// </summary>
        public double DepositAmount => SourceDeposit.Sum(d => d.amount);

        public DelegateCommand RefreshCommand { get; set; }

        public KfDPersonViewModel SelectPerson { get; set; }

        /// <summary>
        /// 住客未结的商品 (离店时核对)
        /// </summary>
        public KfHouseList AllHouseList { get; } = new KfHouseList();
        public Depo SelectDeposit { get; set; }

        /// <summary>
        /// 退房 (KfLeaveCustRoom)
        /// </summary>
        public DelegateCommand OnLeaveRoomCommand { get; set; }

        /// <summary>
        /// 挂账退房 (KfTempCredit)
        /// </summary>
        public DelegateCommand OnCreditCommand { get; set; }

        /// <summary>
        /// 退押金 (KfClearOrderDeposit)
        /// </summary>
        public DelegateCommand OnRefundDepositCommand { get; set; }

        /// <summary>
        /// 住客登记 (KfAddPersonViewModel)
        /// </summary>
        public DelegateCommand OnAddPersonCommand { get; set; }

        /// <summary>
        /// 看板上的房间提示 (不取服务端)
        /// </summary>
        public KfDetailInfoViewModel(BBA01MainViewModel vm, RoomModel room)
        {
            this.MainViewModel = vm;
            this.roomModel = room;
            // Only RefreshCommand is created here, and model stays null until InitData fetches it
            // by roomModel.uid.
            this.RefreshCommand = new DelegateCommand(o => InitData());
        }

        /// <summary>
        /// 已取得的客房详情
        /// </summary>
        public KfDetailInfoViewModel(KfDRoomModel model)
        {
            this.model = model;
            this.RefreshCommand = new DelegateCommand(o => InitData());
            // model here is the constructor parameter, not the property, so checkout sends the
            // room uid of the detail passed in, even after InitData replaces the property.
            this.OnLeaveRoomCommand = new DelegateCommand(o => Act(s => s.KfLeaveCustRoom(new { roomUid = model?.RoomUid })));
            this.OnCreditCommand = new DelegateCommand(o => OnCredit());
            this.OnRefundDepositCommand = new DelegateCommand(o => OnRefundDeposit());
            this.OnAddPersonCommand = new DelegateCommand(o => OnAddPerson());
            // Guests and deposits are filled at once; reminder items wait for InitData.
            Fill();
        }

        /// <summary>
        /// 客房操作, 成功后重取详情
        /// </summary>
        private void Act(Action<IBBA01Service> call)
        {
            try
            {
                bba01Service = bba01Service ?? new BBA01Service();
                call(bba01Service);
                // Reached only when the call returned without throwing; a failing call shows its
                // message and leaves the displayed data as it was.
                InitData();
            }
            catch (Exception ex)
            {
                MessageBoxDlg.MessageBoxDlg.MessageBoxEx(ex.Message, "提示", System.Windows.MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// 挂账退房窗口 (KfCreditViewModel)
        /// </summary>
        private void OnCredit()
        {
            // The detail is fetched again only when the dialog returns true; cancelling or closing
            // leaves the data unchanged.
            if (new Views.OpenRoom2.KfCreditView(model).ShowDialog() == true)
                InitData();
        }

        /// <summary>
        /// 登记住客 (读证件), 成功后重取详情
        /// </summary>
        private void OnAddPerson()
        {
            // Passes the selected guest's id to the registration window, or null when no guest is
            // selected.
            if (new Views.OpenRoom2.KfAddPersonView(model, SelectPerson?.model?.id).ShowDialog() == true)
                InitData();
        }

        /// <summary>
        /// 退选中的押金 (KfDDepositViewModel)
        /// </summary>
        private void OnRefundDeposit()
        {
            // Without a selected deposit the user is told to choose one, and nothing is sent.
            if (SelectDeposit == null)
            {
                MessageBoxDlg.MessageBoxDlg.MessageBoxEx("请选择押金", "提示", System.Windows.MessageBoxButton.OK);
                return;
            }
            // Hands the refund to a KfDDepositViewModel built for this detail and deposit, and
            // runs its refund command at once.
            new KfDDepositViewModel(this, SelectDeposit).OnClickRefundCommand.Execute(null);
        }

        /// <summary>
        /// 取客房详情与提醒事项
        /// </summary>
        public void InitData()
        {
            // Prefers the fetched detail's uid and falls back to the board room's; with neither,
            // the method returns without changing anything.
            string roomUid = model?.RoomUid ?? roomModel?.uid;
            if (string.IsNullOrEmpty(roomUid))
                return;
            try
            {
                bba01Service = bba01Service ?? new BBA01Service();
                // A null reply keeps the previous detail instead of clearing the window.
                model = bba01Service.KfGetRoomDetailByUid(new { roomUid = roomUid }) ?? model;
                Fill();
                // Reminder items are rebuilt only here, not in Fill.
                SourceWorn = new ObservableCollection<KfServiceViewModel>(
                    (model?.WornList ?? new System.Collections.Generic.List<WornInfo>()).Select(w => new KfServiceViewModel(this, w)));
                StateChanged();
            }
            catch (Exception ex)
            {
                // Load failures are only logged; the user sees no message.
                LogHelper.Instance.Error("客房详情加载失败", ex);
            }
        }

        private void Fill()
        {
            // Replaces the collections rather than clearing them; null lists from the server
            // become empty ones.
            SourcePerson = new ObservableCollection<KfDPersonViewModel>((model?.EnterList ?? new System.Collections.Generic.List<KfEnterInfo>()).Select(p => new KfDPersonViewModel(this, p)));
            SourceDeposit = new ObservableCollection<Depo>(model?.DepoList ?? new System.Collections.Generic.List<Depo>());
        }
    }
}
