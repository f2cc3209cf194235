using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BBA01.Views.OpenRoom2;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using BN_Utils.Utils.HandCard;

namespace BBA01.ViewModels.OpenRoom2
{
    /// <summary>
    /// 开房窗口: 钟点房 / 全天房 (手牌开房), 占用 / 清洁
    /// </summary>
    public class OpenRoom2ViewModel : BaseViewModel, IHandCardExecute
    {
        /// <summary>
        /// 当前功能按钮
        /// </summary>
        public class FuncCode
        {
            public string BtnNm { get; set; }
        }

        private readonly Action<int> closeAfter;
        private readonly Action onFail;
        private OpenRoom2View _view;
        private string _massCardNumber;
        private string _restCardNumber;
        private Visibility _massErrorVisible = Visibility.Collapsed;
        private Visibility _restErrorVisible = Visibility.Collapsed;

        public IBBA01Service bba01Service { get; set; }
        public string roomId { get; set; }
        public string roomNo { get; set; }
        public RoomDetailModel roomModel { get; set; }
        public FuncCode CommonCode { get; } = new FuncCode();

        public ObservableCollection<FuncButtonViewModel> SourceFuncButton { get; set; } = new ObservableCollection<FuncButtonViewModel>();
        public ObservableCollection<RoomPlanViewModel> SourceRoomPlan { get; set; } = new ObservableCollection<RoomPlanViewModel>();
        public ObservableCollection<RoomOccupyModel> SourceOccType { get; set; } = new ObservableCollection<RoomOccupyModel>();
        public RoomPlanViewModel SelectPlan { get; set; }
        public RoomOccupyModel SelectOccType { get; set; }

        /// <summary>
        /// 钟点房时长 (小时)
        /// </summary>
        public int MassHours { get; set; } = 1;

        public string massCardNumber
        {
            get { return _massCardNumber; }
            set { _massCardNumber = value; OnPropertyChanged(); }
        }

        public Visibility massErrorVisible
        {
            get { return _massErrorVisible; }
            set { _massErrorVisible = value; OnPropertyChanged(); }
        }

        public string restCardNumber
        {
            get { return _restCardNumber; }
            set { _restCardNumber = value; OnPropertyChanged(); }
        }

        public Visibility restErrorVisible
        {
            get { return _restErrorVisible; }
            set { _restErrorVisible = value; OnPropertyChanged(); }
        }

        public string Message { get; set; }

        public DelegateCommand OnOpenMassCommand { get; set; }
        public DelegateCommand OnOpenRestCommand { get; set; }
        public DelegateCommand OnOccupyCommand { get; set; }
        public DelegateCommand OnCleanCommand { get; set; }

        /// <summary>
        /// 开房窗口 (取得后显示首个功能)
        /// </summary>
        public OpenRoom2View view
        {
            get { return _view; }
            set
            {
                _view = value;
                SourceFuncButton.FirstOrDefault()?.OnSelectFuncButton(null);
            }
        }

        /// <param name="roomId">房间</param>
        /// <param name="closeAfter">开房成功: 若干秒后关闭窗口</param>
        /// <param name="onFail">开房失败</param>
        public OpenRoom2ViewModel(string roomId, Action<int> closeAfter, Action onFail)
        {
            this.roomId = roomId;
            this.closeAfter = closeAfter;
            this.onFail = onFail;
            this.bba01Service = new BBA01Service();
            this.OnOpenMassCommand = new DelegateCommand(o => MassCardInputOverBaseInfoQuery());
            this.OnOpenRestCommand = new DelegateCommand(o => RestCardInputOverBaseInfoQuery());
            this.OnOccupyCommand = new DelegateCommand(o => ChgOccupy());
            this.OnCleanCommand = new DelegateCommand(o => ChgClean());
            SourceFuncButton.Add(new FuncButtonViewModel(this) { FuncCode = "Mass", FuncName = "钟点房", FuncView = new MassRoomView(this) });
            SourceFuncButton.Add(new FuncButtonViewModel(this) { FuncCode = "Rest", FuncName = "全天房", FuncView = new RestRoomView(this) });
            SourceFuncButton.Add(new FuncButtonViewModel(this) { FuncCode = "Occupy", FuncName = "占用/清洁", FuncView = new OccupyRoomView(this) });
            Task.Run(() => LoadRoom());
            ActDllHandler.SetReadMode(this);
        }

        /// <summary>
        /// 房间详情, 全天房方案, 占用类型
        /// </summary>
        private void LoadRoom()
        {
            try
            {
                var detail = bba01Service.GetRoomDetail(new { roomId = roomId });
                var plans = bba01Service.GetRoomPlanListNew(new { roomId = roomId }) ?? new List<RoomPlanModel>();
                var occTypes = bba01Service.GetRoomOccTypeList() ?? new List<RoomOccupyModel>();
                Dispatch(() =>
                {
                    roomModel = detail;
                    roomNo = roomNo ?? detail?.roomNo;
                    SourceRoomPlan = new ObservableCollection<RoomPlanViewModel>(plans.Select(p => new RoomPlanViewModel { model = p }));
                    SelectPlan = SourceRoomPlan.FirstOrDefault();
                    SourceOccType = new ObservableCollection<RoomOccupyModel>(occTypes);
                    SelectOccType = SourceOccType.FirstOrDefault();
                    StateChanged();
                });
            }
            catch (Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// 钟点房: 手牌号输入完成后开房
        /// </summary>
        public void MassCardInputOverBaseInfoQuery()
        {
            if (string.IsNullOrWhiteSpace(massCardNumber))
            {
                massErrorVisible = Visibility.Visible;
                return;
            }
            Open(() => bba01Service.OpenMassRoom(new { roomId = roomId, roomNo = roomNo, cardNo = massCardNumber.Trim(), hours = MassHours }),
                () => massErrorVisible = Visibility.Visible);
        }

        /// <summary>
        /// 全天房: 手牌号输入完成后按所选方案开房
        /// </summary>
        public void RestCardInputOverBaseInfoQuery()
        {
            if (string.IsNullOrWhiteSpace(restCardNumber))
            {
                restErrorVisible = Visibility.Visible;
                return;
            }
            Open(() => bba01Service.OpenRestRoom(new { roomId = roomId, roomNo = roomNo, cardNo = restCardNumber.Trim(), planId = SelectPlan?.model?.id }),
                () => restErrorVisible = Visibility.Visible);
        }

        private void ChgOccupy()
        {
            Open(() => bba01Service.ChgOccupyRoom(new { roomId = roomId, occType = SelectOccType?.id }), null);
        }

        private void ChgClean()
        {
            Open(() => bba01Service.ChgCleanRoom(new { roomId = roomId }), null);
        }

        private void Open(Func<bool> call, Action failed)
        {
            try
            {
                if (call())
                {
                    ActDllHandler.StopReadMode();
                    ShowErrMsg("操作成功");
                    closeAfter?.Invoke(1);
                    return;
                }
            }
            catch (Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
            failed?.Invoke();
            onFail?.Invoke();
        }

        /// <summary>
        /// 读到手牌: 填入当前功能的手牌号并开房
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            object card = null;
            if (parameters == null || !(parameters.TryGetValue("handCard", out card) || parameters.TryGetValue("raw", out card)))
                return false;
            Dispatch(() =>
            {
                if (CommonCode.BtnNm == "全天房")
                {
                    restCardNumber = card?.ToString();
                    RestCardInputOverBaseInfoQuery();
                }
                else
                {
                    massCardNumber = card?.ToString();
                    MassCardInputOverBaseInfoQuery();
                }
            });
            return true;
        }

        public void ShowErrMsg(string msg)
        {
            Dispatch(() =>
            {
                Message = msg;
                OnPropertyChanged(nameof(Message));
                view?.openRoom2SnackeBar.MessageQueue?.Enqueue(msg);
            });
        }

        private static void Dispatch(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }
    }
}
