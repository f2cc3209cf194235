/*
 * Drives the service evaluation screen. The constructor takes the card id, staff id and rating
 * options from an AssessListDto, refreshes the service's AllList, and then fills OrderList with
 * one EvalOrderViewModel for each queue entry in GlobalVal.DESK_QUEUE whose status is remind or
 * waiting. When a rating is picked, OnEvalAll checks the device status and records the rating for
 * the card. It then shows the shared message box and passes a close of ServiceEvalView to
 * DelayExec with 5000 on success or 30000 on failure.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using T_Quene.Base;
using T_Quene.Dao;
using T_Quene.Dto;
using T_Quene.IServices;
using T_Quene.ViewModels;
using T_Quene.Views;
using ToCheckoutUtil;
using ToCheckoutUtil.Util;

namespace T_Quene.ViewModels {
    /// <summary>
    /// 评价ViewModel
    /// <date>2020-05-31</date>
    /// </summary>
    public class ServiceEvalViewModel : BindableBase {
        /// <summary>
        /// Resolved once through ServiceLocatorUtil in the constructor, then used by OnEvalAll and
        /// handed to every EvalOrderViewModel built there.
        /// </summary>
        private readonly ITQueneService _tQueneService;
        private ObservableCollection<AssessInfoDto> _evalDto;
        private ObservableCollection<EvalOrderViewModel> _evalOrderDto;
        private readonly ServiceEvalView myView;
        public readonly string cardId;
        public readonly string staffId;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ServiceEvalViewModel(ServiceEvalView view, AssessListDto dto) {
            this.cardId = dto.cardId;
            this.staffId = dto.staffId;
            this.EvalAllCommand = new DelegateCommand<AssessInfoDto>(OnEvalAll);
            this._tQueneService = ServiceLocatorUtil.Resolve<ITQueneService>();
            this.myView = view;
            this.EvalList = dto.AssessAdmins;
            this.OrderList = new ObservableCollection<EvalOrderViewModel>();
            // Runs before the loop, so AllList is already set when each EvalOrderViewModel
            // receives this same service instance.
            this._tQueneService.AllList = this._tQueneService.GetAdminsList();
            foreach (var item in GlobalVal.DESK_QUEUE) {
                // Each key of DESK_QUEUE is queried on its own, and entries with any other status
                // are skipped, so OrderList can end up empty.
                var qs = T_QueneTable.CreateDao().QueryModel(new T_Quene.Dao.Table.QueueQueryRequest() { queueId = item.Key });
                foreach (var q in qs) {
                    if (q.status == QueSta.STA_REMIND || q.status == QueSta.STA_WAITING) {
                        EvalOrderViewModel e = new EvalOrderViewModel(this._tQueneService, q);
                        OrderList.Add(e);
                    }
                }
            }
        }

        /// <summary>
        /// 全部评价点击事件绑定
        /// </summary>
        public DelegateCommand<AssessInfoDto> EvalAllCommand { get; set; }

        /// <summary>
        /// 评价结果显示列表
        /// </summary>
        /// <value>评价结果</value>
        public ObservableCollection<AssessInfoDto> EvalList {
            get { return _evalDto; }
            set {
                _evalDto = value;
                RaisePropertyChanged("EvalList");
            }
        }

        /// <summary>
        /// 服务列表
        /// </summary>
        /// <value>服务列表</value>
        public ObservableCollection<EvalOrderViewModel> OrderList {
            get { return _evalOrderDto; }
            set {
                _evalOrderDto = value;
                RaisePropertyChanged("OrderList");
            }
        }


        /// <summary>
        /// 评价回调方法（评价类型码）
        /// 0，满意
        /// 1，不满意
        /// </summary>
        /// <param name="o"></param>
        private async void OnEvalAll(AssessInfoDto o) {
            // A null rating does nothing and shows no message box.
            if (o != null) {
                GlobalVal.LogAppDebug("按评价" + o.value);
                GlobalVal.FOOTER_VM.langType = MultiLangUtil.QueryLangType();
                var result = await _tQueneService.QueryDeviceStatusAsync();   // 查询设备状态
                // Both a SUCCESS flag and a NORMAL device status are needed. Any other case shows
                // the service's own message as the error.
                if (result.flag == ResultCodeEnum.SUCCESS && result.datas == DeviceStatusCode.NORMAL) {
                    // 评价流水
                    if (EvalOrderViewModel.Assess(cardId, o.key)) {
                        TableMessageBoxViewModel.Instance.Underline = ResUtil.GetString("Thankyou.");
                        // Prefix and Suffix are cleared because the message box instance is shared
                        // and would otherwise still hold text from an earlier warning.
                        TableMessageBoxViewModel.Instance.Prefix = "";
                        TableMessageBoxViewModel.Instance.Suffix = "";
                        RootWindowViewModel.Instance.ShowWindow(WindowKey.MESSAGEBOX);
                        // Passes the close of the evaluation view to DelayExec with 5000, which is
                        // shorter than the 30000 used after an error.
                        new Action(() => {
                            RootWindowViewModel.Instance.CloseWindow<ServiceEvalView>();
                        }).DelayExec(5000);
                    } else {
                        ShowErrMsg(ResUtil.GetString("GetError."));
                    }
                } else {
                    ShowErrMsg(result.message);
                }
            }
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="msg">错误信息内容</param>
        public void ShowErrMsg(string msg) {
            // All three fields of the shared message box are set before it is shown, so no text
            // from a thank-you message carries over.
            TableMessageBoxViewModel.Instance.Prefix = ResUtil.GetString("confirm.header.warning");
            TableMessageBoxViewModel.Instance.Suffix = "";
            TableMessageBoxViewModel.Instance.Underline = msg;
            RootWindowViewModel.Instance.ShowWindow(WindowKey.MESSAGEBOX);
            // On an error the close is passed to DelayExec with 30000 instead of the 5000 used on
            // success.
            new Action(() => {
                RootWindowViewModel.Instance.CloseWindow<ServiceEvalView>();
            }).DelayExec(30000);
        }

        /// <summary>
        /// 评价按钮绑定方法
        /// </summary>
        /// <param name="req">请求对象</param>
        /// <returns>true为可点击，false为不合可点击</returns>

        public bool EvalOrder(object req) {
            // Returns true whatever req holds, including null.
            return true; // true为可使用
        }

    }
}
