using DRAROTRA.Dto;
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using BN_Base.BNException;
using BN_Base.Commands;
using BN_Base.Mapper;
using BN_Base.Services;
using BN_Base.ViewModels;
using BN_Utils.BN_Validation;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace DRAROTRA.ViewModels.HandOperator
{
    /// <summary>
    /// 手持机View
    /// </summary>
    public class OperatorViewModel : BaseViewModel, BN_Utils.Utils.HandCard.IHandCardExecute
    {
        /// <summary>
        /// 全部位置详情
        /// </summary>
        private ObservableCollection<HandDetailViewModel> _sourceHandCard;

        /// <summary>
        /// 是否可点击
        /// </summary>
        private bool _isEnableClick = true;

        /// <summary>
        /// 验箱输入值
        /// </summary>
        private string _newHandCard;

        /// <summary>
        /// 是否显示进度条
        /// </summary>
        private bool _isShowProgress = true;

        /// <summary>
        /// Message
        /// </summary>
        private object _progressDialog;

        private IBAA01Service _baa01Service;
        private DelegateCommand _onListenEnterCommand;
        private DelegateCommand _onAddTeamCommand;
        private OperatorView _view;

        /// <summary>
        /// 全部位置详情
        /// </summary>
        public ObservableCollection<HandDetailViewModel> SourceHandCard
        {
            get { return _sourceHandCard; }
            set
            {
                _sourceHandCard = value;
                OnPropertyChanged("SourceHandCard");
            }
        }

        /// <summary>
        /// 是否可点击
        /// </summary>
        public bool IsEnableClick
        {
            get { return _isEnableClick; }
            set
            {
                _isEnableClick = value;
                OnPropertyChanged("IsEnableClick");
            }
        }

        /// <summary>
        /// 验箱输入值
        /// </summary>
        public string NewHandCard
        {
            get { return _newHandCard; }
            set
            {
                _newHandCard = value;
                OnPropertyChanged("NewHandCard");
            }
        }

        /// <summary>
        /// 是否显示进度条
        /// </summary>
        public bool IsShowProgress
        {
            get { return _isShowProgress; }
            set
            {
                _isShowProgress = value;
                OnPropertyChanged("IsShowProgress");
            }
        }

        /// <summary>
        /// Message
        /// </summary>
        public object ProgressDialog
        {
            get { return _progressDialog; }
            set
            {
                _progressDialog = value;
                OnPropertyChanged("ProgressDialog");
            }
        }

        public IBAA01Service baa01Interface
        {
            get { return _baa01Service; }
            set { _baa01Service = value; }
        }

        public DelegateCommand OnListenEnterCommand
        {
            get { return _onListenEnterCommand; }
            set
            {
                _onListenEnterCommand = value;
                OnPropertyChanged("OnListenEnterCommand");
            }
        }

        public DelegateCommand OnAddTeamCommand
        {
            get { return _onAddTeamCommand; }
            set
            {
                _onAddTeamCommand = value;
                OnPropertyChanged("OnAddTeamCommand");
            }
        }

        public OperatorView view
        {
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public OperatorViewModel(DRAROTRA.Views.OperatorView view ,string cardNo )
        {
            #region 引用BAA01Service依赖接口
            var provider = MefStaticProvider<IServiceProvider>.Instance;
            baa01Interface = new BAA01Service(provider[typeof(ICommonBizService)]
                                        , provider[typeof(IAuth)]);
            #endregion

            _view = view;

            OnListenEnterCommand = new DelegateCommand(OnListenEnterFunc);
            OnAddTeamCommand = new DelegateCommand(OnAddTeamFunc);

            if (!string.IsNullOrWhiteSpace(cardNo))
            {
                _newHandCard =  cardNo;
                var hand = GetHandDetail("", "");

                #region 添加信息到列表显示
                ObservableCollection<HandDetailViewModel> handDetailViewModels = new ObservableCollection<HandDetailViewModel>();

                handDetailViewModels.Add(hand.LastArriveWarehouseHandCardDetail);

                handDetailViewModels.Add(hand.LastDispatchWarehouseCardDetail);

                handDetailViewModels.Add(hand.LastArriveTruckCardDetail);

                handDetailViewModels.Add(hand.PollHandCardDetail);

                handDetailViewModels.Add(hand.PreExportCardDetail);

                handDetailViewModels.Add(hand.TempCardDetail);

                // 增加御前箱检查
                handDetailViewModels.Add(hand.ImperialCardDetail);


                // 更新
                SourceHandCard = handDetailViewModels;
                #endregion
            }
        }

        /// <summary>
        /// 开始读取
        /// </summary>
        public void StartReading()
        {
            this._view.Show();
        }

        #region 标签缓存回车键事件
        /// <summary>
        /// 标签缓存回车键事件
        /// </summary>
        /// <param name="e"></param>
        private async void OnListenEnterFunc(object e)
        {
            if (string.IsNullOrEmpty(NewHandCard))
            {
                ShowErrMsg(ComMessage.CM009(new string[]{ String.Format(DRAROTRA.Properties.Resources.FIELDS_RFID_CARD, "")}));
                return;
            }
            if (NewHandCard.Length < 32)
            {
                // 取出不足32位时，前面补0
                NewHandCard = NewHandCard.PadLeft(32, '0');
            }
            // 判断长度是否小于32位
            if (NewHandCard.Length < 32)
            {
                ShowErrMsg(ComMessage.CM008(new string[] { DRAROTRA.Properties.Resources.FIELDS_RFID_CARD }));
                return;
            }
            if (this._view != null && !this._view.Flag )
            {
                if (!this._view.ValidateCardNo(NewHandCard))
                {
                    ShowErrMsg(string.Format(DRAROTRA.Properties.Resources.These_hardcases_are_outside_the_scope_of_the_jurisdiction, this._view.company.ctnm));

                    NewHandCard = "";
                }
                this._view.BaseValidateCardNo(NewHandCard);
                
                 // 扫描切换是否可以使用
                this._view.TabCtrl.IsEnabled = true;
                this._view.Flag = true;
            }

            // 获取列表信息
            GetHandCardInfoFunc(NewHandCard, "");
        }
        #endregion

        #region 添加班组事件
        /// <summary>
        /// 添加班组事件
        /// </summary>
        /// <param name="obj"></param>
        public async void OnAddTeamFunc(object obj)
        {
            if (this._view == null)
            {
                this.ShowErrMsg(DRAROTRA.Properties.Resources.M163);
                return;
            }
            if (this._view.UcCompany.IsNullOrEmpty())
            {
                this.ShowErrMsg(DRAROTRA.Properties.Resources.E062);
                return;
            }
            if (this._view.UcOrg.IsNullOrEmpty())
            {
                this.ShowErrMsg(DRAROTRA.Properties.Resources.E062);
                return;
            }
            var result = await _baa01Service.SearchPassALLConditionalInitData(this._view.UcCompany, this._view.UcOrg);
            if (result.IsNullOrEmpty())
            {
                // 发送错误信息至view
                this.ShowErrMsg(result.ErrMessage);
                return;
            }
            if (result.Status != 1)
            {
                // 发送错误信息至view
                this.ShowErrMsg(result.ErrMessage);
                return;
            }
            if (result.CompanyList.IsNullOrEmpty())
            {
                this.ShowErrMsg(DRAROTRA.Properties.Resources.E064);
                return;
            }

            var company = result.CompanyList[0];
            // 设置场站集合
            this._view.CompanyOptions = result.CompanyList;
            // 设置场站
            this._view.Company = company;
            // 设置班组集合
            this._view.TeamOptions = company.TeamViewModelList;
        }
        #endregion

        public bool Execute(Dictionary<string, object> parameters)
        {
            return true;
        }

        /// <summary>
        /// 获取手持机库区信息
        /// </summary>
        /// <param name="cardNo">集装箱号</param>
        /// <param name="rfid">扫描号</param>
        /// <returns></returns>
        public bool GetHandCardInfoFunc(string cardNo, string rfid)
        {
            // 获取集装箱信息
            var handCard =  GetHandDetail(cardNo, rfid);

            #region 添加信息到列表显示
            ObservableCollection<HandDetailViewModel> handDetailViewModels = new ObservableCollection<HandDetailViewModel>();

            handDetailViewModels.Add(handCard.LastArriveWarehouseHandCardDetail);

            handDetailViewModels.Add(handCard.LastDispatchWarehouseCardDetail);

            handDetailViewModels.Add(handCard.LastArriveTruckCardDetail);

            handDetailViewModels.Add(handCard.PollHandCardDetail);

            handDetailViewModels.Add(handCard.PreExportCardDetail);

            handDetailViewModels.Add(handCard.TempCardDetail);

            // 增加御前箱检查
            handDetailViewModels.Add(handCard.ImperialCardDetail);


            // 更新
            SourceHandCard = handDetailViewModels;
            #endregion
            return true;
        }

        /// <summary>
        /// 批量根据预提单号修改箱状态
        /// </summary>
        /// <param name="cardList">集装箱号</param>
        /// <param name="status">状态</param>
        /// <returns>操作结果</returns>
        public OperatorData ChangeHandCardStatus(List<string> cardList,int status)
        {
            // 修改完之后在进行下载处理
            var result = _baa01Service.ChangeHandCardStatus(cardList, status).Result;
            if (result.Status != 1)
            {
                // 发送错误信息至view
                this.ShowErrMsg(result.ErrMessage);
                return new OperatorData();
            }
            return result;
        }

        #region 获取当前数据实体
        /// <summary>
        /// 获取当前数据实体
        /// </summary>
        /// <param name="cardNo">集装箱号</param>
        /// <param name="rfid">扫描号</param>
        /// <returns>当前箱条目数据</returns>
        public HandCardDetailModel GetHandDetail(string cardNo,string rfid)
        {

            bool hendResult = false;
            HandCardDetailModel handCard = new HandCardDetailModel();

            List<Task> tasks = new List<Task>();

            Task task = Task.Factory.StartNew(() =>
            {
                // 上次到达库区
                    // 第一个箱条目
                    var lastArriveWarehouseResult = _baa01Service.GetLastArriveWarehouseInfo(cardNo, rfid);

                    var lastArriveWarehouseCardDetail = new IHandCardBase
                    {
                        CompanyName = lastArriveWarehouseResult.CompanyName,
                        OrgName = lastArriveWarehouseResult.OrgName,
                        RfidReadFlag = lastArriveWarehouseResult.RfidReadFlag,
                        HandCardInfo = lastArriveWarehouseResult.InventoryViewModel,
                        ConditionViewModel = lastArriveWarehouseResult.ConditionViewModel
                    };

                    if (lastArriveWarehouseResult.Status == 0)
                    {
                        hendResult = true;
                    }
                    else
                    {
                        handCard.LastArriveWarehouseHandCardDetail = lastArriveWarehouseCardDetail;
                    }

                // 上次调度作业
                    var lastDispatchResult = _baa01Service.GetLastDispatchWarehouseInfo(cardNo, rfid).Result;

                    var lastDispatchWarehousel = new IHandCardBase
                    {
                        CompanyName = lastDispatchResult.CompanyName,
                        OrgName = lastDispatchResult.OrgName,
                        AppointmentViewModelList = lastDispatchResult.AppointmentViewModelList
                    };

                    if (lastDispatchResult.IsNullOrEmpty() || lastDispatchResult.Status == 0)
                    {
                        hendResult = true;
                    }
                    else
                    {
                        handCard.LastDispatchWarehouseCardDetail = lastDispatchWarehousel;
                    }

                // 上次装卸作业
                    var lastArriveTruckResult = _baa01Service.GetLastArriveTruckInfo(cardNo, rfid).Result;

                    var lastArriveTruckWarehousel = new IHandCardBase
                    {
                        CompanyName = lastArriveTruckResult.CompanyName,
                        OrgName = lastArriveTruckResult.OrgName,
                        HandCardInfo = lastArriveTruckResult.InventoryViewModel,
                    };
                    if (lastArriveTruckResult.IsNullOrEmpty() || lastArriveTruckResult.Status == 0)
                    {
                        hendResult = true;
                    }
                    else
                    {
                        handCard.LastArriveTruckCardDetail = lastArriveTruckWarehousel;
                    }

                // 调度作业计划
                    var pollHandCardResult = _baa01Service.QueryPolledHandCardInfo(cardNo, rfid).Result;

                    var pollHandCard = new IHandCardBase
                    {
                        CompanyName = pollHandCardResult.CompanyName,
                        OrgName = pollHandCardResult.OrgName,
                        AppointmentViewModelList = pollHandCardResult.AppointmentViewModelList,
                    };
                    if (pollHandCardResult.IsNullOrEmpty() || pollHandCardResult.Status == 0)
                    {
                        hendResult = true;
                    }
                    else
                    {
                        handCard.PollHandCardDetail = pollHandCard;
                    }

                // 预提单

                    var predispatch = _baa01Service.GetPredispatchInfo(cardNo, rfid).Result;

                    var predispatchWarehousel = new IHandCardBase
                    {
                        CompanyName = predispatch.CompanyName,
                        OrgName = predispatch.OrgName,
                        ConditionViewModel = predispatch.ConditionViewModel,
                    };
                    if (predispatch.IsNullOrEmpty() || predispatch.Status == 0)
                    {
                        hendResult = true;
                    }
                    else
                    {
                        handCard.PreExportCardDetail = predispatchWarehousel;
                    }

                // 临时指派

                    var temporary = _baa01Service.GetTemporaryInfo(cardNo, rfid).Result;

                    var temporaryWarehousel = new IHandCardBase
                    {
                        CompanyName = temporary.CompanyName,
                        OrgName = temporary.OrgName,
                    };

                    if (temporary.IsNullOrEmpty() || temporary.Status == 0)
                    {
                        hendResult = true;
                    }
                    else
                    {
                        handCard.TempCardDetail = temporaryWarehousel;
                    }

                // 御前箱

                    var imperial = _baa01Service.GetImperialInfo(cardNo, rfid).Result;

                    var imperialWarehousel = new IHandCardBase
                    {
                        CompanyName = imperial.CompanyName,
                        OrgName = imperial.OrgName
                    };

                    if (imperial.IsNullOrEmpty() || imperial.Status == 0)
                    {
                        hendResult = true;
                    }
                    else
                    {
                        handCard.ImperialCardDetail = imperialWarehousel;
                    }


                // 船期信息

                    var bookingInfo = _baa01Service.QueryCurrentCvyVesselByPollCtnoInfo(cardNo, rfid).Result;

                    // 正在作业的船期信息
                    handCard.BookingInfo = bookingInfo.BookingViewModel;
                    // 正在作业的泊位信息
                    handCard.BerthInfo = bookingInfo.BerthViewModel;


                // 业务条件

                    var conditionResult = _baa01Service.GetBusinessConditionInfo(cardNo, rfid).Result;

                    var conditionInfo = new IHandCardBase
                    {
                        // 申请信息 , 否则可能取不到毒危CRG信息
                        ConditionViewModel = conditionResult.ConditionViewModel
                    };

                    if (conditionResult.IsNullOrEmpty() || conditionResult.Status == 0)
                    {
                        hendResult = true;
                    }
                    else if (!handCard.PollHandCardDetail.IsNullOrEmpty())
                    {
                        handCard.PollHandCardDetail.ConditionViewModel = conditionInfo.ConditionViewModel;
                    }

                // 现场申请信息
                if (this._view != null)
                {
                    var siteResult = _baa01Service.QueryAllSiteApplyInfo(this._view.company, this._view.org, this._view.team);

                    if (handCard.InspectAppTypeOptions.ToList().Count == 0)
                    {
                        handCard.InspectAppTypeOptions = siteResult.CrdtTypeList;
                    }

                    if (handCard.InspectJudgeTypeOptions.ToList().Count == 0)
                    {
                        handCard.InspectJudgeTypeOptions = siteResult.CjudgeRstList;
                    }

                    if (handCard.InspectRectifyTypeOptions.ToList().Count == 0)
                    {
                        handCard.InspectRectifyTypeOptions = siteResult.CrdtResultList;
                    }
                }

                // 当日出闸注册信息
                if (this._view != null)
                {
                    var anyRtgAppResult = _baa01Service.QuerySearchAnyRtgInfo(this._view.company, cardNo);

                    var anyRtgResultInfo = new IHandCardBase
                    {
                        AnyRtgAppInfo = anyRtgAppResult
                    };

                    if (anyRtgResultInfo.IsNullOrEmpty())
                    {
                        hendResult = true;
                    }
                    else
                    {
                        handCard.AnyRtgAppInfo = anyRtgResultInfo.AnyRtgAppInfo;
                    }
                }
            });
            tasks.Add(task);
            Task.WaitAll(tasks.ToArray());
            return handCard ;
        }
        #endregion

        /// <summary>
        /// 保存手持机
        /// </summary>
        /// <param name="cardNo"></param>
        public void SaveHardCard(string cardNo)
        {
            if (!string.IsNullOrEmpty(cardNo) && ComValidate.HandCards.IndexOf(cardNo) < 0)
            {
                ComValidate.HandCards.Add(cardNo);
            }
        }

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="msg">消息内容</param>
        public void ShowErrMsg(string msg, bool flg = false)
        {
            if (!flg)
            {
                this.IsShowProgress = false;
            }
            //显示Ｍessage
            _progressDialog = new Message
            {
                Content = msg
            };
            //打开message
            DialogHost.Show(_progressDialog, "RootDialog");
        }
    }
}
