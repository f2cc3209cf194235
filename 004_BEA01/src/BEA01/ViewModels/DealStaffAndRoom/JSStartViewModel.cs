/*
 * Wraps one technician's service record so a view can show it and act on it. The constructor
 * copies the card number, room number, staff number, item name, end time and status out of the
 * record into private fields, and the read-only properties return those copies. It also builds
 * four button commands, each bound to a handler method. The cancel and end handlers pass the
 * record's order id to the parent view model, which does the actual work. Button visibility is
 * held in string flags that start as "0".
 */
using BEA01.Models.DealStaffAndRoom;
using BN_Base.Commands;
using BN_Base.ViewModels;
using MaterialDesignThemes.Wpf;
using System;

namespace BEA01.ViewModels.DealStaffAndRoom
{
    /// <summary>
    /// 技师上钟VM
    /// </summary>
    public class JSStaffViewModel : BaseViewModel
    {
        #region 初始化始化

        /// <summary>
        /// The staff record must not be null, because its members are read right away. The parent
        /// view model is stored so the cancel and end handlers can call it later.
        /// </summary>
        public JSStaffViewModel(DealStaffAndRoomViewModel viewModel, DealJSStaffModel staff)
        {
            this.viewModel = viewModel;
            this.model = staff;
            // These fields are assigned only here. The display properties therefore show the
            // values the record held at construction time, even if model is later replaced.
            this._CardNo = staff.cardNo;
            this._RoomNo = staff.roomNo;
            this._StaffNo = staff.staffNo;
            this._ItemName = staff.itemName;
            this._EndTime = staff.endTime;
            this._Status = staff.statusVal;

            // Holds this technician's pop-up messages. Each message stays on screen for 3000 ms,
            // or three seconds.
            SnackbarThree = new SnackbarMessageQueue(TimeSpan.FromMilliseconds(3000));

            // Each lambda passes the command parameter to its handler. The handlers shown here
            // never use that parameter.
            OnClickRefundServerCommand = new DelegateCommand((d) => RefundServer(d));
            OnClickYjServerCommand = new DelegateCommand((d) => YjServer(d));
            OnClickCancelServerCommand = new DelegateCommand((d) => CancelServer(d));
            OnClickEndServerCommand = new DelegateCommand((d) => EndServer(d));
        }
        #endregion

        #region 绑定字段

        /// <summary>
        /// Backs model. CancelServer and EndServer read orderId from it at click time, so assigning
        /// a new model changes which order those buttons act on.
        /// </summary>
        DealJSStaffModel _model;

        string _CardNo;
        string _RoomNo;
        string _StaffNo;
        string _ItemName;
        string _EndTime;
        string _Status;


        /// <summary>
        /// 是否显示鱼击购买服务按钮
        /// </summary>
        string _IsShowYjServer = "0";
        /// <summary>
        /// 是否显示加钟购买服务按钮
        /// </summary>
        string _IsShowEndServer = "0";
        /// <summary>
        /// 是否显示下钟购买服务按钮
        /// </summary>
        string _IsShowRefundServer = "0";
        /// <summary>
        /// 是否显示撤钟购买服务按钮
        /// </summary>
        string _IsShowCancelServer = "0";

        DelegateCommand _OnClickYjServerCommand;
        DelegateCommand _OnClickEndServerCommand;
        DelegateCommand _OnClickRefundServerCommand;
		DelegateCommand _OnClickCancelServerCommand;

		/// <summary>
		/// Backs viewModel, the parent that carries out the cancel and end actions.
		/// </summary>
		DealStaffAndRoomViewModel _viewModel;

        #endregion

        #region 绑定字段

        /// <summary>
        /// VM模型
        /// </summary>
        public DealJSStaffModel model
        { get { return _model; } set { _model = value; } }




        /// <summary>
        /// 会员卡号
        /// </summary>
        public string CardNo
        { get { return _CardNo; } }
        /// <summary>
        /// 房间号
        /// </summary>
        public string RoomNo
        { get { return _RoomNo; } }
        /// <summary>
        /// 技师编号
        /// </summary>
        public string StaffNo
        { get { return _StaffNo; } }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string ItemName
        { get { return _ItemName; } }
        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTime
        { get { return _EndTime; } }
        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        { get { return _Status; } }


        /// <summary>
        /// 是否显示鱼击购买服务按钮
        /// </summary>
        public string IsShowYjServer
        { get { return _IsShowYjServer; }set { _IsShowYjServer = value; } }
        /// <summary>
        /// 是否显示加钟购买服务按钮
        /// </summary>
        public string IsShowEndServer
        { get { return _IsShowEndServer; } set { _IsShowEndServer = value; } }
        /// <summary>
        /// 是否显示下钟购买服务按钮
        /// </summary>
        public string IsShowRefundServer
        { get { return _IsShowRefundServer; } set { _IsShowRefundServer = value; } }
        /// <summary>
        /// 是否显示撤钟购买服务按钮
        /// </summary>
        public string IsShowCancelServer
        { get { return _IsShowCancelServer; } set { _IsShowCancelServer = value; } }




        /// <summary>
        /// These commands are exposed for binding from the view and are created once, in the
        /// constructor.
        /// </summary>
        public DelegateCommand OnClickYjServerCommand
        { get { return _OnClickYjServerCommand; }  set { _OnClickYjServerCommand = value; } }
        public DelegateCommand OnClickEndServerCommand
        { get { return _OnClickEndServerCommand; } set { _OnClickEndServerCommand = value; } }  
        public DelegateCommand OnClickRefundServerCommand
        { get { return _OnClickRefundServerCommand; } set { _OnClickRefundServerCommand = value; } }
        public DelegateCommand OnClickCancelServerCommand
        { get { return _OnClickCancelServerCommand; } set { _OnClickCancelServerCommand = value; } }

        /// <summary>
        /// Handlers dereference this parent without a null check, so it must be set before any
        /// cancel or end button is clicked.
        /// </summary>
        public DealStaffAndRoomViewModel viewModel
        { get { return _viewModel; } set { _viewModel = value; } }

        #endregion

        #region 事件

        async void RefundServer(object d)
        {
            
        }

        /// <summary>
        /// 鱼击指定
        /// </summary>
        async void YjServer(object d)
        {
            

        }

        /// <summary>
        /// 撤钟指定
        /// </summary>
        async void CancelServer(object d)
        {
            // Cancelling is left entirely to the parent, keyed only by the order id.
            viewModel.CancelServer(model.orderId);

        }

        /// <summary>
        /// Runs when OnClickEndServerCommand executes.
        /// </summary>
        async void EndServer(object d)
        {
            // Works like CancelServer: the parent ends the service for the order id read from
            // model at the time of the click.
            viewModel.EndServer(model.orderId);

        }

        #endregion


        /// <summary>
        /// 本技师的提示
        /// </summary>
        public SnackbarMessageQueue SnackbarThree { get; set; }
    }
}
