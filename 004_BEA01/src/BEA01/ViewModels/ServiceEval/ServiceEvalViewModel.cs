/*
 * Drives the nurse assessment screen. Choosing an assessment through SelectAssess writes its
 * identity into the shared DCC.Model and starts loading the medical history when none is held. It
 * then either builds new service orders from the assessment's schema or reuses the saved order
 * found in SourceOrder, and finally loads source data in the background. Progress text goes to
 * DCC.ErrMsg through ShowErrMsg, and the view hosts the loading overlay.
 */
using BEA01.Models.ServiceEval;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BEA01.Views;
using BN_Utils.Utils;
using BEA01.Iservices;
using BEA01.Models;
using Microsoft.CSharp.RuntimeBinder;
using System.Windows;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MessageBoxDlg;
using service_assess = BEA01.Models.ServiceEval.ServiceEvalModel;

namespace BEA01.ViewModels.ServiceEval
{
    /// <summary>
    /// ViewModel 护士评估界面
    /// </summary>
    public partial class ServiceEvalViewModel : BaseViewModel
    {
        #region view护士评估界面
        private ServiceEvalView _view;
        /// <summary>
        /// view护士评估界面
        /// </summary>
        public ServiceEvalView view
        {
            get { return _view; }
            set { _view = value; }
        }
        #endregion

        #region Model护士评估Model
        /// <summary>
        /// Passed to LoadServeSchema when orders are generated for an assessment that has not been
        /// saved.
        /// </summary>
        service_assess model { get; set; }
        #endregion

        #region SourceAssess左侧评估界面评估对象
        ObservableCollection<AssessInfo> _sourceAssess;
        /// <summary>
        /// 左侧评估界面评估对象
        /// </summary>
        public ObservableCollection<AssessInfo> SourceAssess
        {
            get { return _sourceAssess; }
            set { _sourceAssess = value; }
        }
        #endregion

        #region SelectAssess左侧评估界面选中评估
        /// <summary>
        /// 左侧评估界面选中评估
        /// </summary>
        public AssessInfo SelectAssess
        {
            // Write-only property: a non-null value loads that assessment, and null clears the
            // selection.
            set
            {
                if (value != null)
                {
                    // The history load is fire-and-forget, so the setter carries on without
                    // waiting. The overlay is removed only after the load finishes.
                    if (DCC.Model.PhyUnderlying.Count < 1)
                    {
                        LoadingAdorner ld = new LoadingAdorner(view);
                        ShowErrMsg("正在加载病史");
                        Task.Run(async () =>
                        {
                            await EMRBLLEA.Load_Reg_PhyUnderlying(DCC.RegCode, true);

                            Task.Run(() =>
                            {
                                ld.RemoveMe();
                            });
                        });
                    }

                    DCC.Model.SelectAssess = value.ID;
                    DCC.Model.SelectAssessBM = value.AssessBM;
                    DCC.Model.SelectAssessName = value.AssessName;
                    DCC.Model.SelectAssessType = value.AssessType;
                    DCC.Model.SelectAssessUid = value.AssessUid;

                    // Looks for an order already in SourceOrder that has the same AssessUid and a
                    // non-null SelectAssess.
                    var r = SourceOrder.Where(x => x.SelectAssess != null && x.model.AssessUid == value.AssessUid).FirstOrDefault();
                    // No match, or a match whose ID is below 1, counts as never saved, so fresh
                    // orders are generated. Each generated order is tagged with the assessment
                    // type before it is added.
                    if (r == null || r.model.ID < 1) //是否有保存过
                    {
                        ShowErrMsg("正在生成服务项目");
                        var sb = value.LoadServeSchema(model);
                        foreach (var s in sb)
                        {
                            var sm = s;
                            sm.asses_type = value.AssessType;
                            SourceOrder.Add(new ServiceOrderViewModel(this, sm, value.SourceAssess));
                        }
                    }
                    else //加载服务项目
                    {
                        ShowErrMsg("开始加载服务项目");
                        // r is added at most once. For example, with two entries matching r's
                        // AssessID, the first pass adds r and the second finds it by asses_uid and
                        // ID and skips it.
                        foreach (var s in value.SourceAssess.Where(x => x.ID == r.model.AssessID))
                        {
                            if (!SourceOrder.Where(x => x.model.asses_uid == r.model.asses_uid && x.model.ID == r.model.ID).Any())
                            {
                                SourceOrder.Add(r);
                            }
                        }
                    }

                    ShowErrMsg("正在获取来源数据！");
                    // Source data loads on a background task, so the setter returns before the
                    // load completes. The completion message and the toast follow the load.
                    Task.Run(async () =>
                    {
                        await value.LoadSourceAssess_new();
                        Task.Run(() =>
                        {
                            ShowErrMsg("服务项目已加载完毕！");
                                ToastyMessageBox.Show("服务项目已加载完毕！", 14,true,3);
                        });
                    });
                }
                else
                {
                    //清楚护士评估信息
                    DCC.Model.SelectAssessBM = "";
                    // Only the assessment code and ID are reset; the name, type and uid keep their
                    // last values.
                    DCC.Model.SelectAssess = 0;
                    SourceOrder.Clear();
                }
            }
        }
        #endregion

        #region SourceOrder右侧处置单，病情评估信息
        ObservableCollection<ServiceOrderViewModel> _sourceOrder;

        public ObservableCollection<ServiceOrderViewModel> SourceOrder
        {
            get { return _sourceOrder; }
            set { _sourceOrder = value; }
        }
        #endregion

        /// <summary>
        /// Defaults to a BEA01Service instance, and the setter lets another IBEA01Service replace
        /// it.
        /// </summary>
        private IBEA01Service _bea01Service = new BEA01.Iservices.BEA01Service.BEA01Service();

        public IBEA01Service bea01Service
        {
            get { return _bea01Service; }
            set { _bea01Service = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="view">护士评估界面</param>
        /// <param name="model">护士评估</param>
        public ServiceEvalViewModel(ServiceEvalView view, ServiceEvalModel model)
        {
            //给护士评估界面赋值
            this.view = view;
        }

        #region 生成处置单，校验信息
        /// <summary>
        /// Returns true for any req.
        /// </summary>
        public bool AssessOrder(object req)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// 显示错误消息
        /// </summary>
        /// <param name="msg">消息内容</param>
        public void ShowErrMsg(string msg)
        {

            // The message is set on a thread-pool task, so the caller returns at once. The order
            // in which rapid successive messages land is not fixed.
            Task.Run(() =>
            {
                Task.Delay(10);
                DCC.ErrMsg = msg;
            });
        }
    }
}
