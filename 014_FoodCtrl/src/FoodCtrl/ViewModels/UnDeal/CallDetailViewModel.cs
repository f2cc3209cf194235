/*
 * Wraps one undealt call record for display and completes every call the user has ticked, across
 * all rooms. OnClickFinish gathers ticked calls from each room in the owning UnDealViewModel and
 * sends one CompleteCall request per call, all at once. Once every request finishes, it moves
 * those calls into FoodCtrlData.Instance.DealCallList, drops rooms left with no calls and
 * reselects a room in UnDealView. It then shows a confirmation dialog. The tick state lives on the
 * model object, which the room list and this wrapper share.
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
    public class CallDetailViewModel : BaseViewModel
    {
        #region ----------------<全局变量>----------------
        /// <summary>
        /// The wrapped call record; IsChecked and OnClickFinish read it, so it must be set before
        /// either is used.
        /// </summary>
        public UnDealCallModel model
        {
            get;
            set;
        }

        /// <summary>
        /// Reads and writes model.IsChecked directly, so a tick survives when
        /// RoomCallViewModel.OnClickRoom rebuilds wrappers around the same model objects.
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
        /// The room this row belongs to; its own viewModel supplies the room list, the service and
        /// the message queue used in OnClickFinish.
        /// </summary>
        public RoomCallViewModel viewModel
        {
            get;
            set;
        }

        #endregion

        #region ----------------<构造/析构>----------------

        public CallDetailViewModel(RoomCallViewModel viewModel, UnDealCallModel model)
        {
            this.model = model;
            this.viewModel = viewModel;
            this.OnClickFinishCommand = new DelegateCommand(this.OnClickFinish);
        }
        #endregion
        #region----------------<函数>------------------
        #region[完成]
        /// <summary>
        /// Command handler; a null command parameter makes it return without doing anything.
        /// </summary>
        public async void OnClickFinish(object obj)
        {
            if (obj == null)
                return;
            // Only this row's model gets Status "Deal", and it is set before the ticked-call
            // check, so it changes even when nothing is ticked.
            this.model.Status = "Deal";
            List<UnDealCallModel> checkList = new List<UnDealCallModel>();
            // Scans every room, not just this row's room, so ticked calls in other rooms are
            // completed too.
            foreach (var rModel in this.viewModel.viewModel.SourceRoomCallList)
            {
                foreach (var callModel in rModel.SourceCallList)
                {
                    if (callModel.IsChecked)
                    {
                        checkList.Add(callModel.model);
                    }
                }
            }
            // With nothing ticked, a prompt is queued and no service call is made.
            if (checkList.Count == 0)
            {
                this.viewModel.viewModel.MessageQueue.Enqueue("请勾选要完成的呼叫");
                return;
            }
            // The first ticked call in room-list order supplies the room number shown in the
            // dialog.
            UnDealCallModel tempModel = checkList[0];
            List<Task<Dictionary<string, object>>> listTask = new List<Task<Dictionary<string, object>>>();
            for (int i = 0; i < checkList.Count; i++)
            {
                // Only the last request gets "1" and all earlier ones get "0"; with three ticked
                // calls the flags are "0", "0", "1". Every task is started before any is awaited,
                // so the requests run concurrently.
                listTask.Add(this.viewModel.viewModel.foodCtrlService.CompleteCall(checkList[i].Id, i < checkList.Count - 1 ? "0" : "1", false));
            }
            // If any request faults, the await rethrows and the local lists below are left
            // unchanged.
            await Task.WhenAll(listTask);
            List<object> tempList = new List<object>();
            foreach (var rModel in this.viewModel.viewModel.SourceRoomCallList)
            {
                // Walks backwards so RemoveAt never shifts an index that has not been visited yet.
                for (int i = rModel.SourceCallList.Count - 1; i >= 0; i--) {
                    if (rModel.SourceCallList[i].IsChecked)
                    {
                        var bModel = rModel.SourceCallList[i];
                        if (bModel != null)
                        {
                            rModel.SourceCallList.RemoveAt(i);
                            FoodCtrlData.Instance.DealCallList.Add(bModel.model);
                        }
                    }
                }
                // Empty rooms are collected here and removed after the loop, because changing
                // SourceRoomCallList while foreach enumerates it would throw.
                if (rModel.SourceCallList.Count == 0)
                {
                    tempList.Add(rModel);
                }
            }
            foreach (var rModel in tempList)
            {
                this.viewModel.viewModel.SourceRoomCallList.Remove(rModel as RoomCallViewModel);
            }


            // The grid is refreshed only when it currently shows a room. When no rooms remain, the
            // log list is cleared but the grid keeps its old context.
            var cModel = UnDealView.Instance.gridCallLists.study_DataContext as RoomCallViewModel;
            if (cModel != null)
            {
                UnDealView.Instance.listLog.ItemsSource = null;
                if (this.viewModel.viewModel.SourceRoomCallList.Count > 0)
                {
                    UnDealView.Instance.gridCallLists.study_DataContext = this.viewModel.viewModel.SourceRoomCallList[0];
                    if (cModel == this.viewModel.viewModel.SourceRoomCallList[0])
                        this.viewModel.viewModel.SourceRoomCallList[0].OnClickRoomCommand.Execute(null);
                    (UnDealView.Instance.gridCallLists.study_DataContext as RoomCallViewModel).OnClickRoomCommand.Execute(null);
                }
            }

            // The dialog reads label, room number (only if known), then OK, and the method ends
            // only after the dialog closes.
            var view = new RepeatCustomView();
            view.RepeatCustomText.Children.Add(new TextBlock() { Text = TextDealUtils.ReplaceData("紧急呼叫"), Style = System.Windows.Application.Current.Resources["Global_TextBlock_Style_Black"] as Style, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment = System.Windows.VerticalAlignment.Center, Opacity = 0.85, FontSize = 15 });
            // A null room number, or one whose text is empty, leaves out the orange room line.
            if (tempModel != null && tempModel.RoomNumber != null && !string.IsNullOrEmpty(tempModel.RoomNumber.ToString()))
            {
                view.RepeatCustomText.Children.Add(new TextBlock { Text = TextDealUtils.ReplaceData($"房间[{tempModel.RoomNumber.ToString()}]："), Style = System.Windows.Application.Current.Resources["Global_TextBlock_Style_Orange"] as Style, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment = System.Windows.VerticalAlignment.Center, Opacity = 0.85, FontSize = 15, FontWeight = System.Windows.FontWeights.ExtraBold });
            }
            view.RepeatCustomText.Children.Add(new TextBlock() { Text = TextDealUtils.ReplaceData($@"OK"), Style = System.Windows.Application.Current.Resources["Global_TextBlock_Style_Black"] as Style, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment = System.Windows.VerticalAlignment.Center, Opacity = 0.85, FontSize = 15 });
            await Repositories.Base.DialogHost.Show(view);
        }
        #endregion
        #endregion
    }
}
