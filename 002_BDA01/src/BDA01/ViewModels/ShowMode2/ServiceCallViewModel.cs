/*
 * Backs a service-call screen with two commands that send the model's callId, roomNo and staffNo
 * to the parent view model's bda01Service, one to serve dishes and one to cancel the call. Each
 * command shows a busy indicator, runs the service call on a worker thread, then hides the
 * indicator and executes the parent's CommandBack. If an exception is thrown, the indicator is
 * hidden and its message is shown in an error box, and no back navigation happens.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BDA01.Models;
using BN_Base.Commands;
using Utility.Tool.Controls.Util;

namespace BDA01.ViewModels.ShowMode2
{
    public class ServiceCallViewModel
    {
        ServiceCallModel _model;
        public ServiceCallModel model
        {
            get { return _model; }
            set { _model = value; }
        }

        ShowMode2ViewModel _vm;
        public ShowMode2ViewModel vm
        {
            get { return _vm; }
            set { _vm = value; }
        }

        public DelegateCommand OnClickFinishCommand { get; set; }

        public DelegateCommand OnCancelCallCommand { get; set; }

        public ServiceCallViewModel(ShowMode2ViewModel vm, ServiceCallModel model)
        {
            this.vm = vm;
            this.model = model;
            // The finish command is always executable through its o => true predicate.
            OnClickFinishCommand = new DelegateCommand(OnClickFinish, o => true);
            OnCancelCallCommand = new DelegateCommand(OnCancelCall);
        }



        /// <summary>
        /// Nothing awaits this async void method, so failures are handled in its own catch.
        /// </summary>
        private async void OnClickFinish(object o)
        {
            try
            {
                BN_Base.AppUpdater.Instance.ShowBusy("请稍等...");
                await Task.Run(() =>
                {
                    // The model's fields are read when the worker thread runs the lambda, so the
                    // values sent are the ones current at that moment.
                    vm.bda01Service.ServeDishes(new { callId = model.callId, roomNo = model.roomNo, staffNo = model.staffNo });
                });
                BN_Base.AppUpdater.Instance.HideBusy();
                vm.CommandBack.Execute(null);
               
            }
            catch (Exception ex)
            {
                BN_Base.AppUpdater.Instance.HideBusy();
                await MessageBoxEx.ShowErrorAsync(ex.Message);
            }
        }


        private async void OnCancelCall(object o)
        {
            try
            {
                BN_Base.AppUpdater.Instance.ShowBusy("请稍等...");
                await Task.Run(() =>
                {
                    vm.bda01Service.CancelCall(new { callId = model.callId, roomNo = model.roomNo, staffNo = model.staffNo });
                });
                BN_Base.AppUpdater.Instance.HideBusy();
                vm.CommandBack.Execute(null);
            }
            catch (Exception ex)
            {
                BN_Base.AppUpdater.Instance.HideBusy();
                await MessageBoxEx.ShowErrorAsync(ex.Message);
            }
        }

    }
}
