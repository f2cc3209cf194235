/*
 * Backs a staff search window. The constructor keeps the view, the title and a new BEA01Service.
 * initStaff checks the keyword and queries the service with it and two null arguments. On a null
 * or empty result it shows a message and closes the window; otherwise it wraps each returned
 * StaffSearchModel in an unchecked StaffViewModel and replaces SourceStaff. selectStaffExec passes
 * the first checked row to the view, sets the confirmed-close flag and closes. All messages appear
 * on the view's staffSearchSnackbar.
 */
using BN_Base.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using BEA01.Views;
using BEA01.Iservices;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;
using BEA01;
using BEA01.Models.BillOperatorModel;

namespace BCA01.ViewModels.SearchStaff
{
    public partial class StaffSearchViewModel : BaseViewModel
    {
        private ObservableCollection<StaffViewModel> _sourceStaff;           //员工数据集合
        private string title;                                                //窗口标题

        #region ---------------------------属性---------------------------
        /// <summary>
        /// The setter raises a change notification, so assigning a new collection makes the bound
        /// list display the new rows.
        /// </summary>
        public ObservableCollection<StaffViewModel> SourceStaff { get => _sourceStaff; set { _sourceStaff = value; this.NotifyPropertyChanged("SourceStaff"); } }
        public string Title { get => title; set => title = value; }
        private IBEA01Service bea01Service { get; set; }
        public StaffSearchView view { get; set; }
        #endregion ---------------------------属性---------------------------
        public StaffSearchViewModel(StaffSearchView view, string title)
        {
            this.view = view;
            this.title = title;
            this.bea01Service = new BEA01Service();
        }

        #region ---------------------------事件操作---------------------------
        /// <summary>
        /// 搜索员工信息
        /// </summary>
        /// <param name="d">搜索关键字</param>
        private void initStaff(string d)
        {

            // Null and "" are rejected here, but a keyword of only spaces passes through to the
            // service.
            if (string.IsNullOrEmpty(d))
            {
                this.ShowErrMsg("请输入搜索关键字");
                return;
            }
            var staffList = bea01Service.SearchStaffList(d, null, null);
            // Here the window closes without setting selStaff or isCloseAsTrue on the view.
            if (staffList == null || staffList.Count <= 0)
            {
                this.ShowErrMsg("查询结果为空");
                view.OnCloseWindow();
                return;
            }
            // The rows are built in a separate collection and then assigned once, which raises a
            // single SourceStaff notification.
            ObservableCollection<StaffViewModel> sourceStaff = new ObservableCollection<StaffViewModel>();
            staffList.ForEach(n =>
            {
                sourceStaff.Add(new StaffViewModel
                {
                    staffModel = n,
                    IsChecked = false
                });
            });
            this.SourceStaff = sourceStaff;
        }
        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg)
        {
            // Turning the snackbar off and clearing any local Template before turning it on again
            // re-activates it, even when it is already showing.
            view.staffSearchSnackbar.IsActive = false;
            view.staffSearchSnackbar.ClearValue(ContentControl.TemplateProperty);
            view.staffSearchSnackbar.IsActive = true;
            view.staffSearchSnackbar.Message.Content = msg;
        }
        /// <summary>
        /// OK
        /// </summary>
        private void selectStaffExec()
        {
            // The ?. operator yields null when no search has filled SourceStaff, so that case
            // gives the same prompt. If several rows are checked, the first one wins.
            var selectStaff = this.SourceStaff?.FirstOrDefault(o=>o.IsChecked);
            if(selectStaff == null)
            {
                this.ShowErrMsg("请选择人员");
                return;
            }
            // selStaff and the flag are set before the close, so whoever opened the window can
            // read them once it has closed.
            this.view.selStaff = selectStaff;
            this.view.isCloseAsTrue = true;
            this.view.OnCloseWindow();
        }
        #endregion ---------------------------事件操作---------------------------
    }
}
