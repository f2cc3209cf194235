/*
 * Builds the rows of a position detail view from detail records and puts them in an observable
 * collection for binding. The constructor wraps each JsPoistionDetailModel in a JsPositionStaffVM
 * and passes the same staffId to every row, so each row decides its own visibility. It then adds
 * all rows to SStaffList on the UI dispatcher. WorkTypeName and BackColor are plain notifying
 * properties that the constructor leaves unset.
 */
using BDA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Documents;
 

namespace BDA01.ViewModels.JsPosition
{
    public class JsPositionDetailVM : BaseViewModel
    {
        #region WorkTypeName
        /// <summary>
        /// 布控名称
        /// </summary>
        private string _WorkTypeName;
        /// <summary>
        /// 布控名称
        /// </summary>
        public string WorkTypeName
        {
            get { return this._WorkTypeName; }
            set
            {
                this._WorkTypeName = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region BackColor
        /// <summary>
        /// 颜色
        /// </summary>
        private string _BackColor;
        /// <summary>
        /// 颜色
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

        #region SStaffList
        /// <summary>
        /// 合规员列表
        /// </summary>
        private ObservableCollection<JsPositionStaffVM> _SStaffList;
        /// <summary>
        /// 合规员列表
        /// </summary>
        public ObservableCollection<JsPositionStaffVM> SStaffList
        {
            get { return this._SStaffList; }
            set
            {
                this._SStaffList = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        /// <summary>  
        /// 构造方法  
        /// </summary>  
        /// <param name="list"></param>  
        public JsPositionDetailVM(List<JsPoistionDetailModel> list, string staffId) 
        {
            // The empty collection is created first, so the dispatched delegate below has a
            // collection to fill.
            SStaffList = new ObservableCollection<JsPositionStaffVM>();
            // Rows are built into a plain list outside the dispatcher call. The dispatched
            // delegate only appends them, in the same order as the input list. A null list throws
            // at the foreach.
            List<JsPositionStaffVM> vm = new List<JsPositionStaffVM>();
            foreach (var item in list)
            {
                JsPositionStaffVM model = new JsPositionStaffVM(item, staffId);
                vm.Add(model);
            }

            // Dispatcher.Invoke runs the delegate on the UI thread and blocks until it finishes.
            // The collection the view binds to is therefore changed on the thread that owns it,
            // and it is full when the constructor returns.
            App.Current.Dispatcher.Invoke((Action)(() =>
            {
                foreach (var item in vm)
                {
                    SStaffList.Add(item);
                }
            }));

        }
    }
}
