/*
 * Backs a room operation-log query screen. The constructor builds the three commands, remembers
 * the view and the room id and uid, creates the BBA01 service, and fills the record-type list with
 * a leading 00/全部 entry followed by the codes the service returns for type RoomLog. The submit
 * command fetches all logs for the room from the service. It then narrows them step by step using
 * values read straight from the view's controls (operator id, record type, authoriser id and two
 * date-time bounds) and hands the result to DataGrid2. The two select commands make a text box
 * editable and clear it, together with the matching id and name properties.
 */
using System;
using System.Collections.Generic;
using BN_Base.ViewModels;
using BN_Base.Commands;
using BBA01.Models;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using MessageBoxDlg;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DRAROTRA;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 病房操作记录的viewMode
    /// </summary>
    public class KfRoomLogViewModel :BaseViewModel
    {
        #region 字段
        /// <summary>
        /// Replaced with a new collection by ExecutSql after each query rather than edited in
        /// place.
        /// </summary>
        private ObservableCollection<KfRoomLogModel> _sourceRrsLog = new ObservableCollection<KfRoomLogModel>();
        private ObservableCollection<SysCodeModel> _sourceOperCode = new ObservableCollection<SysCodeModel>();
        /// <summary>
        /// Starts as an empty SysCodeModel rather than null. ExecutSql takes the record type from
        /// the combo box's SelectedItem, not from this property.
        /// </summary>
        private SysCodeModel _selectOperCode = new SysCodeModel();
        private string _operId;
        private string _operatorName;
        private string _authId;
        private string _authName;
        private string _startDate;
        private string _endDate;
        private string _roomNo;
        private string _isVisRoomNo;
        /// <summary>
        /// Typed view reference. ExecutSql reads its text boxes, combo box, date pickers and grid
        /// directly instead of the bound properties.
        /// </summary>
        private Views.OpenRoom2.KfRoomLogView _view;
        private string _roomId;
        private string _roomUid;

        /// <summary>
        /// Created in the constructor as a Services.BBA01Service. It supplies both the record-type
        /// codes and the log list.
        /// </summary>
        private IServices.IBBA01Service _bba01Service;
        #endregion 字段

        #region 属性
        /// <summary>
        /// 源数据
        /// </summary>
        public ObservableCollection<KfRoomLogModel> SourceRoomLog
        {
            get { return _sourceRrsLog; }
            set { _sourceRrsLog = value; }
        }
        /// <summary>
        /// 功能Code 下拉列表
        /// </summary>
        public ObservableCollection<SysCodeModel> SourceOperCode
        {
            get { return _sourceOperCode; }
            set { _sourceOperCode = value; }
        }
        /// <summary>
        /// 选中的操作
        /// </summary>
        public SysCodeModel SelectOperCode
        {
            get { return _selectOperCode; }
            set { _selectOperCode = value; }
        }
        /// <summary>
        /// 操作工号
        /// </summary>
        public string OperId
        {
            get
            {
                return _operId;
            }

            set
            {
                _operId = value;
            }
        }
        /// <summary>
        /// 操作者名称
        /// </summary>
        public string OperatorName
        {
            get
            {
                return _operatorName;
            }

            set
            {
                _operatorName = value;
            }
        }
        /// <summary>
        /// 授权工号
        /// </summary>
        public string AuthId
        {
            get
            {
                return _authId;
            }

            set
            {
                _authId = value;
            }
        }
        /// <summary>
        /// 授权者名称
        /// </summary>
        public string AuthName
        {
            get
            {
                return _authName;
            }

            set
            {
                _authName = value;
            }
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartDate
        {
            get
            {
                return _startDate;
            }

            set
            {
                _startDate = value;
            }
        }
        /// <summary>
        /// 开始结束
        /// </summary>
        public string EndDate
        {
            get
            {
                return _endDate;
            }

            set
            {
                _endDate = value;
            }
        }
        /// <summary>
        /// 病房名称
        /// </summary>
        public string RoomNo
        {
            get { return _roomNo; }
            set { _roomNo = value; }
        }
        /// <summary>
        /// 病房名称是否可选择
        /// </summary>
        public string IsVisRoomNo
        {
            get { return _isVisRoomNo; }
            set { _isVisRoomNo = value; }
        }
        /// <summary>
        /// 操作日志界面
        /// </summary>
        public Views.OpenRoom2.KfRoomLogView view
        {
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// 病房Id
        /// </summary>
        public string RoomId
        {
            get { return _roomId; }
            set { _roomId = value; }
        }
        /// <summary>
        /// 病房Uid
        /// </summary>
        public string RoomUid
        {
            get { return _roomUid; }
            set { _roomUid = value; }
        }


        /// <summary>
        /// Bba01接口服务
        /// </summary>
        public IServices.IBBA01Service bba01Service
        {
            get { return _bba01Service; }
            set { _bba01Service = value; }
        }
        #endregion 属性

        #region 构造函数
        /// <summary>
        /// InitData runs first, so the commands exist before the service is created. GetSysCode is
        /// called during construction, and a null code list leaves only the 全部 entry.
        /// </summary>
        public KfRoomLogViewModel(Views.OpenRoom2.KfRoomLogView view,string roomId,string roomUid)
        {
            InitData();
            _view = view;
            _roomId = roomId;
            _roomUid = roomUid;
            _bba01Service = new Services.BBA01Service();
            // Added before the service codes so that it is the first item. ExecutSql treats
            // SelectedIndex 0 as the broad filter over a fixed set of record types.
            _sourceOperCode.Add(new SysCodeModel { code = "00", vals = "全部" });
            foreach (var code in _bba01Service.GetSysCode(new { type = "RoomLog" }) ?? new List<SysCodeModel>())
            {
                _sourceOperCode.Add(code);
            }
        }

        #endregion 构造函数

        #region 命令
        private DelegateCommand _OnSelectOperatorCommand;
        public DelegateCommand OnSelectOperatorCommand
        {
            get { return _OnSelectOperatorCommand; }
            set { _OnSelectOperatorCommand = value; }
        }
        private DelegateCommand _OnSelectAuthCommand;
        public DelegateCommand OnSelectAuthCommand
        {
            get { return _OnSelectAuthCommand; }
            set { _OnSelectAuthCommand = value; }
        }

        private DelegateCommand _OnClickSubmitCommand;
        public DelegateCommand OnClickSubmitCommand
        {
            get { return _OnClickSubmitCommand; }
            set { _OnClickSubmitCommand = value; }
        }

        #endregion 命令

        #region 方法

        /// <summary>
        /// Maps the commands to their handlers: OnSelectOperatorCommand runs HasGoneFullScreen,
        /// OnSelectAuthCommand runs DisplayBasicInfo and OnClickSubmitCommand runs ExecutSql.
        /// </summary>
        private void InitData()
        {
            _OnSelectOperatorCommand = new DelegateCommand(HasGoneFullScreen);
            _OnSelectAuthCommand = new DelegateCommand(DisplayBasicInfo);
            _OnClickSubmitCommand = new DelegateCommand(ExecutSql);
        }

        /// <summary>
        /// 选择操作工号
        /// </summary>
        /// <param name="param"></param>
        private void HasGoneFullScreen(object param)
        {
            // The command parameter must be a TextBox. Any other object leaves txt null, and the
            // next line then throws.
            TextBox txt = param as TextBox;
            txt.IsReadOnly = false;
            txt.Text = "";
            // Clears the stored operator id and name. ExecutSql filters on the text box content,
            // not on these properties.
            OperId = "";
            OperatorName = "";

            txt.Text = "";


        }

        /// <summary>
        /// 选择授权工号
        /// </summary>
        /// <param name="param"></param>
        private void DisplayBasicInfo(object param)
        {
            // Same pattern as the operator handler, applied to the authoriser text box and the
            // AuthId and AuthName properties.
            TextBox txt = param as TextBox;
            txt.IsReadOnly = false;
            txt.Text = "";
            AuthId = "";
            AuthName = "";
            

        }
        private async void ExecutSql(object e)
        {
            try
            {
                // The grid is emptied first, so an early return or an exception leaves it blank
                // instead of showing the previous result.
                view.DataGrid2.ItemsSource = null;
                // A room must be chosen before any query runs. The service is not called when
                // RoomId is empty.
                if (RoomId == "")
                {
                    ShowErrMsg("请选择病房");
                    return;
                }
                // Fetches all logs for the room id and uid in one call. A null result becomes an
                // empty list, so every later filter works on an empty sequence instead of null.
                List<KfRoomLogModel> lstRoomLogs = bba01Service.KfGetRoomChgLogList(new { roomId = RoomId, roomUid = RoomUid }) ?? new List<KfRoomLogModel>();
                // These locals shadow the OperId and AuthId properties, so the filters below
                // capture the text box contents, not the property values.
                string OperId=view.txtOperId.Text;//操作工号
                string AuthId=view.txtAuth.Text;//授权工号

                // Checked before any filtering so the cast below has an item to work on. The cast
                // still requires that item to be a SysCodeModel.
                if (view.cboRecordType.SelectedItem == null)
                {
                    ShowErrMsg("操作记录类型不能为空");
                    return;
                }

                SysCodeModel sysModel = (SysCodeModel)view.cboRecordType.SelectedItem;

                // Keeps only rows whose RoomId equals the requested one. The uid is not checked
                // again here.
                lstRoomLogs = lstRoomLogs.Where(c => c.RoomId == RoomId).ToList();//根据病房进行过滤
                // An empty operator box means no operator filter. Otherwise the match is exact and
                // case-sensitive.
                if (view.txtOperId.Text != "")
                {
                    lstRoomLogs = lstRoomLogs.Where(c => c.OperId == OperId).ToList();//根据操作工号进行过滤
                }

                // Codes 09, 11 and 13 skip record-type filtering altogether, so choosing one of
                // them keeps rows of every record type.
                if ((sysModel.code != "09") && (sysModel.code != "11") && (sysModel.code != "13"))//过滤操作记录类型
                {
                    // A specific entry keeps only rows with exactly that code. Index 0 takes the
                    // else branch instead.
                    if (view.cboRecordType.SelectedIndex != 0)
                    {
                        lstRoomLogs = lstRoomLogs.Where(c => c.RecordType == sysModel.code).ToList();
                    }
                    else
                    {
                        // Index 0 does not mean every type. It keeps only rows whose RecordType is
                        // one of these eight codes; for example, a row with 09 or 11 is dropped.
                        List<string> lstRecordType = new List<string>() { "02", "07", "08", "10", "12", "13", "14", "15" };
                        lstRoomLogs = lstRoomLogs.Where(c => c.RecordType == lstRecordType[0] || c.RecordType == lstRecordType[1]
                            || c.RecordType == lstRecordType[2] || c.RecordType == lstRecordType[3]
                             || c.RecordType == lstRecordType[4] || c.RecordType == lstRecordType[5]
                              || c.RecordType == lstRecordType[6] || c.RecordType == lstRecordType[7]

                            ).ToList();

                    }

                }

                // Exact match on the authoriser id, applied only when the box is not empty.
                if (view.txtAuth.Text != "")
                {

                    lstRoomLogs = lstRoomLogs.Where(c => c.AuthId == AuthId).ToList();//根据授权工号进行过滤
                }


                // Start bound: the picked date plus the stfirst value is formatted as a 14-digit
                // yyyyMMddHHmmss string. Rows are kept when OperTime compares equal or greater,
                // and for digit strings of the same length this order follows time order.
                if (view.dpfirst.SelectedDate != null)
                {
                    string sDate = String.Format("{0:yyyyMMddHHmmss}", view.dpfirst.SelectedDate + view.stfirst.Value);

                    lstRoomLogs = lstRoomLogs.Where(c => string.Compare(c.OperTime, sDate)>=0).ToList();//根据开始日期
                }

                // The end bound works the same way, keeping rows whose OperTime compares at or
                // before eDate.
                if (view.dpSecond.SelectedDate != null)
                {
                    string eDate = String.Format("{0:yyyyMMddHHmmss}", view.dpSecond.SelectedDate + view.stSecond.Value);

                    lstRoomLogs = lstRoomLogs.Where(c => string.Compare(c.OperTime, eDate)<=0).ToList();//根据日期进行过滤
                }

                // When both bounds are set, the rows are filtered once more with 00 appended to
                // each OperTime and then sorted newest first. With only one bound or neither, the
                // list keeps the order the service returned.
                if (view.dpfirst.SelectedDate != null && view.dpSecond.SelectedDate != null)
                {
                    string sDate = String.Format("{0:yyyyMMddHHmmss}", view.dpfirst.SelectedDate + view.stfirst.Value);
                    string eDate = String.Format("{0:yyyyMMddHHmmss}", view.dpSecond.SelectedDate + view.stSecond.Value);


                    // A row is kept when OperTime plus 00 is neither before sDate nor after eDate,
                    // which means it lies in the closed range between the two bounds.
                    var q1 = from c in lstRoomLogs
                             where !(string.Compare(c.OperTime + "00", sDate) < 0
                             || string.Compare(c.OperTime + "00", eDate) > 0)
                             orderby c.OperTime descending
                             select c;
                    lstRoomLogs = q1.ToList();
                }


                // SourceRoomLog gets a fresh collection holding the same rows, while the grid is
                // bound directly to the filtered list.
                SourceRoomLog = new ObservableCollection<KfRoomLogModel>(lstRoomLogs);
                view.DataGrid2.ItemsSource = null;
                view.DataGrid2.ItemsSource = lstRoomLogs;

            }
            catch (Exception ex)
            {
                // Any failure is logged with its full text, and the user sees the generic message
                // from ErrMessageNoCode. The grid stays empty from the first step.
                Authentication.WriteLog(ex.ToString());
                ShowErrMsg(ErrMessageNoCode.AuthErrMessage);
            }




        }



        /// <summary>
        /// Shows a modal OK box titled 温馨提示. ShowDialog blocks until it is closed, so ExecutSql
        /// returns only after the user dismisses it.
        /// </summary>
        public void ShowErrMsg(string msg)
        {
            MsgBox msg2 = new MsgBox("温馨提示", msg, MessageButtonType.OK);
            msg2.ShowDialog();
        }
        /// <summary>
        /// 判断字符串是否为空
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsEmpty(string str)
        {

            // Null, empty and whitespace-only strings all count as empty. For example, "  " trims
            // to "" and returns true, while " a " returns false.
            if (str == null)
            {
                return true;
            }
            else
            {
                if (str.Trim() == "")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }



        #endregion 方法

    }
}
