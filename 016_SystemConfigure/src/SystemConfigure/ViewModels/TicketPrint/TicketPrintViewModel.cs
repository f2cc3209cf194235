/*
 * Lets the user pick the local ticket printer, shows the ticket types loaded from the server, and
 * runs a test print or a printer reset, writing feedback into the view's ErrorMsg text. The chosen
 * printer is kept in Common.TicketPrint and persisted to the registry through SetReg; GetReg reads
 * it back, as SystemConfigViewModel.LoadSettings does. Server requests go through change with a
 * Complex of LoadingStatus, and OnStatusLoaded turns the ticket/getWastebook result into
 * TicketTypeViewModel items that point back at this view model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BN_Base;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Net;
using BN_Base.Utils;
using BN_Base.ViewModels;
using Microsoft.Win32;
using Newtonsoft.Json;
using SystemConfigure.Models;
using SystemConfigure.Views;
using SystemConfigure.Views.ShopParams;

namespace SystemConfigure.ViewModels.TicketPrint {
    public class TicketPrintViewModel : BaseViewModel {
        private List<string> _printList;
        private string _selectPrint;
        private ObservableCollection<TicketTypeViewModel> _ticket_type_models;
        private int _selm;
        private IBNBaseService _bnService;
        private TicketPrintView _view;
        public DelegateCommand OnTestPrintCommand { get; set; }
        public DelegateCommand OnResetPrintCommand { get; set; } //重置打印机

        public List<string> PrintList {
            get => _printList;
            set {
                _printList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 小票打印机 (Common.TicketPrint), 选择后保存为设定
        /// </summary>
        public string SelectPrint {
            get => _selectPrint;
            set {
                _selectPrint = value;
                RaisePropertyChanged();
                // Saves only a non-null value that differs from the current one, so re-selecting
                // the same printer or clearing the selection writes nothing.
                if (value != null && value != Common.TicketPrint) {
                    Common.TicketPrint = value;
                    SetReg(nameof(Common.TicketPrint), value);
                }
            }
        }

        public ObservableCollection<TicketTypeViewModel> SourceTypes {
            get => _ticket_type_models;
            set {
                _ticket_type_models = value;
                RaisePropertyChanged();
            }
        }

        public int SelectedModeIndex {
            get => _selm;
            set {
                _selm = value;
                RaisePropertyChanged();
            }
        }

        public IBNBaseService bnService {
            get => _bnService;
            set {
                _bnService = value;
                RaisePropertyChanged();
            }
        }

        public TicketPrintView view {
            get => _view;
            set {
                _view = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The view must not be null, because ShowErrMsg writes straight into its ErrorMsg control.
        /// </summary>
        public TicketPrintViewModel(TicketPrintView view) {
            _bnService = App.BNBaseService;
            _view = view;
            OnTestPrintCommand = new DelegateCommand(OnTestPrint, o => true);
            OnResetPrintCommand = new DelegateCommand(OnResetPrint, o => true);

            // The local printer list is filled synchronously; the ticket type list arrives later
            // through OnStatusLoaded.
            getPrintList();
            GetGiveTypeList();
        }

        public void getPrintList()
        {
            List<string> pp=new BN_WFO.BN_PrintService.BN_PrintHttpServiceWFO().Get本地打印机列表();
            PrintList = pp;
            // Assigns the field rather than SelectPrint, so restoring the stored printer neither
            // writes the registry again nor raises a change notification.
            _selectPrint = Common.TicketPrint;
        }


        public void GetGiveTypeList() {
            // The URL must match the string checked in OnStatusLoaded, or the loaded list is
            // ignored.
            LoadFormModel formModel = new LoadFormModel("ticket/getWastebook", new Dictionary<string, string>());
            Complex complex = new Complex(new List<BN_Base.IStates.Status> {new LoadingStatus("Get", formModel)});
            change(complex);
        }


        public void OnTestPrint(object obj) {
            // A test print is requested only when the system setting "YYJL06" is non-empty;
            // otherwise only the message is shown.
            if (!string.IsNullOrEmpty(
                _bnService.GetSystemSetting("YYJL06"))) {
                LoadFormModel formModel = new LoadFormModel("ticket/testPrintTicket",
                    new Dictionary<string, string>());
                Complex complex = new Complex(new List<BN_Base.IStates.Status> {new LoadingStatus("Get", formModel)});
                // This class's OnStatusLoaded matches only ticket/getWastebook, so it takes no
                // action on this request's result.
                change(complex);
            } else {
                ShowErrMsg("未打开打印服务，请联系服务商开通。");
            }
        }

        //重置打印机
        public void OnResetPrint(object obj) {
            // ResetPrinter returns a JSON string; result 0 shows the success text, any other value
            // shows the returned message, and a null deserialization shows nothing.
            var mResult = ServiceProvider.Instance.BNPrintService.ResetPrinter();
            var o = JsonConvert.DeserializeObject<GenArgMap>(mResult);
            if (o != null) {
                ShowErrMsg(o.result == 0 ? "重置打印机成功" : o.message);
            }
        }

        /// <summary>
        /// 小票种类列表 (ticket/getWastebook) 加载后列出
        /// </summary>
        protected override void OnStatusLoaded(LoadFormModel form, object data) {
            if (form.Url == "ticket/getWastebook") {
                // Round-trips the loosely typed payload through JSON to get typed records; a null
                // result becomes an empty list, so SourceTypes is never null after a load.
                var models = JsonUtil.str2Obj<List<TicketTypeModel>>(JsonUtil.obj2Str(data)) ?? new List<TicketTypeModel>();
                SourceTypes = new ObservableCollection<TicketTypeViewModel>(models.Select(m => new TicketTypeViewModel(this, m)));
            }
        }

        /// <summary>
        /// Used for both success and error text, since it only replaces the label's content.
        /// </summary>
        public void ShowErrMsg(string msg) {
            _view.ErrorMsg.Text =
                msg;
        }

        /// <summary>
        /// Opens HKLM\Software\&lt;subKey&gt; for writing and creates it when it is missing; the
        /// value is stored as given under key.
        /// </summary>
        public static void SetReg(string key, object value, string subKey = "BN_SAAS") {
            var reg = Registry.LocalMachine.OpenSubKey(@"Software\" + subKey, true) ??
                      Registry.LocalMachine.CreateSubKey(@"Software\" + subKey);
            reg?.SetValue(key, value);
        }

        /// <summary>
        /// SetReg 保存的设定; 没有时为 null
        /// </summary>
        public static object GetReg(string key, string subKey = "BN_SAAS") {
            // Opens the key read-only and returns null when either the subkey or the value is
            // missing.
            return Registry.LocalMachine.OpenSubKey(@"Software\" + subKey)?.GetValue(key);
        }
    }
}
