/*
 * Builds the view model for one room of the send/place feature. It holds the room model, the
 * room's card view models and a submit command, and reads the room number and name straight from
 * the model. The constructor starts an asynchronous card-list request for the room through the
 * parent view model and returns before that request completes. When the reply succeeds, the
 * continuation refreshes local cards that the server no longer lists, flips the spot flag on the
 * returned rows and sets the remaining-clips label. Any other reply code is shown as a message.
 */
namespace BEA01.ViewModels.DealStaffAndRoom
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using BEA01.Models;
    using BEA01.Models.DealStaffAndRoom;
    using BEA01.Models.GroupCards;
    using BN_Base.Commands;
    using BN_Base.ViewModels;
    using BN_Base.Utils;
    using BCA01.ViewModels;
    using BCA01.Models;
    using Utility.Tool.Controls;
    /// <summary>
    /// 取件房間ViewModel
    /// </summary>
    public partial class DealRoomViewModel : BaseViewModel
    {
        #region 屬性
        /// <summary>
        /// 房間model
        /// </summary>
        public DealRoomModel model = new DealRoomModel();

        /// <summary>
        /// 卡片資料
        /// </summary>
        private ObservableCollection<DealCardViewModel> _sourceRoomCard = new ObservableCollection<DealCardViewModel>();

        /// <summary>
        /// 取得或設定房間中的卡片
        /// </summary>
        public ObservableCollection<DealCardViewModel> SourceRoomCard
        {
            get { return this._sourceRoomCard; }
            set { this._sourceRoomCard = value; }
        }

        /// <summary>
        /// 取得房間號碼
        /// </summary>
        public string RoomNo
        {
            get { return this.model.RoomNo; }
        }

        /// <summary>
        /// 取得房間名稱
        /// </summary>
        public string RoomName
        {
            get { return this.model.RoomName; }
        }

        /// <summary>
        /// 取得選擇的卡片
        /// </summary>
        public CardModel SelectedCard { get; set; }

        /// <summary>
        /// 送件放件功能ViewModel
        /// </summary>
        public DealStaffAndRoomViewModel viewModel { get; set; }
        #endregion
        #region Command
        /// <summary>
        /// 送件命令
        /// </summary>
        private DelegateCommand _onSubmitCardCommand;

        /// <summary>
        /// 取得或設定送件命令
        /// </summary>
        public DelegateCommand OnSubmitCardCommand
        {
            get { return this._onSubmitCardCommand; }
            set { this._onSubmitCardCommand = value; }
        }

        #endregion
        #region 建構函數

        /// <summary>
        /// 建構式ViewModel物件
        /// </summary>
        /// <param name="viewModel">送件放件功能ViewModel</param>
        /// <param name="roomModel">房間模型</param>
        public DealRoomViewModel(DealStaffAndRoomViewModel viewModel, DealRoomModel roomModel)
        {
            this.viewModel = viewModel;
            // The room model must be assigned before the request below, because RoomNo reads from
            // it; otherwise the default empty model would be queried.
            this.model = roomModel;
            // 取得卡片清單
            this.viewModel.baseViewModel.baseModel.MEA02_TCPGetList(this.RoomNo)
            .ContinueWith(async (d) =>
            {
                // Reading Result here does not block, because a ContinueWith continuation runs
                // only after the request task has finished.
                string result = d.Result;
                BasicResultModel basicModel = Utility.DataProc.Base.Method.SerializeObject<BasicResultModel>(result);
                // "0000" is the success code; any other code skips all card updates and goes to
                // the message branch.
                if (basicModel.Result == "0000")
                {
                    // 將收到的JSOM存入回傳資料(List)
                    List<BEA_GET_CARG_LIST_DataModel> dataRslt = Utility.DataProc.Base.Method.SerializeObject<List<BEA_GET_CARG_LIST_DataModel>>(basicModel.Data);

                    // 以下為刷新資料使用
                    // 取得設定旗子
                    string rForSpotString = dataRslt.Count > 0 ? dataRslt[0].IS_REVERSE_FOR_SPOT : null;
                    // 取得卡片編號列表
                    List<string> cNoList = (from x in dataRslt select x.CARD_NO).ToList();
                    // Iterates a snapshot, because FreshASourceRoomCard can replace both
                    // model.CardList and the card collection through its out parameters while this
                    // loop is running.
                    foreach (var rmItem in model.CardList.ToList())
                    {
                        // 如果有卡片跟後台資料送來的不一致
                        if (!(cNoList.Contains(rmItem.CardNo)))
                        {
                            // The flag is set before the refresh, so the refresh call receives the
                            // card with the server's reverse flag already applied.
                            rmItem.Rv_is_for_spot = rForSpotString;
                            // 刷新卡片資料
                            this.viewModel.baseViewModel.FreshASourceRoomCard(
                                this.model.ControlPaths.IsToGetReservePath,
                                this.model.ControlPaths.CreateTimePath,
                                this.model.ControlPaths.SetStatePath
                                , this.model.ControlPaths.AuthCodePath
                                , out model.CardList
                                , out this._sourceRoomCard
                                , rmItem, dataRslt);
                        }
                    }

                    foreach (BEA_GET_CARG_LIST_DataModel item in dataRslt.ToList())
                    {
                        // The spot flag is toggled only when the reverse flag is 否. For example,
                        // 否/否 becomes 是/否 and 是/否 becomes 否/否, while any row whose reverse flag is
                        // 是 keeps its value.
                        if (item.IS_FOR_SPOT == BCA01.BCA_Proj_Param.IsForSpotValue.否.ToString() && item.IS_REVERSE_FOR_SPOT == BCA01.BCA_Proj_Param.IsForSpotValue.否.ToString())
                        {
                            item.IS_FOR_SPOT = BCA01.BCA_Proj_Param.IsForSpotValue.是.ToString();
                        }
                        else if (item.IS_FOR_SPOT == BCA01.BCA_Proj_Param.IsForSpotValue.是.ToString() && item.IS_REVERSE_FOR_SPOT == BCA01.BCA_Proj_Param.IsForSpotValue.否.ToString())
                        {
                            item.IS_FOR_SPOT = BCA01.BCA_Proj_Param.IsForSpotValue.否.ToString();
                        }
                    }
                    // The count is computed after the toggle above, so it uses the adjusted
                    // IS_FOR_SPOT values.
                    model.UILabels.RemainClips = RoomBLL.GET_SEND_CAB_QTY(dataRslt);
                }
                else
                {
                    // Shows the server's result code and message; the card list and label stay as
                    // they were.
                    await this.ShowMessageAsync(basicModel.Result, basicModel.Message);
                }
            });
        }
        #endregion
    }
}
