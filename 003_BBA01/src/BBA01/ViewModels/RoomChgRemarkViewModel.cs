/*
 * Edits a room's remark. The constructor creates a BBA01Service, loads the room detail by id, and
 * copies its room number and remark into bound properties. The submit command takes the remark
 * text as its parameter. If the parameter is missing, it shows a warning dialog. Otherwise it
 * re-syncs the room's tab in the CMD01 room list, calls the remark update, shows the remark
 * dialog, and then clears the main menu dialog content. Any exception thrown during submit is only
 * written to the client log.
 */
using BBA01.Models;
using BBA01.Views;
using BBA01.IServices;
using BN_Base.Commands;
using BN_Base.Logs;
using BN_Base.Utils;
using BN_Base.ViewModels;
using System;
using System.Resources;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BBA01.ViewModels
{
    public partial class RoomChgRemarkViewModel : BaseViewModel
    {
        private string roomNo;
        private string remark;
        private string roomId;
        private RoomDetailModel roomDetail;
        private IBBA01Service bba01Service1;

        /// <summary>
        /// 房间号
        /// </summary>
        public string RoomNo
        {
            get { return this.roomNo; }
            set { this.roomNo = value; OnPropertyChanged("RoomNo"); }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; OnPropertyChanged("Remark"); }
        }
        /// <summary>
        /// 房间ID
        /// </summary>
        public string RoomId
        {
            get { return this.roomId; }
            set { this.roomId = value; OnPropertyChanged("RoomId"); }
        }
        /// <summary>
        /// 房间详情
        /// </summary>
        public RoomDetailModel RoomDetail
        {
            get { return this.roomDetail; }
            set { this.roomDetail = value; OnPropertyChanged("RoomDetail"); }
        }
        /// <summary>
        ///  View
        /// </summary>
        public RoomChgRemarkView view
        {
            get;
            set;
        }
        /// <summary>
        ///  OnSubmitCommand
        /// </summary>
        public DelegateCommand OnSubmitCommand
        {
            get;
            set;
        }

        /// <summary>
        /// bba01Service
        /// </summary>
        public IBBA01Service bba01Service
        {
            get { return this.bba01Service1; }
            set { this.bba01Service1 = value; OnPropertyChanged("bba01Service"); }
        }

        /// <summary>
        ///  构造函数
        /// </summary>
        public RoomChgRemarkViewModel(RoomChgRemarkView view, string roomId)
        {
            this.view = view;
            this.RoomId = roomId;
            this.bba01Service = new Services.BBA01Service();

            //加截获事件
            this.OnSubmitCommand = new DelegateCommand(async (e) => {
                try
                {
                    // Any parameter that is not a string becomes null here and takes the warning
                    // path. An empty string passes through.
                    var remarkText = e as string;
                    if (remarkText == null)
                    {
                        ShowErrMsg("请填写备注！");
                    }
                    else {
                        var stype = this.RoomDetail.Res.SpaceS.Type;
                        // A null or empty space type only adds a 500 ms pause. If RoomDetail or
                        // its nested objects are null, this line throws and the catch below
                        // handles it.
                        if (string.IsNullOrEmpty(stype)) { await Task.Delay(500); }
                        recovery();
                        this.bba01Service.UpdateRoomRemarkAsync(this.RoomId, remarkText);
                        await ShowRemarkDailogAsync(remarkText);
                        // Runs only after the remark dialog task has completed.
                        this.AppGlobalInfo.MenuMainVM.DailogContent = null;
                    }
                }
                catch (Exception ex)
                {
                    // The user sees nothing here; the full exception text goes to the log.
                    ClinentLogs.WriteLogFile("\r\n　" + ex.ToString());
                }
            }, (e) => true);

            //房间详情: 房号与原备注
            this.RoomDetail = this.bba01Service.GetRoomDetailModelByRoomId(roomId);
            // If the service returns no detail, this throws inside the constructor.
            this.RoomNo = this.RoomDetail.roomNo;
            this.Remark = this.RoomDetail.remark;
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        public void ShowErrMsg(string msg)
        {
            // Replaces whatever dialog is currently shown with a single OK button warning. OK
            // hides the progress indicator and raises OperationDismissed.
            this.AppGlobalInfo.MenuMainVM.DailogContent = new MessageBoxDlg()
            {
                MessageWarningLabel = "警告",
                MessageStr = msg,
                MessageImageSource = "/DRAROTRA;component/Resources/Images/AlertDlg_Warning.png",
                MessageOkBtnStr = "确定",
                MessageCancelBtnStr = "",
                MessageCancelBtnIsVisible = false,
                MessageOkCommand = new DelegateCommand((obj) =>
                {
                    this.AppGlobalInfo.MenuMainVM.IsOpenProress = false;
                    this.AppGlobalInfo.OperationDismissed.Invoke();
                })
            };
        }
        
        /// <summary>
        /// 保留原始房态，避免数据库写入失败造成状态丢失
        /// </summary>
        private void recovery()
        {
            //本程序的房态在窗口关闭后重新读取
            if (this.AppGlobalInfo.CMD01ViewModel == null)
                return;
            // The selected room's position in allRooms picks which tab below is refreshed.
            var RoomModel = this.AppGlobalInfo.CMD01ViewModel.selectRoomModel;
            //获得界面原始标签信息
            var childItem1 = (AppGlobalInfo.CMD01ViewModel.View.RoomGrpList.Items[0] as ListViewItem).Content as StackPanel;
            var childItem2 = childItem1.Children[0] as Grid;
            var childItem3 = childItem2.Children[0] as Grid;
            var childItem4 = childItem3.Children[2] as Grid;
            //获得原始IndexalBorder标签集
            var indexalBorder = (childItem4.Children[0] as TabControl).Items[this.AppGlobalInfo.CMD01ViewModel.allRooms.IndexOf(RoomModel)] as TabItem;
            var aaa = indexalBorder.Header as DockPanel;
            // The third child of the tab header is the TextBlock whose edited values are pushed
            // back to their sources.
            var text = aaa.Children[2] as TextBlock;
            foreach (var binding in BindingOperations.GetSourceUpdatingBindings(text))
            {
                try
                {
                    binding.UpdateSource();
                }
                catch { }
            }
            // The colours are recomputed from the room status before the tab's bindings are
            // re-read below.
            this.AppGlobalInfo.roomColors = this.AppGlobalInfo.TaskMain.SetColorRoom(RoomModel.Status);
            foreach (var binding in BindingOperations.GetTargetUpdatingBindings(indexalBorder))
            {
                try
                {
                    // Pulls current source values into the tab item's bound properties.
                    binding.UpdateTarget();
                }
                catch { }
            }
        }
    }
}
