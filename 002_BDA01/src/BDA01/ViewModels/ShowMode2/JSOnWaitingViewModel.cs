/*
 * Presents one waiting record from a ShowMode2ViewModel's JSOnWaitingList as bindable read-only
 * values plus five commands. The constructor keeps the parent view model and the record, then
 * wires each command to a private handler. The cancel, move-up, move-down and priority handlers
 * post to Do.ashx through BllHelper.DoBusiness and await each post in turn. The reorder handlers
 * change JsonIndex values rather than list positions. Each async handler catches and logs its own
 * exceptions, so a failed post leaves any earlier posts in effect. The edit command opens a modal
 * dialog with the same record and parent.
 */
using BDA01.Helpers.Common;
using BDA01.Models;
using BN_Base.Commands;
using BN_Utils;
using System;
using System.Linq;
// 等候单的编辑窗口 (EditJsWaitingView)
using JSOnWaitingEditView = BDA01.Views.EditJsWaitingView;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 叫早等待单item对应的ViewModel
    /// </summary>
   public class JSOnWaitingViewModel: BN_Base.ViewModels.BaseViewModel
    {

        #region Fields 

        /// <summary>
        /// The record that every display property reads from; it is set by the constructor or the
        /// model setter, and a null value makes those getters throw.
        /// </summary>
        private BDA01.Models.JSOnWaitingModel _model;

        private BN_Base.Commands.DelegateCommand _OnCancelOrderCommand;

        private BN_Base.Commands.DelegateCommand _OnUpOrderCommand;

        private BN_Base.Commands.DelegateCommand _OnDownOrderCommand;

        private BN_Base.Commands.DelegateCommand _OnPriorityOrderCommand;

        private BN_Base.Commands.DelegateCommand _OnEditJsWaitingCommand;

        /// <summary>
        /// Parent view model whose JSOnWaitingList supplies the neighbours and end values used when
        /// reordering, and which is also passed to the edit dialog.
        /// </summary>
        private ShowMode2ViewModel _viewModel;



        #endregion


        #region Properties

        public BDA01.Models.JSOnWaitingModel model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string RoomNo
        {
            get { return _model.RoomNo; }
        }

        public string StaffNo
        {
            get
            {
                return _model.ServerNo;
            }
        }

        public string ItemName
        {
            get { return _model.ItemName; }
        }

        public string ServiceType
        {
            get { return _model.ServiceType; }
        }

        public double NeedWaitingTime
        {
            get { return _model.NeedWaitingTime; }
        }

        public double HaveWaitingTime
        {
            get { return _model.HaveWaitingTime; }
        }

        public string CreateTime
        {
            get { return _model.CreateTime; }
        }

        public string BackColor
        {
            get { return _model.BackColor; }
        }

        public string ForeColor
        {
            get { return _model.ForeColor; }
        }

        /// <summary>
        /// 性别转换
        /// </summary>
        public string Sex { get
            {
                // Only 0 maps to 男; any other value, including unexpected ones, shows 女.
                return _model.Sex == 0 ? "男" : "女";
            }
        }



        public BN_Base.Commands.DelegateCommand OnCancelOrderCommand
        {
            get { return _OnCancelOrderCommand; }
            set { _OnCancelOrderCommand = value; }
        }

        public BN_Base.Commands.DelegateCommand OnUpOrderCommand
        {
            get { return _OnUpOrderCommand; }
            set { _OnUpOrderCommand = value; }
        }

        public BN_Base.Commands.DelegateCommand OnDownOrderCommand
        {
            get { return _OnDownOrderCommand; }
            set { _OnDownOrderCommand = value; }
        }

        public BN_Base.Commands.DelegateCommand OnPriorityOrderCommand
        {
            get { return _OnPriorityOrderCommand; }
            set { _OnPriorityOrderCommand = value; }
        }

        public BN_Base.Commands.DelegateCommand OnEditJsWaitingCommand
        {
            get { return _OnEditJsWaitingCommand; }
            set { _OnEditJsWaitingCommand = value; }
        }

        public ShowMode2ViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        #endregion

        /// <summary>
        /// Both arguments are stored as given. The display properties read the model and the
        /// reorder handlers read the parent's list, so both must be non-null before binding or
        /// running a command.
        /// </summary>
        public JSOnWaitingViewModel(ShowMode2ViewModel viewModel, BDA01.Models.JSOnWaitingModel model)
        {
            _viewModel = viewModel;
            
            _model = model;

            // Each can-execute predicate returns true, so all five commands stay enabled whatever
            // the list state.
            _OnCancelOrderCommand = new BN_Base.Commands.DelegateCommand(OnCancelOrderCommandExecute, o => true);

            _OnUpOrderCommand = new BN_Base.Commands.DelegateCommand(OnUpOrderCommandExecute, o => true);

            _OnDownOrderCommand = new BN_Base.Commands.DelegateCommand(OnDownOrderCommandExecute, o => true);

            _OnPriorityOrderCommand = new BN_Base.Commands.DelegateCommand(OnPriorityOrderCommandExecute, o => true);

            _OnEditJsWaitingCommand = new BN_Base.Commands.DelegateCommand(OnEditJsWaitingCommandExecute, o => true);
        }

        #region Methods 

        /// <summary>
        /// 异步取消叫早等待记录
        /// </summary>
        /// <param name="o"></param>
        private async void OnCancelOrderCommandExecute(object o)
        {
            try
            {
                // The server is told which record to delete only by its ID, sent as a form-style
                // body.
                string postData = $"id={_model.ID}";

                string url = "Do.ashx?action=DeleteJsOnWaitingRecord";

                var result = await BllHelper.DoBusiness(true, url, postData);

                // The notice and the log entry go out whatever DoBusiness returns; they are
                // skipped only when the awaited call throws.
                var parm = "现在是: " + DateTime.Now + "，" + _model.RoomNo + "号房，" + _model.StaffNo + "号员工的  " + Environment.NewLine + "预约，" + _model.ItemName + "，已取消。";
                TcpServerHelper.SendDataToClient(parm);
                LogHelper.Info(parm, "OnCancelOrderCommandExecute", "JSOnWaitingViewModel");

            }
            catch (Exception ex)
            {
                LogHelper.Error($"异常:{ex}");
            }
        }




        /// <summary>
        /// 异步上移叫早等待记录
        /// </summary>
        /// <param name="o"></param>
        private async void OnUpOrderCommandExecute(object o)
        {
            try
            {

                // This record's position in the parent list decides between wrapping at the top
                // and swapping with the previous entry.
                int thisJsonIndex = _viewModel.JSOnWaitingList.IndexOf(_model);

                //如果该记录已经是队列中的最上面，循环处理
                if (thisJsonIndex == 0)
                {

                    // At position 0 this is the entry IndexOf matched, so it and _model get the
                    // same new value, one past the last entry's JsonIndex; for example, JsonIndex
                    // values 3, 5, 8 with this record first give it 9.
                    JSOnWaitingModel theFirst = _viewModel.JSOnWaitingList.First();

                    int lastJsonID = _viewModel.JSOnWaitingList.Last().JsonIndex;

                    //将目前的最上面的一条记录放到最后
                    var post1 = $"jOnId={theFirst.ID}&jOnIndex={lastJsonID + 1}";

                    // The server is updated before the local JsonIndex, so if the post throws, the
                    // local value stays unchanged.
                    await BllHelper.DoBusiness(true, "Do.ashx?action=UpdateJsOnIndex", post1);

                    theFirst.JsonIndex = lastJsonID + 1;



                    //然后确认当前widget的排序id为最后
                    var lastitem = _viewModel.JSOnWaitingList[thisJsonIndex + 1];

                    var post2 = $"jOnId={_model.ID}&jOnIndex={lastJsonID + 1}";

                    await BllHelper.DoBusiness(true, "Do.ashx?action=UpdateJsOnIndex", post2);

                    _model.JsonIndex = lastJsonID + 1;

                }

                else
                {
                    //只进行和上一条记录交换排序id

                    var lastitem = _viewModel.JSOnWaitingList[thisJsonIndex - 1];

                    // Swap with the previous entry: with the previous one at 5 and this record at
                    // 8, the previous one is posted as 6 and this one as 5. Neither local
                    // JsonIndex is changed in this branch.
                    int otherJsonIndex = lastitem.JsonIndex;

                    //************ 先把上条数据排序加 1 *******************//
                    var postData1 = $"jOnId={lastitem.ID}&jOnIndex={otherJsonIndex + 1}";

                    string url1 = "Do.ashx?action=UpdateJsOnIndex";

                    // The second post waits for this one, so an exception here means this record
                    // is never renumbered.
                    await BllHelper.DoBusiness(true, url1, postData1);

                    //************ 然后把当前wideget排序 减1 *******************//

                    var postData2 = $"jOnId={_model.ID}&jOnIndex={otherJsonIndex}";

                    string url2 = "Do.ashx?action=UpdateJsOnIndex";

                    await BllHelper.DoBusiness(true, url2, postData2);
                }



            }
            catch (Exception ex)
            {
                LogHelper.Error($"异常:{ex}");
            }
        }


        /// <summary>
        /// 异步下移叫早等待记录
        /// </summary>
        /// <param name="o"></param>
        private async void OnDownOrderCommandExecute(object o)
        {
            try
            {
                // Mirrors the move-up logic, with the wrap case at the end of the list instead of
                // the start.
                int thisJsonIndex = _viewModel.JSOnWaitingList.IndexOf(_model);

                //如果该记录已经是队列中的最后一个，循环处理
                if (thisJsonIndex == (_viewModel.JSOnWaitingList.Count - 1))
                {
                    JSOnWaitingModel theLast = _viewModel.JSOnWaitingList.Last();

                    // The last entry, which is this record, gets one below the first entry's
                    // JsonIndex; for example, values 3, 5, 8 with this record last give it 2, and
                    // repeated wraps can reach zero or below.
                    int firstjsonID = _viewModel.JSOnWaitingList.First().JsonIndex;

                    //将目前的最下面的一条记录放到最开始
                    string  post1 = $"jOnId={theLast.ID}&jOnIndex={firstjsonID - 1}";

                    await BllHelper.DoBusiness(true, "Do.ashx?action=UpdateJsOnIndex", post1);

                    // The local value is set only after the post completes, matching the order
                    // used for the move-up wrap.
                    theLast.JsonIndex = firstjsonID - 1;


                    //然后确认当前widget的排序id为最前
                    var lastitem = _viewModel.JSOnWaitingList[thisJsonIndex - 1];

                    var post2 = $"jOnId={_model.ID}&jOnIndex={ firstjsonID - 1 }";

                    await BllHelper.DoBusiness(true, "Do.ashx?action=UpdateJsOnIndex", post2);

                    _model.JsonIndex = firstjsonID - 1;


                }

                else
                {
                    //只进行和下一条记录交换排序id

                    var lastitem = _viewModel.JSOnWaitingList[thisJsonIndex + 1];

                    // Swap with the next entry: with this record at 3 and the next at 5, the next
                    // one is posted as 4 and this one as 5. Local JsonIndex values stay as they
                    // were.
                    int otherJsonIndex = lastitem.JsonIndex;

                    //************ 先把下一条数据排序减 1 *******************//
                    var postData1 = $"jOnId={lastitem.ID}&jOnIndex={otherJsonIndex - 1}";

                    string url1 = "Do.ashx?action=UpdateJsOnIndex";

                    await BllHelper.DoBusiness(true, url1, postData1);

                    //************ 然后把当前wideget排序 加 1 *******************//

                    var postData2 = $"jOnId={_model.ID}&jOnIndex={otherJsonIndex}";

                    string url2 = "Do.ashx?action=UpdateJsOnIndex";

                    await BllHelper.DoBusiness(true, url2, postData2);
                }



            }
            catch (Exception ex)
            {
                LogHelper.Error($"异常:{ex}");
            }
        }


        /// <summary>
        /// 异步刷新加速订单
        /// 在queue*的json中，本质是把jsonindex改到当前最大
        /// </summary>
        /// <param name="o"></param>
        private async void OnPriorityOrderCommandExecute(object o)
        {
            try
            {

                // Priority uses the wrap idea without touching other entries; for example, a last
                // JsonIndex of 8 gives this record 9, first on the server and then locally.
                int lastindex = _viewModel.JSOnWaitingList.Last().JsonIndex;

                //*** 修改jsonindex为当前最大的jsonindex的下一个 ***//
                var postData = $"jOnId={_model.ID}&jOnIndex={(lastindex+1)}";

                string url = "Do.ashx?action=UpdateJsOnIndex";

                await BllHelper.DoBusiness(true, url, postData);

                _model.JsonIndex = lastindex + 1;


            }
            catch (Exception ex)
            {
                LogHelper.Error($"异常:{ex}");
            }
        }


        /// <summary>
        /// 编辑叫早等待
        /// </summary>
        /// <param name="o"></param>
        private void OnEditJsWaitingCommandExecute(object o)
        {
            // The dialog receives the same record instance and parent view model, and ShowDialog
            // keeps this handler waiting until the dialog closes.
            JSOnWaitingEditView jsOnWaitingEditView = new JSOnWaitingEditView(_model, _viewModel);
            jsOnWaitingEditView.ShowDialog();
        }

        #endregion




    }
}
