/*
 * Backs a deposit screen for one room. The constructor stores the room details and the view, then
 * loads payment methods on a worker thread. The service builds the list from the view's
 * initPayList, and the result is handed to the UI dispatcher, where it replaces the bound
 * collection.
 */
using BBA01.IServices;
using BBA01.Services;
using DRAROTRA.ViewModels.Deposit;
using BBA01.Views;
using BBA01.Views.OpenRoom2;
using BN_Base.ViewModels;
using BN_Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;

namespace BBA01.ViewModels.KfMode
{
    public class KfDepositViewModel : BaseViewModel
    {

        /// <summary>
        /// Starts empty so bindings have a collection before loading finishes.
        /// </summary>
        public ObservableCollection<PaymethodViewModel> SourcePayMethod { get; set; } = new ObservableCollection<PaymethodViewModel>();//数据源

        public KfDepositView view { get; set; }
        public IBBA01Service bba01Service { get; set; }


        public string RoomId { get; set; }
        public string RoomUid { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }

        public KfDepositViewModel(KfDepositView view, string roomId, string roomUid, int type, string name)
        {
            this.view = view;
            this.RoomId = roomId;
            this.RoomUid = roomUid;
            this.Name = name;
            this.Type = type;
            bba01Service = new BBA01Service();
            LoadPayMethodData();
        }

        private void LoadPayMethodData()
        {
            // view.initPayList is read when this task runs, which may be after the constructor has
            // returned.
            Task.Factory.StartNew(() =>
            {
                //获取房台已经有的支付方式
                var roomPayMethods = view.initPayList;

                List<PaymethodViewModel> list = bba01Service.GetPaymethodAll(roomPayMethods);

                //更新界面
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // Replaced rather than filled, so a property change must be raised for
                    // bindings to see the new list.
                    this.SourcePayMethod = new ObservableCollection<PaymethodViewModel>(list);
                    OnPropertyChanged(nameof(SourcePayMethod));
                }));
            });
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            //设置message
            this.view.SetMessage(msg);

            //开始动画
            this.view.StartMessageAnimal();
        }


    }
}
