/*
 * Backs a staff member's appointment actions on an appointment panel. The owning panel, passed to
 * the constructor, is what all three commands read. The select-staff command changes StaffId only
 * when the panel has no appointment in progress. The button command checks the panel's selection
 * and opens a time dialog. On confirmation it builds a JSON payload from the logged-in staff and
 * the selected appointment, then hands it to the process-state message receiver. The select-item
 * command refuses while any row is selected; otherwise it loads the panel's first display message
 * with department query arguments and opens it.
 */
using System.Windows;
using System.Windows.Controls;
using BN_Base.Commands;
using BN_Utils.Common;
using Newtonsoft.Json.Linq;
using System.Linq;
namespace BN_Base.ViewModels.JsAppoint
{
    public class AppointStaffViewModel : BaseViewModel
    {
        private bool _isLock;

        public bool IsLock
        {
            get { return _isLock; }
            set
            {
                _isLock = value;
            }
        }

        public string BtnText { get; set; }
        public string BtnColor { get; set; }
        /// <summary>
        /// Sent unchanged as func_code in the payload built by the button command.
        /// </summary>
        public string FuncCode { get; set; } = "P010401";
        public string StaffId { get; set; }

        public string StaffNo { get; set; }
        public string InfoId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemTypeId { get; set; }
        /// <summary>
        /// The owning panel; each command does nothing when this is null and otherwise reads it as
        /// AppointPanelViewModel.
        /// </summary>
        public object ViewModel { get; set; }

        public DelegateCommand OnSelectStaffCommand { get; set; }
        public DelegateCommand OnBtnClickCommand { get; set; }
        public DelegateCommand OnSelectItemCommand { get; set; }

        public AppointStaffViewModel(object vm)
        {
            this.ViewModel = vm;
            BtnText = "预备叫号";
            BtnColor = "HotPink";
            // The command parameter's string form becomes the new StaffId.
            OnSelectStaffCommand = new DelegateCommand((d) =>
            {
                if (this.ViewModel != null)
                {
                    AppointPanelViewModel m = this.ViewModel as AppointPanelViewModel;
                    // While the panel reports an appointment in progress the staff id is left as
                    // is and only a prompt is shown.
                    if (!m.IsExistAppointState)
                    {
                        StaffId = d.ToString();
                        CommonHelper.MessageSugarAlert("工号已更新", "OK", true);
                    }
                    else
                    {
                        CommonHelper.MessageSugarAlert("您有正在处理的预约，不能更改工号！", "OK", true);
                    }
                }
            });
            OnBtnClickCommand = new DelegateCommand((d) =>
            {

                // Three checks run in order, each showing a prompt and returning; SelectedInfo is
                // tested even after IsExistSelectedInfo because the flag and the object are
                // separate values.
                if (this.ViewModel != null)
                {
                    AppointPanelViewModel m = this.ViewModel as AppointPanelViewModel;
                    if (!m.IsExistSelectedInfo)
                    {
                        MaterialDialog.Instance.Show("您尚未选择预约信息", "温馨提示", SystemParams.MainWindowInstance);
                        return;
                    }
                    if (!m.IsExistGridRow)
                    {
                        MaterialDialog.Instance.Show("您尚未选择数据行", "温馨提示", SystemParams.MainWindowInstance);
                        return;
                    }
                    if (m.SelectedInfo == null)
                    {
                        MaterialDialog.Instance.Show("您尚未选择预约信息", "温馨提示", SystemParams.MainWindowInstance);
                        return;
                    }
                    AppointTimeDialog appTimeDialog = new AppointTimeDialog();
                    // The callback receives the dialog result; nothing is sent unless it is a
                    // ProcessBtnClick with IsOpen true, so closing the dialog any other way leaves
                    // the appointment untouched.
                    appTimeDialog.ShowDialog(Window.GetWindow(App.Current.MainWindow), o =>
                     {
                         ProcessBtnClick result = o as ProcessBtnClick;
                         if (result != null && result.IsOpen == true)
                         {
                             // Staff fields are taken from SystemParams here, so a StaffId chosen
                             // through the select-staff command is overwritten before the payload
                             // is built.
                             StaffId = SystemParams.StaffId;
                             StaffNo = SystemParams.StaffNo;
                             AppointInfoModel appointInfo = m.SelectedInfo as AppointInfoModel;
                             ItemTypeId = appointInfo.item_code;
                             InfoId = appointInfo.info_id;
                             ItemName = appointInfo.item_name;
                             ItemId = appointInfo.item_id;
                             JObject jObj = new JObject();
                             jObj["staff_id"] = this.StaffId;
                             jObj["info_id"] = this.InfoId;
                             jObj["item_type"] = 2;
                             jObj["item_type_id"] = this.ItemTypeId;
                             jObj["item_id"] = this.ItemId;
                             jObj["item_name"] = this.ItemName;
                             jObj["staff_no"] = this.StaffNo;
                             // window_no carries the staff number, the same value as staff_no.
                             jObj["window_no"] = this.StaffNo;
                             jObj["func_code"] = this.FuncCode;
                             // An unconfirmed appointment takes its time and note from the dialog
                             // and gets process_state 1; a confirmed one keeps its own appointment
                             // time, state and note.
                             if (appointInfo.is_confirm == false)
                             {
                                 jObj["exec_time"] = result.ConfirmTime;
                                 jObj["exec_note"] = result.Remark;
                                 jObj["process_state"] = 1;
                             }
                             else
                             {
                                 jObj["exec_time"] = appointInfo.appoint_time;
                                 jObj["process_state"] = appointInfo.process_state;
                                 jObj["exec_note"] = appointInfo.exec_note;
                             }
                             // The receiver is fetched from MessageBus by type and handles the
                             // payload directly.
                             MessageBus.Instance.GetMessageReceiver<JsAppointUpdateProcessStateMessageReceiver>().HandleMessage(jObj);
                         }
                     });
                }
            }
            );
            OnSelectItemCommand = new DelegateCommand((d) =>
            {
                if (this.ViewModel != null)
                {
                    AppointPanelViewModel m = this.ViewModel as AppointPanelViewModel;
                    // Rows are read as AppointInfoModel; a single row with Selected true is enough
                    // to block choosing another item.
                    if (m.DataLstRows != null && m.DataLstRows.Cast<AppointInfoModel>().Any(p => p.Selected == true))
                    {
                        MaterialDialog.Instance.Show("尚未取消选择的项目，不能重新选择其它项目", "温馨提示", SystemParams.MainWindowInstance);
                        return;
                    }
                    // type is 1; access mode, function code and scope come from static members of
                    // AppointPanelViewModel, not from this instance.
                    JObject jObj = new JObject();
                    jObj["type"] = 1;
                    jObj["staffNo"] = this.StaffNo;
                    jObj["staffId"] = this.StaffId;
                    jObj["staffFullName"] = SystemParams.StaffFullName;
                    jObj["grpPlanId"] = SystemParams.GrpPlanId;
                    jObj["access_mode"] = AppointPanelViewModel.AccessMode;
                    jObj["func_code"] = AppointPanelViewModel.FuncCode;
                    jObj["appoint_scope"] = AppointPanelViewModel.AppointScope;
                    m.IsOpen2 = true;
                    // The command parameter's string form becomes ItemName before the dialog
                    // opens.
                    this.ItemName = d.ToString();
                    // Reuses the panel's first display message, so DisplayMessages must hold at
                    // least one entry; IsOpen is set only after args, view model name and template
                    // are in place.
                    DisplayMsg displayMsg = m.DisplayMessages[0];
                    displayMsg.Args = jObj;
                    displayMsg.ViewModelName = "AppointstaffViewModel";
                    displayMsg.Template = "Department/Department";
                    m.NormalCardType = 1;
                    displayMsg.IsOpen = true;
                }
            }
          );
        }
    }
}
