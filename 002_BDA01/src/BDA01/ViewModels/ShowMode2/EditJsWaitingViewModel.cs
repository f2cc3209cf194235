/*
 * Backs a dialog that assigns a waiting technician job. The constructor copies values from the
 * given waiting model into bindable properties and reads three visibility flags from the
 * application settings. It then builds the list of service types, which the staff sex code may
 * narrow. The submit command checks the chosen type and tag number and posts an assignment request
 * through bda01Service. On success it turns the waiting model into an in-time model, broadcasts it
 * through the messenger and hides the view. The re-assign command clears the staff and tag fields
 * so they can be entered again.
 */
using BDA01.IServices;
using BDA01.Messages;
using BDA01.Models;
using BDA01.Tool;
using BDA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BDA01.ViewModels.ShowMode2
{

    public class EditJsWaitingViewModel : BaseViewModel
    {

        /// <summary>
        /// Service types offered for selection; InitData may replace the whole collection rather
        /// than remove items from it.
        /// </summary>
        private ObservableCollection<JsAssignType> assignTypeSource;
        public ObservableCollection<JsAssignType> SourceAssignType
        {
            get
            {
                return assignTypeSource;
            }
            set
            {
                if (assignTypeSource != value)
                {
                    assignTypeSource = value;
                    OnPropertyChanged(() => SourceAssignType);
                }
            }
        }
        private JsAssignType slectAssignType;
        /// <summary>
        /// Chosen service type; OnClickSubmit refuses to submit while this is null and sends its
        /// TypeName in the request.
        /// </summary>
        public JsAssignType SelectAssignType
        {
            get
            {
                return slectAssignType;
            }
            set
            {
                if (slectAssignType != value)
                {
                    slectAssignType = value;
                    OnPropertyChanged(() => SelectAssignType);
                }
            }
        }
        private string roomNo;
        public string RoomNo
        {
            get
            {
                return roomNo;
            }
            set
            {
                roomNo = value;
                OnPropertyChanged(() => RoomNo);
            }
        }
        private string cardNo;
        public string CardNo
        {
            get
            {
                return cardNo;
            }
            set
            {
                cardNo = value;
                OnPropertyChanged(() => CardNo);
            }
        }

        private string staffNo;
        public string StaffNo
        {
            get
            {
                return staffNo;
            }
            set
            {
                staffNo = value;
                OnPropertyChanged(() => StaffNo);
            }
        }
        private string pushNo;
        public string PushNo
        {
            get
            {
                return pushNo;
            }
            set
            {
                pushNo = value;
                OnPropertyChanged(() => PushNo);
            }
        }
        /// <summary>
        /// Visibility strings: the constructor starts all three at "Hidden" and InitData then
        /// overwrites them with the configured values.
        /// </summary>
        private string isShowStaff;
        public string IsShowStaff
        {
            get
            {
                return isShowStaff;
            }
            set
            {
                isShowStaff = value;
                OnPropertyChanged(() => IsShowStaff);
            }
        }
        private string isShowStaffSex;
        public string IsShowStaffSex
        {
            get
            {
                return isShowStaffSex;
            }
            set
            {
                isShowStaffSex = value;
                OnPropertyChanged(() => IsShowStaffSex);
            }
        }
        /// <summary>
        /// Staff sex code copied from the waiting model; InitData uses the values 1 and 2 to narrow
        /// the service types.
        /// </summary>
        private int selectSex;
        public int SelectStaffSex
        {
            get
            {
                return selectSex;
            }
            set
            {
                selectSex = value;
                OnPropertyChanged(() => SelectStaffSex);
            }
        }
        private string serverName;
        public string ServerName
        {
            get
            {
                return serverName;
            }
            set
            {
                serverName = value;
                OnPropertyChanged(() => ServerName);
            }
        }
        private string serverId;
        /// <summary>
        /// Sent as serverStaffID on submit, so a value changed here overrides the one in the
        /// waiting model; re-assign clears it.
        /// </summary>
        public string ServerId
        {
            get
            {
                return serverId;
            }
            set
            {
                serverId = value;
                OnPropertyChanged(() => ServerId);
            }
        }
        private string isShowCardNo;
        public string IsShowCardNo
        {
            get
            {
                return isShowCardNo;
            }
            set
            {
                isShowCardNo = value;
                OnPropertyChanged(() => IsShowCardNo);
            }
        }
        private EditJsWaitingView editView;
        public EditJsWaitingView view
        {
            get
            {
                return editView;
            }
            set
            {
                editView = value;
                OnPropertyChanged(() => view);
            }
        }
        /// <summary>
        /// Source record for the dialog, read by InitData, OnClickSubmit and Close.
        /// </summary>
        public JSOnWaitingModel waitingModel
        {
            get; set;
        }

        private DelegateCommand onClickSubmitCommand;
        public DelegateCommand OnClickSubmitCommand
        {
            get
            {
                return this.onClickSubmitCommand;
            }
            set
            {
                this.onClickSubmitCommand = value;
            }
        }

        private DelegateCommand onClickReAssignCommand;
        public DelegateCommand OnClickReAssignCommand
        {
            get
            {
                return this.onClickReAssignCommand;
            }
            set
            {
                this.onClickReAssignCommand = value;
            }
        }
        /// <summary>
        /// Must be assigned before the submit command runs, since OnClickSubmit awaits
        /// AssignWaiting on it.
        /// </summary>
        public IBDA01Service bda01Service
        {
            get; set;
        }

        /// <summary>
        /// Order matters: the flags get their "Hidden" defaults first, InitData may then replace
        /// them, and the commands are created last.
        /// </summary>
        public EditJsWaitingViewModel(EditJsWaitingView view, JSOnWaitingModel model)
        {
            this.view = view;
            this.waitingModel = model;
            this.IsShowStaff = "Hidden";
            this.IsShowStaffSex = "Hidden";
            this.IsShowCardNo = "Hidden";
            // InitData dereferences waitingModel, so the model must be stored before this call.
            InitData();

            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmit, (o) =>
            {
                return true;
            });

            this.OnClickReAssignCommand = new DelegateCommand(OnClickReAssign, (o) =>
            {
                return true;
            });
        }

        private void InitData()
        {
            // A key missing from the app settings yields null here, which replaces the "Hidden"
            // default.
            this.isShowStaff = ConfigurationManager.AppSettings["ShowStaff"];
            this.isShowStaffSex = ConfigurationManager.AppSettings["ShowStaffSex"];
            this.isShowCardNo = ConfigurationManager.AppSettings["ShowCardNo"];

            // RoomNo and CardNo are shown but not sent, because OnClickSubmit reads room code and
            // card number from waitingModel instead.
            this.RoomNo = this.waitingModel.RoomCode;
            this.CardNo = this.waitingModel.CardNo;
            this.StaffNo = this.waitingModel.ServerStaffNo;
            this.PushNo = this.waitingModel.PushNo;
            this.ServerId = this.waitingModel.ServerStaffId;
            this.ServerName = this.waitingModel.ServerStaffName;

            // Both types are built with only TypeName, so their TypeId stays null.
            JsAssignType mtype = new JsAssignType()
            {
                TypeName = "Massage"
            };
            JsAssignType stype = new JsAssignType()
            {
                TypeName = "Scrub"
            };
            this.SourceAssignType = new ObservableCollection<JsAssignType>();
            this.SourceAssignType.Add(mtype);
            this.SourceAssignType.Add(stype);

            int sex = this.waitingModel.ServerStaffSex;
            this.SelectStaffSex = sex;
            // Filtering is skipped only when ShowStaffSex is exactly "Hidden"; a missing setting
            // (null) still filters.
            if (this.IsShowStaffSex == "Hidden")
            {
                return;
            }
            List<JsAssignType> list = new List<JsAssignType>();
            // Example: sex 1 keeps only Massage, sex 2 keeps only Scrub, and any other value, such
            // as 0, keeps both.
            if (sex == 1)
            {
                foreach (JsAssignType item in this.SourceAssignType)
                {
                    if (item.TypeName == "Massage")
                    {
                        list.Add(item);
                    }
                }
            }
            else if (sex == 2)
            {
                foreach (JsAssignType item in this.SourceAssignType)
                {
                    if (item.TypeName == "Scrub")
                    {
                        list.Add(item);
                    }
                }
            }
            else
            {
                list.AddRange(this.SourceAssignType);
            }
            // A new collection is assigned, so the setter sees a different reference and raises
            // the change notification for bound lists.
            this.SourceAssignType = new ObservableCollection<JsAssignType>();
            foreach (JsAssignType item in list)
            {
                this.SourceAssignType.Add(item);
            }
        }

        /// <summary>
        /// Validates the input, then posts the assignment. The dialog hides only when the response
        /// msg is "success". A null result does nothing and leaves the dialog open.
        /// </summary>
        public async void OnClickSubmit(object obj)
        {
            if (this.SelectAssignType == null)
            {
                MessageBox.Show("请选择技师服务类型");
                return;
            }

            // Null or empty tag numbers are rejected; a whitespace-only value passes.
            if (this.PushNo == null || this.PushNo == "")
            {
                MessageBox.Show("请输入牌号");
                return;
            }
            // Request body mixes sources: hotel, card, room, item, time, count and remark come
            // from waitingModel. Staff id, tag number and type name come from the editable
            // properties.
            var param = new Dictionary<string, object>();
            param.Add(Constant.ACTION_KEY, Constant.Assigning);
            param.Add(Constant.TOKEN_KEY, Global.Token);
            param.Add(Constant.HOTEL_ID, this.waitingModel.HotelId);
            param.Add(Constant.CARD_NO, this.waitingModel.CardNo);

            param.Add("roomCode", this.waitingModel.RoomCode);

            param.Add("serverStaffID", this.ServerId);

            param.Add("pushNo", this.PushNo);
            param.Add("typeName", this.SelectAssignType.TypeName);
            param.Add("itemId", this.waitingModel.ItemId);
            param.Add("itemName", this.waitingModel.ItemName);
            param.Add("presetTime", this.waitingModel.SetTime);
            param.Add("num", this.waitingModel.Num);
            param.Add("remark", this.waitingModel.Remark);

            param.Add(Constant.USER_ID, Global.UserInfo.UserID);
            // The call is awaited, so the checks below run after the response arrives.
            JObject result = await bda01Service.AssignWaiting(param);
            if (result != null)
            {
                // Reads the "msg" key of the response; any value other than "success" is shown as
                // the failure text.
                string msg = result["msg"].ToString();
                if (msg == "success")
                {
                    // Converts the waiting record with the Common helper, then overrides fields
                    // with the submitted values; TypeId and ItemId are blanked.
                    JSOnInTimeModel model = Common.getModelOnIntimeByOnWaiting(this.waitingModel);
                    model.PushNo = this.PushNo;
                    model.Num = this.waitingModel.Num;
                    model.TypeName = this.SelectAssignType.TypeName;
                    model.TypeId = "";
                    model.ItemName = this.waitingModel.ItemName;
                    model.ItemId = "";
                    model.Remark = this.waitingModel.Remark;
                    model.CreateTime = this.waitingModel.CreateTime;
                    model.SetTime = this.waitingModel.SetTime;
                    OnInTimeMessage message = new OnInTimeMessage();
                    message.Action = "AssignSuccess";
                    message.Model = model;
                    // Listeners for OnInTimeMessage receive the new in-time record with action
                    // "AssignSuccess" before the dialog hides.
                    MessengerInstance.Send<OnInTimeMessage>(message);
                    this.view.Visibility = Visibility.Hidden;
                }
                else
                {
                    // Shows the assignment-failed prompt followed by the msg text returned by the
                    // service.
                    Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
                    {
                        MessageBox.Show("指派失败 :" + msg);
                    }));
                }
            }
        }

        /// <summary>
        /// 重派
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickReAssign(object obj)
        {
            // After this, submit is refused until a new tag number is entered. It sends an empty
            // serverStaffID unless ServerId is filled again.
            this.StaffNo = "";
            this.PushNo = "";
            this.ServerId = "";
            this.ServerName = "";
        }

        private void Msg(string o)
        {
            // Shows the given text in a message box through the current dispatcher.
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                MessageBox.Show(o);
            }));

        }

        private void Close()
        {
            // When TaskStatus is 1, the waiting model is broadcast with action "StartOnWaiting"
            // before hiding; for any other status the view is only hidden.
            if (waitingModel.TaskStatus == 1)
            {
                OnWaitingMessage message = new OnWaitingMessage()
                {
                    Action = "StartOnWaiting",
                    Model = waitingModel
                };
                MessengerInstance.Send<OnWaitingMessage>(message);
            }
            view.Visibility = Visibility.Hidden;

        }
    }

    /// <summary>
    /// Item of the service-type list; InitData matches on TypeName, and OnClickSubmit sends
    /// TypeName as typeName.
    /// </summary>
    public class JsAssignType : BaseViewModel
    {
        private string typeId;
        private string typeName;

        public string TypeId
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
                OnPropertyChanged(() => TypeId);
            }
        }
        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                typeName = value;
                OnPropertyChanged(() => TypeName);
            }
        }
    }
}
