/*
 * Represents one selectable date in a date list that belongs to a parent view model, which it
 * reaches only through dynamic member lookup. When the date is clicked, every entry in the
 * parent's DateList is unchecked and this one is checked. The parent's texts and both data
 * collections are then cleared, and the reservations for this date are queried on a background
 * task. The results go into the parent's AppointWeekDateData only if this date is still the
 * checked one.
 */
using BN_Base.Commands;
using System;
using System.Collections.Generic;

namespace BN_Base.ViewModels.JsAppoint
{
    /// <summary>
    /// 预约页面向右滑动时的 view model
    /// </summary>
    public partial class AppointDateViewModel : BaseViewModel
    {
        /// <summary>
        /// 真实的时间
        /// </summary>
        private string _date;

        /// <summary>
        /// 是否默认选择最近几天
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// 日期点击事件
        /// </summary>
        private DelegateCommand _onDateClickedCommand;

        /// <summary>
        /// Parent view model, typed as object and used through dynamic, so it must expose DateList,
        /// OrgId, ActivationText, DowntrodText, AddUpData and AppointWeekDateData. A missing member
        /// only fails when a date is clicked.
        /// </summary>
        private object _viewModel;

        /// <summary>
        /// 日期
        /// </summary>
        public string Date
        {
            get { return _date; }
            set
            {
                _date = value;
                OnPropertyChanged("Date");
            }
        }

        /// <summary>
        /// 选中状态
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// 日期点击事件
        /// </summary>
        public DelegateCommand OnDateClickedCommand
        {
            get { return _onDateClickedCommand; }
            set
            {
                _onDateClickedCommand = value;
                OnPropertyChanged("OnDateClickedCommand");
            }
        }

        public object viewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                OnPropertyChanged("viewModel");
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AppointDateViewModel(object viewModel, string date)
        {
            this.viewModel = viewModel;
            this.Date = date;
            // Starts unchecked, so no date is selected until one is clicked.
            this.IsChecked = false;
            // The can-execute delegate always returns true, so the date stays clickable even when
            // it is already checked.
            OnDateClickedCommand = new DelegateCommand(OnDateClicked, 
                delegate (object o)
                {
                    return true;
                });
        }

        /// <summary>
        /// 当其中某个日期被点击后，该model将会对view进行更新
        /// </summary>
        public async void OnDateClicked(object obj)
        {
            dynamic vm = viewModel;
            // Unchecking every sibling before checking this one keeps at most one date checked, as
            // long as each selection goes through this method.
            foreach (AppointDateViewModel item in vm.DateList)
            {
                if (item.IsChecked)
                    item.IsChecked = false;
            }
            IsChecked = true;

            // 加载数据
            vm.ActivationText = string.Empty;
            vm.DowntrodText = string.Empty;
            vm.AddUpData.Clear();
            vm.AppointWeekDateData.Clear();

            // 该日的预约单
            IServices.IBNBaseService service = Ioc.Container.Instance.Resolve<IServices.IBNBaseService>();
            // Task.Run keeps the service call off the calling thread, and the method resumes here
            // once the query finishes.
            List<Model.JsAppoint.JsAppointModel> datas = await System.Threading.Tasks.Task.Run(() => service.GetReserveList(new
            {
                orgId = vm.OrgId,
                date = Date
            }));
            // Drops results that came back too late: if date A is clicked and then date B before
            // A's query returns, B's click unchecks A, so A returns here without writing.
            if (!IsChecked)
                return;
            // Cleared again because the list may have been filled while the query was running.
            vm.AppointWeekDateData.Clear();
            // A null result is treated as an empty list, so the collection is simply left empty.
            foreach (var data in datas ?? new List<Model.JsAppoint.JsAppointModel>())
            {
                vm.AppointWeekDateData.Add(data);
            }
        }
    }
}
