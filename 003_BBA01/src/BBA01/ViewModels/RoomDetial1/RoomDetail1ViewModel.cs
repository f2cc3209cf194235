using DRAROTRA.IServices;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Views;
using BCA01;
using BEA01;
using BN_Base.Commands;
using BN_Base.Services;
using BN_Base.ViewModels;
using MessageBoxDlg.enums;
using MessageBoxDlg.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using MessageBoxHelper = MessageBoxDlg.Views.MessageBoxHelper;
using DRAROTRA.Models;
using Newtonsoft.Json.Linq;

namespace BBA01.ViewModels.RoomDetial1
{
    public class RoomDetail1ViewModel : BaseViewModel
    {
        private ObservableCollection<FuncButtonViewModel> _SourceFuncButton;
        private ObservableCollection<RoomCardDetailViewModel> _SourceRoomCard;
        private ObservableCollection<RoomFeeModel> _SourceRoomFee;
        private RoomDetailModel _DetailModel;
        private object _SelectView;
        private FuncButtonViewModel _SelectFuncButton;

        private string _IsEnableSettle;
        private string _IsShowRoomFee;
        private string _VisKeyMode;
        private string _VisTouchMode;

        private IBBA01Service _bba01Service;
        private IBAA01Service _baa01Service;
        private RoomDetail1View _view;

        public ObservableCollection<FuncButtonViewModel> SourceFuncButton
        {
            get { return _SourceFuncButton; }
            set
            {
                _SourceFuncButton = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<RoomCardDetailViewModel> SourceRoomCard
        {
            get { return _SourceRoomCard; }
            set
            {
                _SourceRoomCard = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<RoomFeeModel> SourceRoomFee
        {
            get { return _SourceRoomFee; }
            set
            {
                _SourceRoomFee = value;
                OnPropertyChanged();
            }
        }

        public RoomDetailModel DetailModel
        {
            get { return _DetailModel; }
            set
            {
                _DetailModel = value;
                OnPropertyChanged();
            }
        }


        public string StatusStr
        {
            get => _DetailModel.RoomStatusName;
        }
        public string RoomNo
        {
            get => _DetailModel.RoomNo;
        }
        public string FloorName
        {
            get => _DetailModel.FloorName;
        }

        public string TypeName
        {
            get => _DetailModel.RoomTypeName;
        }

        public string PlanName
        {
            get => _DetailModel.PlanName;
        }
        public string OpenHours
        {
            get => _DetailModel.OpenHours;
        }
        public string OpenTime
        {
            get => _DetailModel.OpenTime;
        }

        public string UsedHours
        {
            get => _DetailModel.UsedHours;
        }

        public string LeftHours
        {
            get => _DetailModel.LeftHours;
        }
        public string OverHours
        {
            get => _DetailModel.OverHours;
        }
        public string Remark
        {
            get => _DetailModel.Remark;
            set
            {
                _DetailModel.Remark = value;
                OnPropertyChanged();
            }
        }
        public string Desc
        {
            get => _DetailModel.RoomDesc;
        }

        public string StaffNo
        {
            get => _DetailModel.StaffNo;
        }
        public string VisResetTime
        {
            get => _DetailModel.IsVisRestTime;
        }

        public object SelectView
        {
            get
            {
                return _SelectView;
            }
            set
            {
                _SelectView = value;
                OnPropertyChanged();
            }
        }

        public FuncButtonViewModel SelectFuncButton
        {
            get
            {
                return _SelectFuncButton;
            }
            set
            {
                _SelectFuncButton = value;
                OnPropertyChanged();
            }
        }


        public string IsEnableSettle
        {
            get { return _IsEnableSettle; }
            set
            {
                _IsEnableSettle = value;
                OnPropertyChanged();
            }
        }

        public string IsShowRoomFee
        {
            get { return _IsShowRoomFee; }
            set
            {
                _IsShowRoomFee = value;
                OnPropertyChanged();
            }
        }

        public string IsVisKeyMode
        {
            get { return _VisKeyMode; }
        }

        public string IsVisTouchMode
        {
            get { return _VisTouchMode; }
        }

        public IBBA01Service bba01Service
        {
            get
            {
                return this._bba01Service;
            }
            set
            {
                this._bba01Service = value;
            }
        }

        public IBAA01Service baa01Service
        {
            get
            {
                return this._baa01Service;
            }
            set
            {
                this._baa01Service = value;
            }
        }

        public RoomDetail1View view
        {
            get
            {
                return this._view;
            }
            set
            {
                this._view = value;
            }
        }
        public DelegateCommand OnQueryRoomConsCommmand { get; set; }

        public DelegateCommand OnResetTimeCommand { get; set; }
        public RoomDetail1ViewModel(RoomDetail1View view)
        {
            this.view = view;
            OnQueryRoomConsCommmand = new DelegateCommand(OnQueryRoomCons);
        }

        /// <summary>
        /// 初始化计时器房间列表查询功能按钮
        /// </summary>
        public void InitRoomDetailUI(string roomId, bool isFlg = true)
        {
            try
            {
                string model = JsonConvert.SerializeObject(DataUtils.GetOpenAccessParam(roomId));
                RespJson respData = bba01Service.QueryRoomDetailData(model);
                if (BusiCodeEnum.Success.Equals(respData.code))
                {
                    Dictionary<string, object> map = JsonConvert.DeserializeObject<Dictionary<string, object>>(respData.datajson);
                    DetailModel = JsonConvert.DeserializeObject<RoomDetailModel>(map["roomDetail"].ToString());
                    SourceRoomCard = new();
                    var model1 = JsonConvert.DeserializeObject<List<RoomFeeModel>>(map["roomFee"].ToString());

                    var i = 3 - model1.Count;
                    while (i > 0)
                    {
                        model1.Add(new RoomFeeModel());
                        --i;
                    }
                    SourceRoomFee = new(model1);

                    this.InitFuncButtons(DetailModel.RoomStatus, string.Format("{0}_{1}", DetailModel.RoomStatus, DetailModel.IsMistake));
                    if (isFlg)
                    {
                        object o;
                        if (DetailModel.IsMistake.Equals(IsMistakeEnum.True.ToString()))
                            o = DetailModel.MistakeItemClassCode;
                        else
                            o = DetailModel.ItemClassCode;
                        Dictionary<string, object> param = new()
                        {
                                { ParamKeyEnum.RoomId.ToString(), roomId },
                                { ParamKeyEnum.RoomStatus.ToString(), DetailModel.RoomStatus },
                                { ItemClassCodeEnum.GetName(), o }
                        };
                        string model0 = JsonConvert.SerializeObject(param);
                        RespJson resp = baa01Service.GetFaceDataInfo(model0);
                        if (!BusiCodeEnum.Success.Equals(resp.code))
                        {
                            ShowErrMsg(resp.message);
                            return;
                        }
                        foreach (Dictionary<object, object> map18 in map["cardList"] as List<Dictionary<object, object>> ?? JsonConvert.DeserializeObject<List<Dictionary<object, object>>>(JsonConvert.SerializeObject(map["cardList"])))
                        {
                            RoomCardDetailViewModel cardDetial = new();
                            cardDetial.Desc = map18[SummaryViewConstant.DESC] as string;
                            cardDetial.CardFaceInfo = map18[SummaryViewConstant.CARDFACE] as CardFace;
                            cardDetial.CardBackInfo = map18[SummaryViewConstant.CARDBACK] as CardFace;

                            SourceRoomCard.Add(cardDetial);
                        }
                    }
                }
                else
                {
                    this.ShowErrMsg(respData.message);
                }
            }
            catch (Exception ex)
            {
                this.ShowErrMsg(ex.Message);
            }
        }


        /// <summary>
        /// 数据库查询功能按钮
        /// </summary>
        /// <param name="status"></param>
        /// <param name="groupKey"></param>
        private void InitFuncButtons(string status, string groupKey)
        {
            Dictionary<string, object> param = new()
            {
                { ParamKeyEnum.RoomStatus.ToString(), status},
                { ParamKeyEnum.GroupKey.ToString(), groupKey}
            };
            string model = JsonConvert.SerializeObject(param);
            RespJson resp = bba01Service.QueryFuncButtons(model);
            if (BusiCodeEnum.Success.Equals(resp.code))
            {
                this.SourceFuncButton = JsonConvert.DeserializeObject<ObservableCollection<FuncButtonViewModel>>(resp.datajson);
            }
            else
            {
                this.ShowErrMsg(resp.message);
            }
        }


        /// <summary>
        /// 撤台
        /// </summary>
        public async void CancelRoomFunc()
        {
            MessageBoxDef mb1 = DataUtils.GetMessageBoxDefFunc2(FuncNameEnum.CancelRoom);
            if (ResultEnumValue.no.Equals(MessageBoxHelper.ShowDialog(mb1)))
            {
                return;
            }

            Dictionary<string, object> param = new()
            {
                { ParamKeyEnum.RoomId.ToString(), DetailModel.RoomId },
                { ParamKeyEnum.EmpId.ToString(), LoginInfoDef.EmployeeCode },
            };
            var model = JsonConvert.SerializeObject(param);
            MessageBoxDef m2 = DataUtils.GetMessageBoxDef($"{FuncNameEnum.CancelRoom.GetMsgName()}{BN_Base.Constants.InfoMessageConstant.SUCCESS}");

            //sync
            var responseResult = Util.HttpPostJsonSync<RespJson>(Constants.ApiBaseAdress + "/api/bba01service/cancelRoom", model);
            if (BusiCodeEnum.Success.Equals(responseResult.code))
            {
                if (ResultEnumValue.yes.Equals(MessageBoxHelper.ShowDialog(m2)))
                {
                    OnQueryRoomCons(null);
                    BN_Base.Message.MessageCenter.Publish<bool>(MsgType.CloseMsg, true);
                }
            }
            else
            {
                ShowErrMsg(responseResult.message);
            }
        }


        /// <summary>
        /// 结算
        /// </summary>
        public void OnClickSettle()
        {
            Window window = new SettleView(this.DetailModel);
            window.ShowDialog();
        }

        /// <summary>
        /// 房间消费
        /// </summary>
        /// <param name="obj"></param>
        public void OnQueryRoomCons(object obj)
        {
            Window win = new RoomQueryView(this.DetailModel);

            win.ShowDialog();
        }

        /// <summary>
        ///重计时
        /// </summary>
        /// <param name="e"></param>
        private async void OnResetTime(object e)
        {
            Dictionary<string, object> param = new()
            {
                { ParamKeyEnum.RoomId.ToString(), DetailModel.RoomId },
                { ParamKeyEnum.EmpId.ToString(), LoginInfoDef.EmployeeCode }
            };
            var model = JsonConvert.SerializeObject(param);
            MessageBoxDef m2 = DataUtils.GetMessageBoxDef($"{FuncNameEnum.ResetTime.GetMsgName()}{BN_Base.Constants.InfoMessageConstant.SUCCESS}");

            //sync
            var responseResult = Util.HttpPostJsonSync<RespJson>(Constants.ApiBaseAdress + "/api/bba01service/resetTime", model);
            if (BusiCodeEnum.Success.Equals(responseResult.code))
            {
                if (ResultEnumValue.yes.Equals(MessageBoxHelper.ShowDialog(m2)))
                {
                    OnQueryRoomCons(null);
                }
            }
            else
            {
                ShowErrMsg(responseResult.message);
            }
        }

        /// <summary>
        /// 撤团
        /// </summary>
        public async void CancelTeam()
        {
            MessageBoxDef mb1 = DataUtils.GetMessageBoxDefFunc(FuncNameEnum.CancelTeam);
            if (ResultEnumValue.no.Equals(MessageBoxHelper.ShowDialog(mb1)))
            {
                return;
            }

            Dictionary<string, object> param = new()
            {
                { ParamKeyEnum.RoomId.ToString(), DetailModel.RoomId },
                { ParamKeyEnum.RoomGuestGInfoId.ToString(), DetailModel.RoomGuestInfoId },
                { ParamKeyEnum.EmpId.ToString(), LoginInfoDef.EmployeeCode }
            };
            var model = JsonConvert.SerializeObject(param);
            MessageBoxDef m2 = DataUtils.GetMessageBoxDef($"{FuncNameEnum.CancelTeam.GetMsgName()}{BN_Base.Constants.InfoMessageConstant.SUCCESS}");

            //sync
            var responseResult = Util.HttpPostJsonSync<RespJson>(Constants.ApiBaseAdress + "/api/bba01service/cancelTeam", model);
            if (BusiCodeEnum.Success.Equals(responseResult.code))
            {
                if (ResultEnumValue.yes.Equals(MessageBoxHelper.ShowDialog(m2)))
                {
                    OnQueryRoomCons(null);
                }
            }
            else
            {
                ShowErrMsg(responseResult.message);
            }
        }

        /// <summary>
        /// 取消作业
        /// </summary>
        private void CancelCheck()
        {
            view.Close();
        }

        /// <summary>
        /// 界面提示
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg, bool isFlg = false)
        {
            MessageBoxDef m = DataUtils.GetMessageBoxDef(msg);
            MessageBoxHelper.ShowDialog(m);
        }

        /// <summary>
        /// 置Dnd
        /// </summary>
        private void OnClickDnd()
        {
            Window window = new NoticeView();
            window.ShowDialog();
        }

        /// <summary>
        /// 置Mur
        /// </summary>
        private void OnClickMur()
        {
            Window window = new NoticeView();
            window.ShowDialog();
        }

        /// <summary>
        /// 勾违和
        /// </summary>
        private void OnClickMistake()
        {
            Window window = new EditMistakeView(this.DetailModel);
            window.ShowDialog();
        }
    }
}
