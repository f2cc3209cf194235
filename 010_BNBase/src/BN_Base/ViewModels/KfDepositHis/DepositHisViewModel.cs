/*
 * Backs a WPF screen for searching room deposit history. The constructor creates empty bound
 * collections, then starts loading the operator-action codes and payment methods in the
 * background; each loader fills its collection and picks a default selection when the service
 * answers. The operator picker and submit commands read and write the bindable properties. Submit
 * joins the filter properties into an ampersand-separated key=value string, FinalStr splits that
 * string into a dictionary for the service, and the returned rows replace SourceDepositList. Every
 * service call runs through Task.Run, and failures are reported in an error message box.
 */
using BN_Base.Commands;
using BN_Base.Dto;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Model;
using BN_Base.Views;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Controls;

namespace BN_Base.ViewModels.KfDepositHis
{
    /// <summary>
    /// Every property setter raises NotifyPropertyChanged with its own name so bound controls
    /// refresh. The loaders assign new collection instances rather than editing the existing ones,
    /// so this notification is what updates the lists on screen.
    /// </summary>
    public class DepositHisViewModel : BaseViewModel
    {
        #region Properties

        private ObservableCollection<KfDepositHisModel> sourceDepositList;
        /// <summary>
        /// 房间押金列表
        /// </summary>
        public ObservableCollection<KfDepositHisModel> SourceDepositList
        {
            get { return sourceDepositList; }
            set { sourceDepositList = value; NotifyPropertyChanged("SourceDepositList"); }
        }

        private ObservableCollection<KfDepositPayModel> sourcePayMethod;
        /// <summary>
        /// 房间押金付款列表
        /// </summary>
        public ObservableCollection<KfDepositPayModel> SourcePayMethod
        {
            get { return sourcePayMethod; }
            set { sourcePayMethod = value; NotifyPropertyChanged("SourcePayMethod"); }
        }

        private KfDepositPayModel selectPayway;
        /// <summary>
        /// 选中的支付方式
        /// </summary>
        public KfDepositPayModel SelectPayway
        {
            get { return selectPayway; }
            set { selectPayway = value; NotifyPropertyChanged("SelectPayway"); }
        }
        private ObservableCollection<SysInfoCodeModel> sourceOperCode;

        public ObservableCollection<SysInfoCodeModel> SourceOperCode
        {
            get { return sourceOperCode; }
            set { sourceOperCode = value; NotifyPropertyChanged("SourceOperCode"); }
        }

        private SysInfoCodeModel selectOperCode;

        public SysInfoCodeModel SelectOperCode
        {
            get { return selectOperCode; }
            set { selectOperCode = value; NotifyPropertyChanged("SelectOperCode"); }
        }

        private string operId;
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperId
        {
            get { return operId; }
            set { operId = value; NotifyPropertyChanged("OperId"); }
        }

        private string operatorName;
        /// <summary>
        /// 操作员名称
        /// </summary>
        public string OperatorName
        {
            get { return operatorName; }
            set { operatorName = value; NotifyPropertyChanged("OperatorName"); }
        }
        private string roomNo;
        /// <summary>
        /// 房间
        /// </summary>
        public string RoomNo
        {
            get { return roomNo; }
            set { roomNo = value; NotifyPropertyChanged("RoomNo"); }
        }
        private string depoNo;
        /// <summary>
        /// 视图单号
        /// </summary>
        public string DepoNo
        {
            get { return depoNo; }
            set { depoNo = value; NotifyPropertyChanged("DepoNo"); }
        }
        private string startDate;
        /// <summary>
        /// 上账时间开始
        /// </summary>
        public string StartDate
        {
            get
            {
                return startDate;
            }

            set
            {
                startDate = value;
                NotifyPropertyChanged("StartDate");
            }
        }
        private string endDate;
        /// <summary>
        /// 上账时间结束
        /// </summary>
        public string EndDate
        {
            get
            {
                return endDate;
            }

            set
            {
                endDate = value;
                NotifyPropertyChanged("EndDate");
            }
        }
        /// <summary>
        /// Starts as true, so a search run without touching the checkbox sends OnlyCHECKIN=Y.
        /// </summary>
        private bool isOnLiveChecked=true;
        /// <summary>
        /// 仅看在住
        /// </summary>
        public bool IsOnLiveChecked
        {
            get
            {
                return isOnLiveChecked;
            }

            set
            {
                isOnLiveChecked = value;
                NotifyPropertyChanged("IsOnLiveChecked");
            }
        }

        private string payInfo;
        /// <summary>
        /// 帐单情况
        /// </summary>
        public string PayInfo
        {
            get
            {
                return payInfo;
            }

            set
            {
                payInfo = value;
                NotifyPropertyChanged("PayInfo");
            }
        }

        /// <summary>
        /// Holds the view passed to the constructor.
        /// </summary>
        public KfDepositHisView view { get; set; }
        #endregion

        /// <summary>
        /// Each view model instance creates its own BNBaseService.
        /// </summary>
        private IBNBaseService bnService { get; set; } = new BNBaseService();

        public DelegateCommand OnSelectOperatorCommand { get; set; }
        public DelegateCommand OnClickSubmitCommand { get; set; }



        public DepositHisViewModel(KfDepositHisView view)
        {
            this.view = view;
            this.SourcePayMethod = new ObservableCollection<KfDepositPayModel>();
            this.SourceDepositList = new ObservableCollection<KfDepositHisModel>();
            this.SourceOperCode = new ObservableCollection<SysInfoCodeModel>();

            // GetOperatorCode returns a Task that is not awaited, and GetPayMethod is async void.
            // The constructor therefore returns before either list is loaded, both requests run at
            // the same time, and their default selections arrive later through change
            // notifications.
            this.GetOperatorCode(null);
            this.GetPayMethod(null);
            this.OnSelectOperatorCommand = new DelegateCommand((d) =>
              {
                  // The dialog opens with the current OperId. Only a true dialog result copies the
                  // chosen staff number and name back, so cancelling keeps the previous operator.
                  var staffView = new StaffSearchView("选择操作员", this.OperId);
                  if (staffView.ShowDialog() == true)
                  {
                      this.OperId = staffView.staffNo;
                      this.OperatorName = staffView.staffName;
                  }
              }, (o) => true);
            // The command parameter is passed through to FindHisDepositList, whose body does not
            // read it.
            this.OnClickSubmitCommand = new DelegateCommand(async (d) =>
              {
                  await FindHisDepositList(d);
              }, (o) => true);

        }
       

      

        /// <summary>
        /// Builds the filter string, sends it to KfGetDepositList and replaces SourceDepositList
        /// with the returned rows. On a null result the current list stays and an error box is
        /// shown.
        /// </summary>
        private async Task FindHisDepositList(object parameter)
        {
            string postData = string.Empty;
            //操作员工号
            postData += "&NoprefixOperId=" + this.OperId??"";
            //操作员姓名
            postData += "&OperidprefixName=" + this.OperatorName??"";
            //房号
            postData += "&NoProperty=" +this.RoomNo?? "";
            //上账时间开始
            postData += "&BeginDate=" + this.StartDate ?? "";
            //结束时间
            postData += "&EndDate=" + this.EndDate ?? "";
            //视图单号
            postData += "&ExpNoGlobal=" + "";
            //获取在住的房间详细信息(默认是带上了受限制，脏，维修，外出)
            postData += "&OnlyCHECKIN=" + (this.IsOnLiveChecked==true?"Y":"N");

            // The null-conditional access turns both a null response and a response with a null
            // list into null for the check below.
            List<KfDepositHisModel> kfDepositHisRes = (await Task.Run(() => this.bnService.KfGetDepositList(this.FinalStr(postData))))?.list;
            if (kfDepositHisRes ==null)
            {
                ShowErrMsg("查询出现异常");
                return;
            }
            // The rows are copied into a new list and wrapped in a new ObservableCollection, so
            // the grid binds to a fresh collection instead of adding to the old one. An empty
            // result is accepted and clears the grid.
            List<KfDepositHisModel> sourceData = new List<KfDepositHisModel>();
            foreach (var item in kfDepositHisRes)
            {
                sourceData.Add(item);
            }
            this.SourceDepositList = new ObservableCollection<KfDepositHisModel>(sourceData);
        }

        private void ShowErrMsg(string msg)
        {
            MessageBox.Show(msg, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// 获取支付方式
        /// </summary>
        private async void GetPayMethod(object obj)
        {
            // GetKfPaymentMethods is called with null. Any non-null list, even an empty one,
            // replaces SourcePayMethod.
            List<KfDepositPayModel> list = await Task.Run(() => bnService.GetKfPaymentMethods(null));
            if (list != null)
            {
                this.SourcePayMethod = new ObservableCollection<KfDepositPayModel>(list);
                // The first method with payType 1 becomes the default. If none matches,
                // SelectPayway becomes null.
                this.SelectPayway = this.SourcePayMethod.Where(o => o.payType == 1).FirstOrDefault();
            }
            else
            {
                ShowErrMsg("支付接口调用异常！");
            }
        }

        private void NullOperatorInfo()
        {
            // Only the name is cleared; OperId keeps its value.
            this.OperatorName = string.Empty;
        }
        private async Task GetOperatorCode(object obj)
        {
            
            string postData = string.Empty;
            // Requests the info codes of one class through a filter clause. Because FinalStr
            // splits only at the first '=', the value F_CLASSID='0128' stays whole.
            postData = string.Concat("&CswFetchType=InfoCodeClassType", "&CswFetchOpCode=GetInfoCode", "&FilterClause=F_CLASSID='0128'");
            List<SysInfoCodeModel> sysInfoCodeResList = await Task.Run(() => this.bnService.GetSysCode(this.FinalStr(postData)));
            // A null result and an empty result both count as failure and leave SourceOperCode
            // unchanged.
            if (sysInfoCodeResList == null || sysInfoCodeResList.Count <= 0)
            {
                ShowErrMsg("获取账单操作描述出现异常！");
                return;
            }
            List<SysInfoCodeModel> sysInfoCodeModelList = new List<SysInfoCodeModel>();
            sysInfoCodeResList.ForEach(item =>
            {
                sysInfoCodeModelList.Add(item);
            });

            SourceOperCode = new ObservableCollection<SysInfoCodeModel>(sysInfoCodeModelList);

            // Sets the default selection to code "12801", or to null if the list does not contain
            // it.
            this.SelectOperCode = this.SourceOperCode.Where(o => o.code == "12801").FirstOrDefault();
        }

        /// <summary>
        /// "&amp;键=值&amp;键=值" => 请求参数
        /// </summary>
        private Dictionary<string, string> FinalStr(string postData)
        {
            // Example: "&CswFetchType=InfoCodeClassType&FilterClause=F_CLASSID='0128'" gives the
            // entries CswFetchType→InfoCodeClassType and FilterClause→F_CLASSID='0128'. Empty
            // segments from a leading or doubled '&' are dropped, and a segment without '=' maps
            // its key to an empty value. A repeated key makes ToDictionary throw
            // ArgumentException.
            return postData.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : string.Empty);
        }
    }
}
