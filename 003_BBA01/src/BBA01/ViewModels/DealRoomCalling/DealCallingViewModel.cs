/*
 * Backs a dialog that lists the pending calls for one room and lets the user handle them one at a
 * time or all together. GetCallingDetail loads the room's calls from the service into
 * SourceCallingItem, one CallingViewModel per distinct ID, and closes the view when the load fails
 * or yields nothing. DealCallingService sends one call ID to the service, shows the outcome in a
 * message box and, on either of two recognised replies, reloads the list through the UI
 * dispatcher. DealAllCalling runs DealCallingService for each listed call whose cont text contains
 * 房务员, on a worker thread with the progress flag set around it.
 */
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BBA01.ViewModels.DealRoomCalling;
using BBA01.Views;
using BN_Base.Commands;
using BN_Base.Model;
using BN_Base.ViewModels;
using BN_Utils;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace BBA01.ViewModels.DealRoomCalling
{
    public class DealCallingViewModel : BaseViewModel
    {
        #region Properties

        private ObservableCollection<CallingViewModel> _sourceCallingItem;//来电房间列表
        public ObservableCollection<CallingViewModel> SourceCallingItem
        {
            get => this._sourceCallingItem;
            set => this._sourceCallingItem = value;
        }
        private IBBA01Service bBA02Service { get; set; }
        private DealCallingView _view;

        private DelegateCommand _OnClickDealAllCommand;
        public DelegateCommand OnClickDealAllCommand
        {
            get => _OnClickDealAllCommand;
            set => _OnClickDealAllCommand = value;
        }

        private bool _isShowProgress = false;
        private object _progressDialog;
        private string _RoomNo = null;
        private string _RoomId = null;

        public bool IsShowProgress
        {
            get => _isShowProgress;
            set => _isShowProgress = value;
        }
        public object ProgressDialog
        {
            get => _progressDialog;
            set => _progressDialog = value;
        }
        public string RoomNo
        {
            get { return _RoomNo; }
            set { _RoomNo = value; }
        }
        public string RoomId
        {
            get { return _RoomId; }
            set { _RoomId = value; }
        }
        public DealCallingView view
        {
            get { return _view; }
            set { _view = value; }
        }
        #endregion

        #region Ctors
        /// <summary>
        /// RoomId is the key every later reload passes to GetCallingDetail, while RoomNo is only
        /// stored.
        /// </summary>
        public DealCallingViewModel(DealCallingView view, string roomNo, string roomId)
        {
            this._sourceCallingItem = new ObservableCollection<CallingViewModel>();
            this.bBA02Service = new BBA01Service();
            this._OnClickDealAllCommand = new DelegateCommand(this.DealAllCalling);
            this.view = view;
            this.RoomNo = roomNo;
            this.RoomId = roomId;
        }
        /// <summary>
        /// The bulk loop runs on a thread-pool thread so the UI stays responsive, and
        /// IsShowProgress is set for its duration.
        /// </summary>
        private async void DealAllCalling(object e)
        {
            this.IsShowProgress = true;
            await Task.Run(() => this.DealAllCalling());
            this.IsShowProgress = false;
        }
        #endregion
        /// <summary>
        /// 查询来电房间
        /// </summary>
        public void GetCallingDetail(string roomId)
        {
            // The request is a dynamic object with a single RoomId member, and the response Data
            // is enumerated dynamically, so each item must carry every field copied below.
            dynamic Param = new DynamicModel();
            Param.RoomId = roomId;
            ResponseResult respons = bBA02Service.GetRoomCallingDetail((object)Param);
            if (respons.Success)
            {
                // The list is emptied before rebuilding, so the update loop and the duplicate
                // check below only see rows added earlier in this same pass.
                this._sourceCallingItem.Clear();
                foreach (var item in respons.Data)
                {
                    RoomCallingInfoModel model = new RoomCallingInfoModel();
                    model.CallingId = item.CallingId;
                    model.RoomNo = item.RoomNo;
                    model.ID = item.ID;
                    model.CallStatusDesc = item.CallStatusDesc;
                    model.cont = item.cont;
                    model.CallingStatus = item.CallingStatus;
                    model.IntStatus = item.IntStatus;
                    model.CallResponseTime = item.CallResponseTime;
                    model.BusinessCategory = item.BusinessCategory;

                    // Rows whose status text mentions 房务员 get a fixed replacement description
                    // instead of the server's text.
                    if (item.CallStatusDesc.Contains("房务员"))
                    {
                        model.CallStatusDesc = "遛班已响应(60s后服务器会自动呼叫)";
                    }
                    // Records sharing an ID collapse into one row that holds the later record.
                    // With items A then A, the first adds a row; the second replaces that row's
                    // model here, then the query finds it and nothing is added.
                    foreach (CallingViewModel calling in this.SourceCallingItem)
                    {
                        if (calling.model.ID == model.ID)
                        {
                            calling.model = model;
                        }
                    }

                    var query = from obj in this._sourceCallingItem
                                where obj.model.ID == model.ID
                                select obj;
                    if (query.ToList().Count == 0) //防止数据重复 
                    {
                        this.SourceCallingItem.Add(new CallingViewModel(this, model));
                    }

                }
                // An empty result closes the dialog, with Close marshalled to the UI thread
                // through Dispatcher.Invoke.
                if (this._sourceCallingItem.Count == 0)
                {
                    this.SourceCallingItem.Clear();
                    Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        view.Close();
                    }));
                    return;
                }
            }
            else
            {
                // A failed query is treated like an empty one: the list is cleared and the dialog
                // is closed.
                this._sourceCallingItem.Clear();
                this.SourceCallingItem.Clear();
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    view.Close();
                }));
                return;
            }

        }

        /// <summary>
        /// Reached through either command, this runs on a worker thread. That is why each reload
        /// below goes through the dispatcher, since GetCallingDetail clears and refills the bound
        /// collection and may close the view.
        /// </summary>
        public void DealCallingService(string id)
        {
            dynamic Obj = new DynamicModel();
            Obj.ID = id;
            ResponseResult respons = bBA02Service.DealRoomCalling((object)Obj);
            // On failure the service message is shown and the list is left unchanged.
            if (respons.Success == false)
            {
                this.ShowMessageBox(message: respons.Message);
                return;
            }
            else
            {
                LogHelper.WriteError("DealRoomCalling:" + respons.Data, new Exception(""));
                // On success, Data must be a string, or this cast throws.
                string message = (string)respons.Data;
                // A reply containing the update marker counts as handled: a confirmation is shown
                // and the list is reloaded from the server.
                if (message.Contains("房间CallingInfo成功更新"))
                {
                    this.ShowMessageBox(message: "处理响应成功");
                    Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        GetCallingDetail(RoomId);
                    }));
                }
                // FALSE means the call was already handled, and the list is still reloaded. Any
                // other reply shows nothing and leaves the list as it is.
                if (message == "FALSE")
                {
                    this.ShowMessageBox(message: "已经处理过该房呼,无需处理");
                    Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        GetCallingDetail(RoomId);
                    }));
                }

            }
        }

        private void DealAllCalling()
        {
            // ToList takes a snapshot, because each DealCallingService call can clear and refill
            // SourceCallingItem through GetCallingDetail, which would break enumeration of the
            // live collection.
            foreach (CallingViewModel calling in this.SourceCallingItem.ToList())
            {
                // Only rows whose cont text contains 房务员 are handled; all other rows are skipped.
                if (calling.model.cont.Contains("房务员"))
                {
                    this.DealCallingService(calling.model.ID);
                    System.Threading.Thread.Sleep(300); //为了避免客户端电脑启用防火墙的时候有些影响,需要等待一小会
                }
            }
        }
    }
}
