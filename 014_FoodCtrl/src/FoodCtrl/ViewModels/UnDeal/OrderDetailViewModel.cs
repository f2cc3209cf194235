/*
 * Wraps one undealt order item and completes every ticked item in the room list it belongs to.
 * OnClickFinish collects ticked items from each room in the owning RoomOrderViewModel's
 * SourceRoomOrderList and sends one CompleteOrder request per item, all at once. Once every
 * request finishes, it moves those items into FoodCtrlData.Instance.DealOrderList, removes rooms
 * left with no items and reselects a room in UnDealView's order grid. It then shows a dialog
 * naming the first item. The tick state lives on the model object, which the room list and this
 * wrapper share.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using FoodCtrl.Classes;
using FoodCtrl.IServices;
using BN_Base.Commands;
using BN_Base.ViewModels;
using FoodCtrl.ViewModels;
using FoodCtrl.Models;
using FoodCtrl.Utils;
using FoodCtrl.Views;

namespace FoodCtrl.ViewModels.UnDeal
{
    public class OrderDetailViewModel : BaseViewModel
    {
        #region ----------------<全局变量>----------------
        /// <summary>
        /// The wrapped order item; IsChecked and OnClickFinish read it, so it must be set before
        /// either is used.
        /// </summary>
        public UnDealOrderModel model
        {
            get;
            set;
        }

        /// <summary>
        /// Passes straight through to model.IsChecked, so the tick belongs to the shared model
        /// object rather than to this wrapper.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this.model.IsChecked;
            }
            set
            {
                this.model.IsChecked = value;
            }
        }

        public DelegateCommand OnClickFinishCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Supplies SourceRoomOrderList for collecting and removing items, and through its own
        /// viewModel the message queue and order service.
        /// </summary>
        public RoomOrderViewModel viewModel
        {
            get;
            set;
        }

        #endregion

        #region ----------------<构造/析构>----------------
        public OrderDetailViewModel(RoomOrderViewModel viewModel, UnDealOrderModel model)
        {
            this.model = model;
            this.viewModel = viewModel;
            this.OnClickFinishCommand = new DelegateCommand(this.OnClickFinish);
        }
        #endregion
        #region ----------------<函数>----------------
        #region[完成]
        /// <summary>
        /// 完成
        /// </summary>
        /// <param name="obj"></param>
        public async void OnClickFinish(object obj)
        {
            // A null command parameter ends the method before any state changes.
            if (obj == null)
                return;
            List<object> tempList = new List<object>();
            // Only this row's model is marked "Deal", before the ticked-item check runs, so it
            // changes even when nothing is ticked.
            this.model.Status = "Deal";
            List<UnDealOrderModel> checkList = new List<UnDealOrderModel>();
            // Ticked items come from every room in this owner's list, not only the room holding
            // this row.
            foreach (var rModel in this.viewModel.SourceRoomOrderList)
            {
                foreach (var orderModel in rModel.OrderSourceOrderList)
                {
                    if (orderModel.IsChecked)
                    {
                        checkList.Add(orderModel);
                    }
                }
            }
            // With nothing ticked, a prompt is queued and no service call is made.
            if (checkList.Count == 0)
            {
                this.viewModel.viewModel.MessageQueue.Enqueue("请勾选要完成的菜品");
                return;
            }
            // The first ticked item in room-list order is the one named in the confirmation
            // dialog.
            UnDealOrderModel tempModel = checkList[0];
            List<Task<Dictionary<string, object>>> listTask = new List<Task<Dictionary<string, object>>>();
            for (int i = 0; i < checkList.Count; i++)
            {
                // The last request gets "1" and every earlier one "0"; two ticked items give "0"
                // then "1". All requests start before the single await below.
                listTask.Add(this.viewModel.viewModel.foodCtrlService.CompleteOrder(checkList[i].Id, i < checkList.Count - 1 ? "0" : "1", false));
            }
            // A faulted request rethrows here, so no item is moved or removed locally.
            await Task.WhenAll(listTask);
            foreach (var rModel in this.viewModel.SourceRoomOrderList)
            {
                // Iterating from the end keeps RemoveAt from skipping the element that slides into
                // the removed slot.
                for (int i = rModel.OrderSourceOrderList.Count - 1; i >= 0; i--)
                {
                    if (rModel.OrderSourceOrderList[i].IsChecked)
                    {
                        var bModel = rModel.OrderSourceOrderList[i];
                        if (bModel != null)
                        {
                            rModel.OrderSourceOrderList.RemoveAt(i);
                            FoodCtrlData.Instance.DealOrderList.Add(bModel);
                        }
                    }
                }
                // Empty rooms are remembered and removed after the loop, since changing
                // SourceRoomOrderList inside its own foreach would throw.
                if (rModel.OrderSourceOrderList.Count == 0)
                {
                    tempList.Add(rModel);
                }
            }
            foreach (var rModel in tempList)
            {
                this.viewModel.SourceRoomOrderList.Remove(rModel as RoomOrderViewModel);
            }

            // The grid is refreshed only when it already shows a room. When rooms remain, the
            // first one becomes the grid's context and its table command runs.
            var cModel = UnDealView.Instance.gridOrderLists.study_DataContext as RoomOrderViewModel;
            if (cModel != null)
            {
                UnDealView.Instance.listLog.ItemsSource = null;
                if (this.viewModel.SourceRoomOrderList.Count > 0)
                {
                    UnDealView.Instance.gridOrderLists.study_DataContext = this.viewModel.SourceRoomOrderList[0];
                    if (cModel == this.viewModel.SourceRoomOrderList[0])
                        this.viewModel.SourceRoomOrderList[0].OnClickTableCommand.Execute(null);
                    (UnDealView.Instance.gridOrderLists.study_DataContext as RoomOrderViewModel).OnClickTableCommand.Execute(null);
                }
            }

            // The dialog stacks a label, the item's "Name-Title" line when a name is present, and
            // OK; the method finishes when the dialog closes.
            var view = new RepeatCustomView();
            view.RepeatCustomText.Children.Add(new TextBlock() { Text = TextDealUtils.ReplaceData("订单菜品"), Style = System.Windows.Application.Current.Resources["Global_TextBlock_Style_Black_Bold"] as Style, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment = System.Windows.VerticalAlignment.Center, Opacity = 0.85, FontSize = 17 });
            if (tempModel != null && tempModel.Name != null && !string.IsNullOrEmpty(tempModel.Name.ToString()))
            {
                // Unlike the two surrounding lines, this text is not passed through
                // TextDealUtils.ReplaceData, and a null Title gives an empty part after the dash.
                view.RepeatCustomText.Children.Add(new TextBlock { Text = $@"{tempModel.Name.ToString()}-{tempModel.Title}", Style = System.Windows.Application.Current.Resources["Global_TextBlock_Style_Orange"] as Style, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment = System.Windows.VerticalAlignment.Center, Opacity = 0.85, FontSize = 20, FontWeight = System.Windows.FontWeights.ExtraBold });
            }
            view.RepeatCustomText.Children.Add(new TextBlock() { Text = TextDealUtils.ReplaceData($@"OK"), Style = System.Windows.Application.Current.Resources["Global_TextBlock_Style_Black_Bold"] as Style, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment = System.Windows.VerticalAlignment.Center, Opacity = 0.85, FontSize = 17 });
            await Repositories.Base.DialogHost.Show(view);
        }
        #endregion
        #endregion
    }
}
