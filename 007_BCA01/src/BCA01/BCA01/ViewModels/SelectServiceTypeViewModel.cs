using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using BCA01.Helpers;
using BCA01.IService;
using BCA01.MessageModel.app;
using BCA01.Model;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using BCA01APIService = BCA01.IService.BCA01Service.BCA01Service;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 回饋檢舉選擇班線畫面ViewModel
    /// </summary>
    public partial class SelectServiceTypeViewModel : BaseViewModel
    {
        #region ========P R O P E R T Y========■
        #region -----    工作狀態List     -----□

        private ObservableCollection<WorkStatusViewModel> _sourceWorkStatus;
        /// <summary>
        /// 工作狀態
        /// </summary>
        public ObservableCollection<WorkStatusViewModel> SourceWorkStatus
        {
            get { return _sourceWorkStatus; }
            set { _sourceWorkStatus = value; NotifyPropertyChanged("SourceWorkStatus"); }
        }
        #endregion
        #region -----    班線List     -----□

        private ObservableCollection<ServiceTypeViewModel> _sourceServiceType;
        /// <summary>
        /// 回饋類型
        /// </summary>
        public ObservableCollection<ServiceTypeViewModel> SourceServiceType
        {
            get { return _sourceServiceType; }
            set { _sourceServiceType = value; NotifyPropertyChanged("SourceServiceType"); }
        }
        #endregion
        #region -----    員工List     -----□

        private ObservableCollection<StaffViewModel> _sourceStaff;
        /// <summary>
        /// 工號
        /// </summary>
        public ObservableCollection<StaffViewModel> SourceStaff
        {
            get { return _sourceStaff; }
            set { _sourceStaff = value; NotifyPropertyChanged("SourceStaff"); }
        }
        #endregion

        #region -----    StaffNo     -----□

        private string _StaffNo;
        /// <summary>
        /// StaffNo
        /// </summary>
        public string StaffNo
        {
            get { return _StaffNo; }
            set
            {

                _StaffNo = value;
                NotifyPropertyChanged("StaffNo");
            }
        }
        #endregion

        #region -----    PushNo     -----□

        private string _PushNo;
        /// <summary>
        /// PushNo
        /// </summary>
        public string PushNo
        {
            get { return _PushNo; }
            set
            {

                _PushNo = value;
                NotifyPropertyChanged("PushNo");
            }
        }
        #endregion

        #region -----    是否顯示班線     -----□

        private bool _IsShowServiceType = true;
        /// <summary>
        /// 是否顯示班線
        /// </summary>
        public bool IsShowServiceType
        {
            get { return _IsShowServiceType; }
            set { _IsShowServiceType = value; NotifyPropertyChanged("IsShowServiceType"); }
        }

        private string _IsVisServiceType;
        /// <summary>
        /// 是否顯示班線
        /// </summary>
        public string IsVisServiceType
        {
            get { return _IsVisServiceType; }
            set { _IsVisServiceType = value; NotifyPropertyChanged("IsVisServiceType"); }
        }
        #endregion
        #region -----    是否顯示工號     -----□

        private bool _IsShowStaffNo = true;
        /// <summary>
        /// 是否顯示工號
        /// </summary>
        public bool IsShowStaffNo
        {
            get { return _IsShowStaffNo; }
            set { _IsShowStaffNo = value; NotifyPropertyChanged("IsShowStaffNo"); }
        }

        private string _IsVisStaffNo;
        /// <summary>
        /// 是否顯示工號
        /// </summary>
        public string IsVisStaffNo
        {
          get { return _IsVisStaffNo; }
          set { _IsVisStaffNo = value; NotifyPropertyChanged("IsVisStaffNo"); }
        }
        #endregion
        #region -----    是否顯示推播編號     -----□

        private bool _IsShowPushNo = true;
        /// <summary>
        /// 是否顯示推播編號
        /// </summary>
        public bool IsShowPushNo
        {
            get { return _IsShowPushNo; }
            set { _IsShowPushNo = value; NotifyPropertyChanged("IsShowPushNo"); }
        }

        private string _IsVisPushNo;
        /// <summary>
        /// 是否顯示推播編號
        /// </summary>
        public string IsVisPushNo
        {
          get { return _IsVisPushNo; }
          set { _IsVisPushNo = value; NotifyPropertyChanged("IsVisPushNo"); }
        }
        #endregion
        #region -----    員工當前Text     -----□

        private string _SelectedTextStaff;
        /// <summary>
        /// 員工當前Text
        /// </summary>
        public string SelectedTextStaff
        {
            get { return _SelectedTextStaff; }
            set
            {
                _SelectedTextStaff = value;
                
                NotifyPropertyChanged("SelectedTextStaff");
            }
        }
        #endregion
        #region -----    推播編號當前Text     -----□

        private string _SelectedTextPush;
        /// <summary>
        /// 推播編號當前Text
        /// </summary>
        public string SelectedTextPush
        {
            get { return _SelectedTextPush; }
            set
            {
                _SelectedTextPush = value;
                
                NotifyPropertyChanged("SelectedTextPush");
            }
        }
        #endregion
        #region -----    是否顯示輸入鍵盤     -----□
        /// <summary>
        /// 是否顯示輸入鍵盤
        /// </summary>
        public string IsVisInput { get; } = "Collapsed";
        #endregion
        #region -----    是否顯示觸摸鍵盤     -----□
        /// <summary>
        /// 是否顯示觸摸鍵盤
        /// </summary>
        public string IsVisTouch { get; } = "Collapsed";
        #endregion
        #region -----    API     -----□

        private IBCA01Service _api;
        /// <summary>
        /// API
        /// </summary>
        private IBCA01Service api
        {
            get { return _api; }
            set { _api = value; }
        }
        #endregion
        #region -----    欲顯示的View     -----□

        private Views.SelectServiceTypeView _view;
        /// <summary>
        /// 欲顯示的View
        /// </summary>
        public Views.SelectServiceTypeView view
        {
            get { return _view; }
            set { _view = value; }
        }

        #endregion
        #region -----    OnClickSubmitCommand     -----□

        private DelegateCommand _OnClickSubmitCommand;
        /// <summary>
        /// 送出
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
          get { return _OnClickSubmitCommand; }
          set { _OnClickSubmitCommand = value; }
        }
        #endregion
        #region -----    OnSelectStaffNoCommand     -----□

        private DelegateCommand _OnSelectStaffNoCommand;
        public DelegateCommand OnSelectStaffNoCommand
        {
          get { return _OnSelectStaffNoCommand; }
          set { _OnSelectStaffNoCommand = value; }
        }

        #endregion
        #region -----    OnSelectPushNoCommand     -----□

        private DelegateCommand _OnSelectPushNoCommand;
        public DelegateCommand OnSelectPushNoCommand
        {
            get { return _OnSelectPushNoCommand; }
            set { _OnSelectPushNoCommand = value; }
        }

        #endregion
        #endregion

        #region ------------F I E L D-------------------

        private static SelectServiceTypeViewModel vm; //統一存取ViewModel
        #endregion

        #region ------------M E T H O D-------------------

        /// <summary>
        /// 建構子
        /// </summary>
        public SelectServiceTypeViewModel(Views.SelectServiceTypeView view)
        {
            vm = this;                                     //統一存取ViewModel
            api = new BCA01APIService();                   //實體Server
            FunctionAssembly = "Send.Business.SystemCode"; //功能程式Class包裹


            this.view = view;
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmitFunc);
            this.OnSelectStaffNoCommand = new DelegateCommand(o => OnSelectStaffNo(o as string));
            this.OnSelectPushNoCommand = new DelegateCommand(o => OnSelectPushNo(o as string));

            SourceWorkStatus = new ObservableCollection<WorkStatusViewModel>();
            SourceServiceType = new ObservableCollection<ServiceTypeViewModel>();
            SourceStaff = new ObservableCollection<StaffViewModel>();

            //這裡包含Command要用
            view.ViewModel = this;

            view.Loaded += (s, e) =>
            {
                #region 先用預設值
                List<StaffViewModel> tempList;
                tempList = new List<StaffViewModel>()
                {
                    new StaffViewModel()
                    {
                        StaffNo ="10308",
                        StaffName = "使用者1",
                        IsChecked = true,
                    },
                    new StaffViewModel()
                    {
                        StaffNo ="10309",
                        StaffName = "使用者22",
                        IsChecked = false,
                    },
                    new StaffViewModel()
                    {
                        StaffNo ="10310",
                        StaffName = "使用者33",
                        IsChecked = false,
                    },
                    new StaffViewModel()
                    {
                        StaffNo ="10311",
                        StaffName = "使用者44",
                        IsChecked = false,
                    },
                    new StaffViewModel()
                    {
                        StaffNo ="10312",
                        StaffName = "使用者5555",
                        IsChecked = false,
                    }
                };
                
                if (tempList.Any())
                {
                    tempList.First().IsChecked = true;
                    for (int i = 0; i < tempList.Count(); i++)
                        tempList[i].view = this.view;
                    foreach (var a in tempList)
                    {
                        SourceStaff.Add(a);
                    }
                }
                #endregion

                #region 再更新新的
                var tempMessageBlock = new MessageBlock
                {
                    TransNo = Guid.NewGuid().ToString("N"),
                    Token = UserData.BCA01APIToken,
                    ComputerCode = SourceData.ComputerCode,
                    DriverID = "1234",
                    UserID = "0000",
                    Parameters = new Dictionary<string, object>(),
                    Functions = new List<FunctionData>()
                        {
                            new FunctionData()
                            {
                                FunctionAssembly = FunctionAssembly,
                                FunctionName = "Send.Business.SystemCode.GetStaffNo",
                                Parameters = new Dictionary<string, string>()
                                    {
                                        {"@I_User_NO", UserData.LogInUserID },
                                        {"@Business_Type", "01" },
                                    }
                            },
                        }
                };

                try
                {
                    Loading(tempMessageBlock, api.BCA01Run, js =>
                    {
                        MessageBlock sHeader = JsonConvert.DeserializeObject<MessageBlock>(js);
                        if (sHeader.HasError)
                        {
                            ControlMessage.ShowExceptionMessage(sHeader, function: FunctionAssembly);
                            return;
                        }

                        var q = sHeader.OutputParameters["@O_Info"];
                        DataSet ds = JsonControl.GetObject<DataSet>(q.ToString());

                        BNUtils.Log("記錄檔.txt", "測試", JsonConvert.SerializeObject(sHeader.OutputParameters));

                        IsVisPushNo = "Collapsed";
                        IsShowPushNo = false;
                        IsVisStaffNo = "Collapsed";
                        IsShowStaffNo = false;
                        IsVisServiceType = "Collapsed";
                        IsShowServiceType = false;

                        if (ds.Tables[0].Rows.Count == 0)//未找到帳號
                        {
                            ControlMessage.AlertInfo("查無此工號請建立工號!");
                            return;
                        }
                        else //找到帳號
                        {
                            int idx = 0;
                            foreach (DataRow r1 in ds.Tables[0].Rows)
                            {
                                StaffViewModel staffViewModel = new StaffViewModel()
                                {
                                    StaffNo    = r1["STAFF_NO"].ToString(),
                                    StaffName  = r1["STAFF_NAME"].ToString(),
                                    IsChecked  = false,
                                };

                                bool check = false;
                                foreach (var staff in tempList) {
                                    if (staff.StaffNo == staffViewModel.StaffNo) { 
                                        check = true;
                                        break;
                                    }                                    
                                }
                                if (check) continue;

                                if (idx++ == 0) staffViewModel.IsChecked = true;

                                staffViewModel.view = this.view;
                                this.SourceStaff.Add(staffViewModel);
                            }

                            if (ds.Tables[1].Rows.Count == 0)
                            {
                                IsVisPushNo = "Collapsed";
                                IsShowPushNo = false;
                            }
                            else
                            {
                                IsVisPushNo = "Visible";
                                IsShowPushNo = true;
                            }

                            if (ds.Tables[2].Rows.Count == 0)
                            {
                                IsVisStaffNo = "Collapsed";
                                IsShowStaffNo = false;
                            }
                            else
                            {
                                IsVisStaffNo = "Visible";
                                IsShowStaffNo = true;
                            }
                        }
                    }, () => { }, functionTimeout: true);
                }
                catch (Exception ex)
                {
                    BNUtils.Log("記錄檔.txt", "EEError", "Error_LINE:１４２  " + "Error：" + JsonConvert.SerializeObject(ex));
                }
                #endregion
            };
        }

        /// <summary>
        /// 選擇推播編號
        /// </summary>
        /// <param name="d"></param>
        private void OnSelectPushNo(string d) { }

        /// <summary>
        /// 選擇工號
        /// </summary>
        /// <param name="d"></param>
        private void OnSelectStaffNo(string d) { }

        /// <summary>
        /// 送出
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickSubmitFunc(object obj)
        {
            BNUtils.Log("記錄檔.txt", "EEError", "event: " + (string)obj);

            if ((string)obj == "檢舉")
            {
                var workStatus = SourceWorkStatus.FirstOrDefault(t => t.IsChecked == true);
                if (workStatus == null)
                {
                    BNUtils.ShowMsgBox("請選擇工作狀態");
                    return;
                }

                var staff = this.SourceStaff.FirstOrDefault(t => t.IsChecked);
                if ((staff == null  && IsVisStaffNo == "Visible") || (IsVisStaffNo == "Visible" && String.IsNullOrEmpty(staff.StaffNo)))
                {
                    ControlMessage.AlertInfo("請輸入或選擇編號", () =>
                        {                            
                            if (IsVisServiceType == "Visible")
                            {
                              this.IsShowServiceType = true;
                              this.IsShowStaffNo = false;
                            }
                            else { return; }
                        }
                    );
                    return;
                }

                var service = this.SourceServiceType.FirstOrDefault(t => t.IsChecked);
                if ((service == null && IsVisServiceType == "Visible") || (IsVisServiceType == "Visible" && String.IsNullOrEmpty(service.Code)))
                {
                    ControlMessage.AlertInfo("請選擇班線", () => this.IsShowServiceType = false);
                    return;
                }

                var tempMessageBlock = new MessageBlock
                {
                    TransNo = Guid.NewGuid().ToString("N"),
                    Token = UserData.BCA01APIToken,
                    ComputerCode = SourceData.ComputerCode,
                    DriverID = "5001",
                    UserID = "0000",
                    Parameters = new Dictionary<string, object>(),
                    Functions = new List<FunctionData>()
                    {
                        new FunctionData()
                        {
                            FunctionAssembly = FunctionAssembly,
                            FunctionName = "Send.Business.SystemCode.InsertQuptonTrven",
                            Parameters = new Dictionary<string, string>()
                            {
                                {"@I_Machine_No",   SourceData.ComputerCode    },
                                {"@I_Work_State",   workStatus.WorkStatusCode  },
                                {"@I_DriverID",     UserData.LogInUserID       },
                                {"@I_User_NO",      staff.StaffNo              },
                                {"@I_Train_NO",     DefaultData.LogInTrainNo   },
                                {"@I_Type_ID",      service?.Code ?? ""        },
                            }
                        },
                    }
                };
                try
                {
                    Loading(tempMessageBlock, api.BCA01Run, js =>
                    {
                        MessageBlock sHeader = JsonConvert.DeserializeObject<MessageBlock>(js);
                        if (sHeader.HasError)
                        {
                            ControlMessage.ShowExceptionMessage(sHeader, function: FunctionAssembly);
                            return;
                        }
                        ControlMessage.AlertInfo("送出成功");
                        ControllerMain.SetFocusOwner();
                    }, () => { }, functionTimeout: true);
                }
                catch (Exception ex)
                {
                    BNUtils.Log("記錄檔.txt", "EEError", "Error_LINE:８９  " + "Error：" + JsonConvert.SerializeObject(ex));
                }
            }
            else if ((string)obj == "回饋")
            {
                var workStatus = SourceWorkStatus.FirstOrDefault(t => t.IsChecked == true);
                if (workStatus == null)
                {
                    BNUtils.ShowMsgBox("請選擇工作狀態");
                    return;
                }

                var staff = this.SourceStaff.FirstOrDefault(t => t.IsChecked);
                if ((staff == null && IsVisStaffNo == "Visible") || (IsVisStaffNo == "Visible" && String.IsNullOrEmpty(staff.StaffNo)))
                {
                    ControlMessage.AlertInfo("請輸入或選擇編號", () =>
                    {
                            if (IsVisServiceType == "Visible")
                            {
                                this.IsShowServiceType = true;
                                this.IsShowStaffNo = false;
                            }
                            else { return; }
                    }
                    );
                    return;
                }

                var service = this.SourceServiceType.FirstOrDefault(t => t.IsChecked);
                if ((service == null && IsVisServiceType == "Visible") || (IsVisServiceType == "Visible" && String.IsNullOrEmpty(service.Code)))
                {
                    ControlMessage.AlertInfo("請選擇班線", () => this.IsShowServiceType = false);
                    return;
                }

                var tempMessageBlock = new MessageBlock
                {
                    TransNo = Guid.NewGuid().ToString("N"),
                    Token = UserData.BCA01APIToken,
                    ComputerCode = SourceData.ComputerCode,
                    DriverID = "5001",
                    UserID = "0000",
                    Parameters = new Dictionary<string, object>(),
                    Functions = new List<FunctionData>()
                    {
                        new FunctionData()
                        {
                            FunctionAssembly = FunctionAssembly,
                            FunctionName = "Send.Business.SystemCode.InsertQuptonTrven",
                            Parameters = new Dictionary<string, string>()
                            {
                                {"@I_Machine_No",   SourceData.ComputerCode    },
                                {"@I_Work_State",   workStatus.WorkStatusCode  },
                                {"@I_DriverID",     UserData.LogInUserID       },
                                {"@I_User_NO",      staff.StaffNo              },
                                {"@I_Train_NO",     DefaultData.LogInTrainNo   },
                                {"@I_Type_ID",      service?.Code ?? ""        },
                            }
                        },
                    }
                };
                try
                {
                    Loading(tempMessageBlock, api.BCA01Run, js =>
                    {
                        MessageBlock sHeader = JsonConvert.DeserializeObject<MessageBlock>(js);
                        if (sHeader.HasError)
                        {
                            ControlMessage.ShowExceptionMessage(sHeader, function: FunctionAssembly);
                            return;
                        }
                        ControlMessage.AlertInfo("送出成功");
                        ControllerMain.SetFocusOwner();
                    }, () => { }, functionTimeout: true);
                }
                catch (Exception ex)
                {
                    BNUtils.Log("記錄檔.txt", "EEError", "Error_LINE:８９  " + "Error：" + JsonConvert.SerializeObject(ex));
                }
            }
            else if ((string)obj == "推播")
            {
                var workStatus = SourceWorkStatus.FirstOrDefault(t => t.IsChecked == true);
                if (workStatus == null)
                {
                    BNUtils.ShowMsgBox("請選擇工作狀態");
                    return;
                }

                var push = PushNo;
                if ((IsVisPushNo == "Visible") && (String.IsNullOrEmpty(push)))
                {
                    ControlMessage.AlertInfo("請輸入編號", () =>
                    {                                                    
                            if (IsVisServiceType == "Visible")
                            {
                                this.IsShowServiceType = true;
                                this.IsShowPushNo = false;
                            }
                            else { return; }
                    }
                    );
                    return;
                }

                var service = this.SourceServiceType.FirstOrDefault(t => t.IsChecked);
                if ((service == null && IsVisServiceType == "Visible") || (IsVisServiceType == "Visible" && String.IsNullOrEmpty(service.Code)))
                {
                    ControlMessage.AlertInfo("請選擇班線", () =>
                    {                        
                           if (IsVisPushNo == "Visible")
                           {
                              this.IsShowPushNo = true;
                              this.IsShowServiceType = false;
                           }
                           else { return; }
                    }
                    );
                    return;
                }

                var tempMessageBlock = new MessageBlock
                {
                    TransNo = Guid.NewGuid().ToString("N"),
                    Token = UserData.BCA01APIToken,
                    ComputerCode = SourceData.ComputerCode,
                    DriverID = "5001",
                    UserID = "0000",
                    Parameters = new Dictionary<string, object>(),
                    Functions = new List<FunctionData>()
                    {
                        new FunctionData()
                        {
                            FunctionAssembly = FunctionAssembly,
                            FunctionName = "Send.Business.SystemCode.InsertQuptonTrven",
                            Parameters = new Dictionary<string, string>()
                            {
                                {"@I_Machine_No",   SourceData.ComputerCode    },
                                {"@I_Work_State",   workStatus.WorkStatusCode  },
                                {"@I_DriverID",     UserData.LogInUserID       },
                                {"@I_User_NO",      push                       },
                                {"@I_Train_NO",     DefaultData.LogInTrainNo   },
                                {"@I_Type_ID",      service?.Code ?? ""        },
                            }
                        },
                    }
                };
                try
                {
                    Loading(tempMessageBlock, api.BCA01Run, js =>
                    {
                        MessageBlock sHeader = JsonConvert.DeserializeObject<MessageBlock>(js);
                        if (sHeader.HasError)
                        {
                            ControlMessage.ShowExceptionMessage(sHeader, function: FunctionAssembly);
                            return;
                        }
                        ControlMessage.AlertInfo("送出成功");
                        ControllerMain.SetFocusOwner();
                    }, () => { }, functionTimeout: true);
                }
                catch (Exception ex)
                {
                    BNUtils.Log("記錄檔.txt", "EEError", "Error_LINE:８９  " + "Error：" + JsonConvert.SerializeObject(ex));
                }
            }
            else if ((string)obj == "更新")
            {
                var workStatus = SourceWorkStatus.FirstOrDefault(t => t.IsChecked == true);
                if (workStatus == null)
                {
                    BNUtils.ShowMsgBox("請選擇工作狀態");
                    return;
                }

                var boarding = SourceServiceType.FirstOrDefault(t => t.IsChecked);
                if (boarding == null)
                {
                    BNUtils.ShowMsgBox("請選擇上客點");
                    return;
                }

                var tempMessageBlock = new MessageBlock
                {
                    TransNo = Guid.NewGuid().ToString("N"),
                    Token = UserData.BCA01APIToken,
                    ComputerCode = SourceData.ComputerCode,
                    DriverID = "5001",
                    UserID = "0000",
                    Parameters = new Dictionary<string, object>(),
                    Functions = new List<FunctionData>()
                    {
                        new FunctionData()
                        {
                            FunctionAssembly = FunctionAssembly,
                            FunctionName = "Send.Business.SystemCode.UpdateGetOnStationTrven",
                            Parameters = new Dictionary<string, string>()
                            {
                                {"@I_Machine_No",   SourceData.ComputerCode    },
                                {"@I_Work_State",   workStatus.WorkStatusName  },
                                {"@I_DriverID",     UserData.LogInUserID       },
                                {"@I_User_NO",      "10123"                    },
                                {"@I_Train_NO",     DefaultData.LogInTrainNo   },
                                {"@I_Type_ID",      boarding.Code              },
                            }
                        },
                    }
                };
                try
                {
                    Loading(tempMessageBlock, api.BCA01Run, js =>
                    {
                        MessageBlock sHeader = JsonConvert.DeserializeObject<MessageBlock>(js);
                        if (sHeader.HasError)
                        {
                            ControlMessage.ShowExceptionMessage(sHeader, function: FunctionAssembly);
                            return;
                        }
                        ControlMessage.AlertInfo("送出成功");
                        ControllerMain.SetFocusOwner();
                    }, () => { }, functionTimeout: true);
                }
                catch (Exception ex)
                {
                    BNUtils.Log("記錄檔.txt", "EEError", "Error_LINE:１９５  " + "Error：" + JsonConvert.SerializeObject(ex));
                }
            }
        }
        #endregion

        #region ------------E V E N T-------------------
        #endregion
    }
}
