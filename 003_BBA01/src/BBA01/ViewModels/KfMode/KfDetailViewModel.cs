/*
 * Drives the room detail page for one room uid. On construction it loads the rooms sharing that
 * room synchronously, up to 100 of them. It then starts an asynchronous load of the detail for the
 * first of those rooms, and stores the result as SelectDetail, linked back here through
 * ParentDetail. Three check flags, all true at start, decide which info sections each room view
 * model shows, and OnSelectCheck reapplies them to every room. ClearOrderDeposit blocks on a
 * service call and reports failure in a message box. ShowErrMsg writes a message straight into
 * named controls of the view.
 */
using BBA01.Views.OpenRoom2;
using BCA01.Models;
using MessageBoxDlg;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 开房详情页面 DataContext
    /// </summary>
    public partial class KfDetailViewModel : BN_Base.ViewModels.BaseViewModel
    {
        #region Properties

        private double totalDeposit;

        /// <summary>
        /// 押金金额
        /// </summary>
        public double TotalDeposit
        {
            set { totalDeposit = value; }
            get { return totalDeposit; }
        }

        private double totalConsume;

        /// <summary>
        /// 消费金额
        /// </summary>
        public double TotalConsume
        {
            set { totalConsume = value; }
            get { return totalConsume; }
        }

        /// <summary>
        /// Section filters read by MakingVisiableBySelect. Their setters raise no change
        /// notification, so new values take effect only when OnSelectCheck runs.
        /// </summary>
        private bool isOnStayChecked;
        private bool isOnCreditChecked;
        private bool isLeaveChecked;

        /// <summary>
        /// Assigned a new collection by every GetUnionRoomList call, and stays null in the
        /// designer.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<KfDRoomViewModel> sourceRoomList;
        
        private KfDetailInfoViewModel selectDetail;

        private string snakeBackColor;

        private KfDRoomViewModel selectRoom;

        private string isVisSrcInfo;

        private string isVisEditSrcInfo;

        private string isVisEditSelectMember;

        private string isVisEditSelectCredit;

        private string isVisEditSelectAgency;

        private string selectRoomUid;

        private BN_Base.Commands.DelegateCommand onSelectCheckCommand;

        /// <summary>
        /// Created in the constructor. Both loads and ClearOrderDeposit call this field directly.
        /// </summary>
        private IServices.IBBA01Service service;

        public bool IsOnStayChecked
        {
            set { isOnStayChecked = value; }
            get { return isOnStayChecked; }
        }

        public bool IsOnCreditChecked
        {
            set { isOnCreditChecked = value; }
            get { return isOnCreditChecked; }
        }

        public bool IsLeaveChecked
        {
            set { isLeaveChecked = value; }
            get { return isLeaveChecked; }
        }


        public ObservableCollection<KfDRoomViewModel> SourceRoomList
        {
            set { sourceRoomList = value; }
            get { return sourceRoomList; }
        }

        public KfDetailInfoViewModel SelectDetail
        {
            set { selectDetail = value; }
            get { return selectDetail; }
        }

        /// <summary>
        /// 房间对应客户来源 标记背景
        /// </summary>
        public string SnakeBackColor
        {
            set { snakeBackColor = value; }
            get { return snakeBackColor; }
        }

        public KfDRoomViewModel SelectRoom
        {
            set { selectRoom = value; }
            get { return selectRoom; }
        }

        /// <summary>
        /// /// 选择来源信息区域是否可见 
        /// </summary>
        public string IsVisSrcInfo
        {
            set { isVisSrcInfo = value; }
            get { return isVisSrcInfo; }
        }

        /// <summary>
        /// /// 编辑选择来源信息区域是否可见 
        /// </summary>
        public string IsVisEditSrcInfo
        {
            set { isVisEditSrcInfo = value; }
            get { return isVisEditSrcInfo; }
        }

        public string IsVisEditSelectMember
        {
            set { isVisEditSelectMember = value; }
            get { return isVisEditSelectMember; }
        }

        public string IsVisEditSelectCredit
        {
            set { isVisEditSelectCredit = value; }
            get { return isVisEditSelectCredit; }
        }

        public string IsVisEditSelectAgency
        {
            set { isVisEditSelectAgency = value; }
            get { return isVisEditSelectAgency; }
        }

        public string SelectRoomUid
        {
            set { selectRoomUid = value; }
            get { return selectRoomUid; }
        }



        public BN_Base.Commands.DelegateCommand OnSelectCheckCommand
        {
            set { onSelectCheckCommand = value; }
            get { return onSelectCheckCommand; }
        }


        public IServices.IBBA01Service bba01Service
        {
            set { service = value; }
            get { return service; }
        }

        public KfDetailView view
        {
            set;
            get;
        }

        public string RoomUid
        {
            set;
            get;
        }

        #endregion

        #region Construct

        /// <summary>
        /// The order matters. The command and service must exist before the loads run, and
        /// GetRoomDetail reads the list that GetUnionRoomList has just built.
        /// </summary>
        public KfDetailViewModel(KfDetailView view, string roomUid)
        {
            this.view = view;

            RoomUid = roomUid;

            OnSelectCheckCommand = new BN_Base.Commands.DelegateCommand(OnSelectCheck);

            bba01Service = new Services.BBA01Service();

            IsOnStayChecked = true;
            IsOnCreditChecked = true;
            IsLeaveChecked = true;
            // In the designer both service calls are skipped, leaving SourceRoomList null and
            // SelectDetail unset.
            if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                GetUnionRoomList();

                GetRoomDetail();
            }

            IsVisSrcInfo = "Visible";

            // RefreshCommand comes from the base view model and runs last, after the visibility
            // string has been set.
            RefreshCommand.Execute(null);
        }

        #endregion
        #region Method

        private void RefreshRoomVisibility()
        {
            // If any flag is set, each room gets sections added or removed flag by flag. For
            // example, with only IsLeaveChecked true, LeaveInfo is added and the other two are
            // removed. With no flag set, all three are removed.
            if (IsOnStayChecked || IsOnCreditChecked || IsLeaveChecked)
            {
                foreach (var item in SourceRoomList)
                {
                    MakingVisiableBySelect(item);
                }
            }
            else
            {
                foreach (var item in SourceRoomList)
                {
                    MakingVisiableAll(item);
                }
            }
        }

        #region Data

        /// <summary>
        /// 获取合住房间
        /// </summary>
        public void GetUnionRoomList()
        {
            // A fresh collection is assigned on each call, so rooms from an earlier call are
            // dropped even when this query fails.
            SourceRoomList = new ObservableCollection<KfDRoomViewModel>();

            // Only the first page of 100 rooms, in ascending order, is requested. Union rooms
            // beyond that page are not loaded.
            var dmsg = new
            {
                RoomUid = RoomUid,
                PageIndex = 1,
                PageSize = 100,
                IsAsc = true
            };

            var task = Task.Run(() =>
            {
                var resp = service.KfGetUnionRooms(dmsg);
                return resp;
            });

            // Wait blocks the caller until the service returns. An exception thrown by the service
            // surfaces here wrapped in an AggregateException.
            task.Wait();

            var reply = task.Result;

            // A null reply, a null roomList and an empty list all count as failure and show the
            // same message.
            var dataResp = reply?.roomList;

            if (dataResp != null && dataResp.Count > 0)
            {
                foreach (var item in dataResp)
                {
                    SourceRoomList.Add(new KfDRoomViewModel(this, item));
                }
            }
            else
            {
                MsgBox.ShowOK("查询合住房间失败");
            }
        }

        /// <summary>
        /// 查询房间状态
        /// </summary>
        public void OnSelectCheck(object obj)
        {
            RefreshRoomVisibility();
        }

        public void GetRoomDetail()
        {
            if (SourceRoomList != null && SourceRoomList.Count > 0)
            {
                // Only the first union room's uid is used, not this view model's RoomUid. An empty
                // uid skips the request without a message.
                var roomUid = SourceRoomList[0].model.roomUid;

                if (!string.IsNullOrEmpty(roomUid))
                {
                    var reqInfo = new { RoomUid = roomUid };

                    Task.Run(() => service.KfGetRoomDetailByUid(reqInfo))
                    .ContinueWith((t) =>
                    {
                        // A faulted task yields null, so a failed query leaves SelectDetail
                        // unchanged and shows nothing.
                        var reply = t.Exception == null ? t.Result : null;

                        var dataResp = reply;

                        if (dataResp != null)
                        {
                            SelectDetail = new KfDetailInfoViewModel(dataResp);
                            SelectDetail.ParentDetail = this;
                            // The SelectDetail setter does not notify, so the change is raised
                            // here for the bound view.
                            OnPropertyChanged(nameof(SelectDetail));
                        }
                    }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
        }

        /// <summary>
        /// 清除预留房平台室态
        /// </summary>
        /// <param name="ids">订单号</param>
        /// <param name="roomUids">房间号</param>
        /// <returns>是否成功</returns>
        public bool ClearOrderDeposit(List<string> ids, List<string> roomUids)
        {
            var result = false;

            // Order ids are joined with commas, so ["A","B"] becomes "A,B", while room uids are
            // sent as a list.
            var info = new { OrderId = string.Join(",", ids), RoomUids = roomUids };

            var task = Task.Run(() =>
            {
                // Any exception is turned into its message text, and null stands for success.
                try { service.KfClearOrderDeposit(info); return (string)null; }
                catch (System.Exception ex) { return ex.Message; }
            });

            task.Wait();

            var replyData = task.Result;

            var dataResp = replyData;

            // The result is true only when the service call threw nothing. Otherwise the exception
            // message is shown and false is returned.
            if (dataResp == null)
            {
                result = true;
            }
            else
            {
                MsgBox.ShowOK(dataResp);
            }

            return result;
        }

        #endregion

        #region view

        /// <summary>
        /// With flg true the text is red, otherwise black. Each call also collapses the credit grid
        /// and shows the detail button.
        /// </summary>
        public void ShowErrMsg(string msg, bool flg = false)
        {
            view.myMsg.Text = msg;
            view.grdMsg.Visibility = Visibility.Visible;
            view.myMsg.Foreground = new SolidColorBrush(flg ? Colors.Red : Colors.Black);
            view.grdCredit.Visibility = Visibility.Collapsed;

            view.btnDetail.Visibility = Visibility.Visible;
        }

        #endregion

        /// <summary>
        /// Each flag adds or removes its own named section independently, so repeating the call
        /// with the same flags gives the same result.
        /// </summary>
        private void MakingVisiableBySelect(KfDRoomViewModel roomModel)
        {
            if (IsOnStayChecked)
            {
                roomModel.AddVisibility("OnStayInfo");
            }
            else
            {
                roomModel.RemoveVisibility("OnStayInfo");
            }

            if (IsOnCreditChecked)
            {
                roomModel.AddVisibility("OnCreditInfo");
            }
            else
            {
                roomModel.RemoveVisibility("OnCreditInfo");
            }

            if (IsLeaveChecked)
            {
                roomModel.AddVisibility("LeaveInfo");
            }
            else
            {
                roomModel.RemoveVisibility("LeaveInfo");
            }
        }

        /// <summary>
        /// Removes all three sections whatever the flags are. RefreshRoomVisibility uses it when
        /// every flag is off.
        /// </summary>
        private void MakingVisiableAll(KfDRoomViewModel roomModel)
        {
            roomModel.RemoveVisibility("OnStayInfo");
            roomModel.RemoveVisibility("OnCreditInfo");
            roomModel.RemoveVisibility("LeaveInfo");
        }

        #endregion
    }
}
