/*
 * Groups the staff of one type for the ShowMode2 board. The constructor reads the type name and id
 * from the first staff record. It wraps each record in a JSStaffViewModel that gets this group as
 * its parent and the board's bda01Service. The wrapped staff are added to SourceJsStaff on the UI
 * dispatcher, and ChildStaffs and UserControlModel expose the same collection and board under
 * other names. CurrentStaff holds the selected staff. StaffCallDetail is a separate plain holder
 * for a total call count string, with no change notification.
 */
using BDA01.Methods;
using BDA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BDA01.ViewModels.ShowMode2
{
    //极速合规员类型
    public class JsTypeViewModel : BaseViewModel
    {
        #region SourceJsStaff
        /// <summary>
        /// 极速合规员源
        /// </summary>
        private ObservableCollection<JSStaffViewModel> _SourceJsStaff;
        /// <summary>
        /// 极速合规员源
        /// </summary>
        public ObservableCollection<JSStaffViewModel> SourceJsStaff
        {
            get { return this._SourceJsStaff; }
            set
            {
                this._SourceJsStaff = value;
                RaisePropertyChanged();
            }
        }
        #endregion
        #region TypeID
        /// <summary>
        /// 类型ID
        /// </summary>
        private string _TypeID;
        /// <summary>
        /// 类型ID
        /// </summary>
        public string TypeId
        {
            get { return this._TypeID; }
            set
            {
                this._TypeID = value;
                RaisePropertyChanged();
            }
        }
        #endregion
        #region TypeName
        /// <summary>
        /// 类型名称
        /// </summary>
        private string _typeName;
        /// <summary>
        /// 类型名称
        /// </summary>
        public string TypeName
        {
            get { return this._typeName; }
            set
            {
                this._typeName = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region 背景色
        private string _BackColor;
        /// <summary>
        /// 背景色
        /// </summary>
        public string BackColor
        {
            get { return this._BackColor; }
            set
            {
                this._BackColor = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region CurrentStaff
        private JSStaffViewModel _CurrentStaff;
        /// <summary>
        /// 选中的钟工
        /// </summary>
        public JSStaffViewModel CurrentStaff
        {
            get { return this._CurrentStaff; }
            set
            {
                this._CurrentStaff = value;
                // The newly selected staff is asked to raise BackColor again, so views bound to
                // its colour read it anew. The ?. operator skips this when the selection is set to
                // null, and only the new value is notified.
                value?.RaisePropertyChanged("BackColor");
                RaisePropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// 所在的看板 (JSStaffViewModel 由此找到看板)
        /// </summary>
        public object UserControlModel => viewModel;

        /// <summary>
        /// 本工种的钟工 (SourceJsStaff)
        /// </summary>
        public ObservableCollection<JSStaffViewModel> ChildStaffs => SourceJsStaff;

        #region viewModel
        private ShowMode2ViewModel _viewModel;

        public ShowMode2ViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; RaisePropertyChanged(); }
        }
        #endregion
        /// <summary>  
        /// 构造方法  
        /// </summary>  
        /// <param name="staffList"></param>  
        public JsTypeViewModel(ShowMode2ViewModel viewModel, List<JSStaffInfoModel> staffList)
        {
            this.viewModel = viewModel;
            // The type name and id come only from the first record; the other records' type fields
            // are not read. An empty list throws ArgumentOutOfRangeException here.
            TypeName = staffList[0].JSStaff.TypeName;
            TypeId = staffList[0].JSStaff.TypeID;
            SourceJsStaff = new ObservableCollection<JSStaffViewModel>();
            List<JSStaffViewModel> list = new List<JSStaffViewModel>();
            foreach (var item in staffList)
            {
                // Each staff item receives this group as its parent, the same object whose
                // UserControlModel returns the board.
                JSStaffViewModel v_JSStaffViewModel = new JSStaffViewModel(this, item);
                // The board's service is assigned after construction, so it is not yet set from
                // here while the JSStaffViewModel constructor runs.
                v_JSStaffViewModel.bda01Service = viewModel.bda01Service;
                list.Add(v_JSStaffViewModel);
            }

            // Invoke runs synchronously on the UI thread and waits for it. The bound collection is
            // therefore changed on its owning thread and is complete, in input order, when the
            // constructor returns.
            App.Current.Dispatcher.Invoke((Action)(() =>
            {
                foreach (var item in list)
                {
                    SourceJsStaff.Add(item);
                }
            }));
        }
    }


    //合规员调用详细情况
    public class StaffCallDetail
    {
        #region TaffCall
        /// <summary>
        /// 总调用次数
        /// </summary>
        private string _StaffCall;
        /// <summary>
        /// 总调用次数
        /// </summary>
        public string StaffCall
        {
            get { return this._StaffCall; }
            set
            {
                // The value is stored as given. Unlike the view models above, this class raises no
                // change notification, so a bound view is not told of updates.
                this._StaffCall = value;
            }
        }
        #endregion
    }
}
