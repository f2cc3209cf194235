/*
 * Loads the services a hand card has not yet evaluated, and the evaluation items, into the shared
 * DCC.Model for the evaluation screen. ServiceEvalViewModel.Load takes a model that has already
 * been read and records its card number in DCC.RegCode. AssessInfo.LoadSourceAssess_new later
 * rereads by that card number through EMRBLLEA.Load_Reg_PhyUnderlying, so Load has to run first.
 * String ids are also exposed as ints, with 0 for any id that does not parse.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BEA01.Models.ServiceEval;
using BN_Base.Comm;
using BN_Utils.Helpers;

namespace BEA01.ViewModels.ServiceEval
{
    /// <summary>
    /// 评价中的手牌: 未评价的服务 (PhyUnderlying) 与评价项, 选中的评价
    /// </summary>
    public class DccModel
    {
        public List<AssessOrder> PhyUnderlying { get; set; } = new List<AssessOrder>();
        public List<AssessInfo> Infos { get; set; } = new List<AssessInfo>();
        public int SelectAssess { get; set; }
        public string SelectAssessBM { get; set; }
        public string SelectAssessName { get; set; }
        public string SelectAssessType { get; set; }
        public string SelectAssessUid { get; set; }
    }

    /// <summary>
    /// 读取手牌未评价的服务 (GetNotAssessItemByHardCard)
    /// </summary>
    public static class EMRBLLEA
    {
        /// <summary>
        /// The returned task runs the service call on the thread pool, so callers must await it
        /// before reading DCC.Model. When withInfos is false, Infos keeps its earlier value.
        /// </summary>
        public static Task Load_Reg_PhyUnderlying(string cardNo, bool withInfos)
        {
            return Task.Run(() =>
            {
                try
                {
                    ServiceEvalModel res = new Iservices.BEA01Service.BEA01Service().GetNotAssessItemByHardCard(new { cardNo });
                    // A null response still leaves an empty list, so later Count reads need no
                    // null check.
                    DCC.Model.PhyUnderlying = res?.assessOrders ?? new List<AssessOrder>();
                    if (withInfos)
                    {
                        DCC.Model.Infos = res?.assessInfos ?? new List<AssessInfo>();
                    }
                }
                catch (BnException ex)
                {
                    // Only BnException is turned into DCC.ErrMsg. Any other exception faults the
                    // returned task and reaches the caller that awaits it.
                    DCC.ErrMsg = ex.Message;
                }
            });
        }
    }

    /// <summary>
    /// 等待中 (主窗口的忙碌遮罩)
    /// </summary>
    public class LoadingAdorner
    {
        public LoadingAdorner(UIElement element)
        {
            // The overlay appears as soon as the instance is built, so each instance needs a
            // matching RemoveMe.
            UIHelper.ShowLoading();
        }

        public void RemoveMe()
        {
            App.Invoke(UIHelper.CloseLoading);
        }
    }

    /// <summary>
    /// 短提示 (提示框)
    /// </summary>
    public static class ToastyMessageBox
    {
        public static void Show(string msg, int fontSize, bool autoClose, int seconds)
        {
            // The text is also stored in DCC.ErrMsg, where service errors from
            // Load_Reg_PhyUnderlying go.
            DCC.ErrMsg = msg;
            App.ShowOnlyOkMessageBox(msg);
        }
    }

    /// <summary>
    /// 评价界面: 手牌的评价项与服务
    /// </summary>
    public partial class ServiceEvalViewModel
    {
        /// <summary>
        /// 评价 model 中的手牌: 评价项 (各项可选的评价为全部评价项)
        /// </summary>
        public ServiceEvalViewModel Load(ServiceEvalModel evalModel)
        {
            this.model = evalModel;
            var infos = evalModel?.assessInfos ?? new List<AssessInfo>();
            // Every item points at the same list, so each item offers all items as choices.
            infos.ForEach(i => i.SourceAssess = infos);
            // The card number comes from the first order. With no orders RegCode is null, and
            // LoadSourceAssess_new later sends that null.
            DCC.RegCode = evalModel?.assessOrders?.Select(o => o.hardCardNo).FirstOrDefault();
            DCC.Model.PhyUnderlying = evalModel?.assessOrders ?? new List<AssessOrder>();
            this.SourceAssess = new ObservableCollection<AssessInfo>(infos);
            this.SourceOrder = new ObservableCollection<ServiceOrderViewModel>();
            return this;
        }
    }

    public partial class AssessViewModel
    {
        public AssessViewModel(AssessInfo assess) : this(null, assess)
        {
        }
    }
}

namespace BEA01.Models.ServiceEval
{
    /// <summary>
    /// 评价项: 序号与编码 (id), 类型, 可选的评价
    /// </summary>
    public partial class AssessInfo
    {
        /// <summary>
        /// For example "12" gives 12, while "A1" or null gives 0. AssessBM and AssessUid keep the
        /// raw string.
        /// </summary>
        public int ID => int.TryParse(this.id, out int no) ? no : 0;
        public int AssessID => this.ID;
        public string AssessBM => this.id;
        public string AssessName => this.name;
        public string AssessUid => this.id;
        public string AssessType { get; set; }
        public List<AssessInfo> SourceAssess { get; set; } = new List<AssessInfo>();
        public AssessOrder Order { get; set; }

        /// <summary>
        /// 要以此评价的服务
        /// </summary>
        public IEnumerable<AssessOrder> LoadServeSchema(ServiceEvalModel model)
        {
            return model?.assessOrders ?? new List<AssessOrder>();
        }

        /// <summary>
        /// 重新读取手牌未评价的服务, 可选的评价为读到的评价项
        /// </summary>
        public async Task LoadSourceAssess_new()
        {
            await ViewModels.ServiceEval.EMRBLLEA.Load_Reg_PhyUnderlying(ViewModels.DCC.RegCode, true);
            // An empty Infos list leaves the current choices unchanged.
            if (ViewModels.DCC.Model.Infos.Count > 0)
            {
                this.SourceAssess = ViewModels.DCC.Model.Infos;
            }
        }
    }

    /// <summary>
    /// 服务的评价: 已存的序号, 评价的编码 (assessId)
    /// </summary>
    public partial class AssessOrder
    {
        public int ID { get; set; }
        /// <summary>
        /// Parsing follows AssessInfo.ID: "7" gives 7, and anything else gives 0.
        /// </summary>
        public int AssessID => int.TryParse(this.assessId, out int no) ? no : 0;
        public string AssessUid => this.assessId;
        public string asses_uid => this.assessId;
        public string asses_type { get; set; }
    }
}
