/*
 * Backs a window that lists staff and rooms with their cards. It is built from lists given to the
 * constructor and rebuilt from a server refresh. The constructor and UpdateStaffAndRoom apply the
 * same rules: button-enable strings come from each model's consumption flag and card status,
 * models are wrapped in JSStaffViewModel and DealRoomViewModel, and cards whose numbers are in the
 * card list are highlighted. Every other action posts one named command through bea01Service on
 * the shared _BackGroundWorker and reports failures through ShowErrMsg.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BEA01.Iservices;
using BEA01.Common;
using BN_Base.Views;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;
using BEA01.Models.DealStaffAndRoom;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using Utility.Tool.Controls;

namespace BEA01.ViewModels.DealStaffAndRoom
{
    public partial class DealStaffAndRoomViewModel : BaseViewModel
    {
        /// <summary>
        /// 绑定员工列表
        /// </summary>
        private ObservableCollection<JSStaffViewModel> _sourceStaff;
        public ObservableCollection<JSStaffViewModel> SourceStaff
        {
            get { return _sourceStaff; }
            set
            {
                _sourceStaff = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 绑定房间列表
        /// </summary>
        private ObservableCollection<DealRoomViewModel> _sourceRoom;
        public ObservableCollection<DealRoomViewModel> SourceRoom
        {
            get { return _sourceRoom; }
            set
            {
                _sourceRoom = value;
                OnPropertyChanged();
            }
        }

        private string _isShowDealStaff;
        /// <summary>
        /// Holds "true" when there is at least one staff row and an empty string otherwise; the
        /// constructor and UpdateStaffAndRoom both set it after rebuilding SourceStaff.
        /// </summary>
        public string IsShowDealStaff
        {
            get { return _isShowDealStaff; }
            set
            {
                _isShowDealStaff = value;
                OnPropertyChanged();
            }
        }

        private string _isShowDealRoom;
        /// <summary>
        /// Holds "true" when there is at least one room row and an empty string otherwise, set each
        /// time SourceRoom is rebuilt.
        /// </summary>
        public string IsShowDealRoom
        {
            get { return _isShowDealRoom; }
            set
            {
                _isShowDealRoom = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 加载中标识
        /// 默认true，加载成功则见text
        /// </summary>
        private bool _isShowProgress = true;
        /// <summary>
        /// UpdateStaffAndRoom sets this to true together with ProgressDialog before starting its
        /// request, and resets it to false with a null dialog when the request completes, whatever
        /// the outcome.
        /// </summary>
        public bool IsShowProgress
        {
            get { return _isShowProgress; }
            set
            {
                _isShowProgress = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 加载Dialog
        /// </summary>
        private object _progressDialog;
        public object ProgressDialog
        {
            get { return _progressDialog; }
            set
            {
                _progressDialog = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 卡列表
        /// </summary>
        public List<string> cardList { get; set; }

        /// <summary>
        /// UUID卡列表
        /// </summary>
        public List<string> cardUidList { get; set; }

        /// <summary>
        /// 转退房中无订单的卡列表
        /// </summary>
        public List<string> leaveRoomList { get; set; }

        /// <summary>
        /// 模型
        /// </summary>
        private IBEA01Service bea01Service { get; set; }

        /// <summary>
        /// 执行更新指令
        /// </summary>
        DelegateCommand _onClickUpdateCommand;
        /// <summary>
        /// Bound to the refresh action; it can always execute and simply calls UpdateStaffAndRoom.
        /// </summary>
        public DelegateCommand OnClickUpdateCommand
        {
            get { return _onClickUpdateCommand; }
            set
            {
                _onClickUpdateCommand = value;
                OnPropertyChanged();
            }
        }

        public DealStaffAndRoomView view { get; set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="view"></param>
        /// <param name="dealStaffList"></param>
        /// <param name="dealRoomList"></param>
        /// <param name="cardList"></param>
        /// <param name="cardUidList"></param>
        /// <param name="leaveRoomList"></param>
        public DealStaffAndRoomViewModel(DealStaffAndRoomView view, List<DealJSStaffModel> dealStaffList, List<DealRoomModel> dealRoomList, List<string> cardList, List<string> cardUidList, List<string> leaveRoomList)
        {
            // The view is kept so that PreSett and ChargeBack can close the window after a
            // successful request.
            this.view = view;
            OnClickUpdateCommand = new DelegateCommand((o) => { return true; }, new Action<object>((o) => UpdateStaffAndRoom()));

            // 员工
            List<JSStaffViewModel> listStaff = new List<JSStaffViewModel>();
            // A staff member with consumption ("1") gets enableClick "false", so the close or
            // continue service button is off; every other value turns it on.
            foreach (DealJSStaffModel itemStaff in dealStaffList)
            {
                // 有消费
                if (itemStaff.isConsumption == "1")
                {
                    // 关闭服务OR继续服务按钮
                    itemStaff.enableClick = "false";
                }
                else
                {
                    // 关闭服务OR继续服务按钮
                    itemStaff.enableClick = "true";
                }

                listStaff.Add(new JSStaffViewModel(this, itemStaff));
            }

            // IsShowDealStaff is cleared first and set to "true" only when at least one staff row
            // was built.
            SourceStaff = new ObservableCollection<JSStaffViewModel>(listStaff);
            IsShowDealStaff = "";
            if (SourceStaff.Count > 0)
            {
                IsShowDealStaff = "true";
            }

            // 房间
            List<DealRoomViewModel> listRoom = new List<DealRoomViewModel>();
            // Worked rules per room: consumed with status "3" disables cancel; consumed with
            // status "5" marks noOrders "true", rewrites status to "3" and disables cancel;
            // consumed with any other status enables cancel. Not consumed with status "3" disables
            // cancel; otherwise cancel is enabled. Every branch leaves preSettEnableClick as
            // "false".
            foreach (DealRoomModel itemRoom in dealRoomList)
            {
                // 有消费
                if (itemRoom.isConsumption == "1")
                {
                    // 预结算&转退房按钮
                    itemRoom.preSettEnableClick = "false";

                    // 成功退卡
                    if (itemRoom.roomCardStatus == "3")
                    {
                        // 关闭撤房按钮
                        itemRoom.cancelRoomEnableClick = "false";
                    }
                    else if (itemRoom.roomCardStatus == "5")
                    {
                        // 退卡失败,本地转退房,无消费
                        itemRoom.noOrders = "true";
                        // 成功退卡
                        itemRoom.roomCardStatus = "3";

                        // 关闭撤房按钮
                        itemRoom.cancelRoomEnableClick = "false";
                    }
                    else
                    {
                        // 开放撤房按钮
                        itemRoom.cancelRoomEnableClick = "true";

                    }
                }
                else
                {
                    // 成功退卡
                    if (itemRoom.roomCardStatus == "3")
                    {
                        // 关闭撤房按钮
                        itemRoom.cancelRoomEnableClick = "false";

                        // 关闭预结算&转退房按钮
                        itemRoom.preSettEnableClick = "false";
                    }
                    else
                    {
                        // 关闭预结算&转退房按钮
                        itemRoom.preSettEnableClick = "false";

                        // 开放撤房按钮
                        itemRoom.cancelRoomEnableClick = "true";
                    }
                }
                // The room models are edited in place before wrapping, so the DealRoomViewModel
                // sees the adjusted status and enable strings.
                listRoom.Add(new DealRoomViewModel(this, itemRoom));
            }

            // 根据房卡重置Room
            foreach (string itemCard in cardList)
            {
                // For each card number, the rooms are searched in order and the first card view
                // model whose CardNo matches is taken; later duplicates in other rooms are not
                // touched.
                DealCardViewModel cardModel = null;

                bool isFindRoom = false;
                for (int i = 0; i < listRoom.Count; i++)
                {
                    var m = listRoom[i];

                    bool isFindCard = false;
                    foreach (DealCardViewModel itemCardModel in m.model.cardsList)
                    {
                        if (itemCardModel.CardNo == itemCard)
                        {
                            cardModel = itemCardModel;
                            isFindCard = true;
                            break;
                        }
                    }

                    if (isFindCard)
                    {
                        isFindRoom = true;
                        break;
                    }
                }

                // When a match is found, cardModel is set, so the inner null check always passes
                // on this path.
                if (isFindRoom)
                {
                    if (cardModel != null)
                    {
                        // Example: a matched card with leaveCardStatus "3" keeps the default
                        // background, while one with a blank status or any other value gets the
                        // highlight.
                        if (!string.IsNullOrWhiteSpace(cardModel.model.leaveCardStatus))
                        {
                            if (cardModel.model.leaveCardStatus != "3")
                            {
                                cardModel.BackColor = "#00C853";
                            }
                        }
                        else
                        {
                            cardModel.BackColor = "#00C853";
                        }

                        // IsConsumered is true only when the card's raw UID is in cardUidList,
                        // which holds UIDs rather than the card numbers used for matching above.
                        if (cardUidList.Contains(cardModel.model.cardUid))
                        {
                            cardModel.IsConsumered = true;
                        }
                        else
                        {
                            cardModel.IsConsumered = false;
                        }
                    }
                }
                else
                {
                    if (cardModel != null)
                    {
                        cardModel.BackColor = "#00C853";
                    }
                }
            }

            // Cards are highlighted before the rooms go into SourceRoom, so the first binding
            // already shows the final colours.
            SourceRoom = new ObservableCollection<DealRoomViewModel>(listRoom);
            IsShowDealRoom = "";
            if (SourceRoom.Count > 0)
            {
                IsShowDealRoom = "true";
            }

            // 房卡列表
            this.cardList = cardList;

            // UUID卡列表
            this.cardUidList = cardUidList;

            // 转退房中无订单的卡列表
            this.leaveRoomList = leaveRoomList;

            // 加载模型
            bea01Service = new BEA01Service();
        }

        /// <summary>
        /// 关闭服务
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public bool EndServer(string orderId)
        {
            // The request runs on the worker thread and carries the order id as its only
            // parameter.
            Action action = () =>
            {
                List<BN_Base.Models.KeyValueModel> param = new List<BN_Base.Models.KeyValueModel>();
                param.Add(new BN_Base.Models.KeyValueModel("orderId", orderId));

                var jsonString = bea01Service.Post(CommomHelper.bea_url, "StopProductionOrder", param);
                _BackGroundWorker.ReportProgress(100, jsonString);
            };
            _BackGroundWorker.DoWork += (s, e) =>
            {
                action();
            };
            // A null or blank result is handled as a failed request; a code other than "0000" is
            // also reported as an upload error.
            _BackGroundWorker.RunWorkerCompleted += (s, e) =>
            {
                string jsonString = e.Result as string;

                // 执行失败
                if (string.IsNullOrWhiteSpace(jsonString))
                {
                    ShowErrMsg(Application.Current.FindResource("str_EndServerUpErr").ToString());
                    return;
                }

                SelfCallBackModel callBack = JsonConvert.DeserializeObject<SelfCallBackModel>(jsonString);
                // 未通过
                if (!(callBack != null && callBack.code == "0000"))
                {
                    ShowErrMsg(Application.Current.FindResource("str_EndServerUpErr").ToString());
                    return;
                }
                // 通过
                else
                {
                    // 已消费
                    if (callBack.result == "true")
                    {
                        ShowErrMsg(Application.Current.FindResource("str_EndServerAlreadyConsumption").ToString());
                        return;
                    }
                }
            };

            // The worker is started only when it is idle, so a call made while another request is
            // running sends no request of its own.
            if (!_BackGroundWorker.IsBusy)
            {
                _BackGroundWorker.RunWorkerAsync();
            }
            // Returns true once the request is set up; the outcome is only shown through
            // ShowErrMsg, never through this value.
            return true;
        }

        /// <summary>
        /// 停止计时
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public bool CancelServer(string orderId)
        {
            Action action = () =>
            {
                List<BN_Base.Models.KeyValueModel> param = new List<BN_Base.Models.KeyValueModel>();
                param.Add(new BN_Base.Models.KeyValueModel("orderId", orderId));

                var jsonString = bea01Service.Post(CommomHelper.bea_url, "HaltTiming", param);
                _BackGroundWorker.ReportProgress(100, jsonString);
            };
            _BackGroundWorker.DoWork += (s, e) =>
            {
                action();
            };
            // Both successful outcomes show a message: result "true" uses str_CancelServerIsFalse
            // and "false" uses str_CancelServerIsTrue; any other result shows nothing.
            _BackGroundWorker.RunWorkerCompleted += (s, e) =>
            {
                string jsonString = e.Result as string;

                // 执行失败
                if (string.IsNullOrWhiteSpace(jsonString))
                {
                    ShowErrMsg(Application.Current.FindResource("str_CancelServerUpErr").ToString());
                    return;
                }

                SelfCallBackModel callBack = JsonConvert.DeserializeObject<SelfCallBackModel>(jsonString);
                // 未通过
                if (!(callBack != null && callBack.code == "0000"))
                {
                    ShowErrMsg(Application.Current.FindResource("str_CancelServerUpErr").ToString());
                    return;
                }
                // 通过
                else
                {
                    // 已关定时
                    if (callBack.result == "true")
                    {
                        ShowErrMsg(Application.Current.FindResource("str_CancelServerIsFalse").ToString());
                        return;
                    }
                    // 还未关定时
                    else if (callBack.result == "false")
                    {
                        ShowErrMsg(Application.Current.FindResource("str_CancelServerIsTrue").ToString());
                        return;
                    }
                }
            };

            if (!_BackGroundWorker.IsBusy)
            {
                _BackGroundWorker.RunWorkerAsync();
            }
            return true;
        }

        /// <summary>
        /// 预结算
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="orderIds"></param>
        /// <returns></returns>
        public bool PreSett(string typeId, List<string> orderIds)
        {
            Action action = () =>
            {
                List<BN_Base.Models.KeyValueModel> param = new List<BN_Base.Models.KeyValueModel>();
                param.Add(new BN_Base.Models.KeyValueModel("typeId", typeId));
                // The order ids travel as one parameter holding a JSON array string, for example
                // ["a","b"].
                param.Add(new BN_Base.Models.KeyValueModel("orderIds", JsonConvert.SerializeObject(orderIds)));

                var jsonString = bea01Service.Post(CommomHelper.bea_url, "PreSettlement", param);
                _BackGroundWorker.ReportProgress(100, jsonString);
            };
            _BackGroundWorker.DoWork += (s, e) =>
            {
                action();
            };
            _BackGroundWorker.RunWorkerCompleted += (s, e) =>
            {
                string jsonString = e.Result as string;

                // 执行失败
                if (string.IsNullOrWhiteSpace(jsonString))
                {
                    ShowErrMsg(Application.Current.FindResource("str_PreSettUpErr").ToString());
                    return;
                }

                SelfCallBackModel callBack = JsonConvert.DeserializeObject<SelfCallBackModel>(jsonString);
                // 未通过
                if (!(callBack != null && callBack.code == "0000"))
                {
                    ShowErrMsg(Application.Current.FindResource("str_PreSettUpErr").ToString());
                    return;
                }
                // 预结算跳到"查看预结单"
                else
                {
                    // 发送信号给主界面跳转
                    InstructionHelper.SendInsToBEA01ByJumpToPreSett(Application.Current.MainWindow, typeId);

                    // 关闭Win
                    view.Close();
                }
            };

            if (!_BackGroundWorker.IsBusy)
            {
                _BackGroundWorker.RunWorkerAsync();
            }
            return true;
        }

        /// <summary>
        /// 转退房
        /// </summary>
        /// <param name="staffId"></param>
        /// <param name="typeId"></param>
        /// <param name="orderIds"></param>
        /// <returns></returns>
        public bool ChargeBack(string staffId, string typeId, List<string> orderIds)
        {
            Action action = () =>
            {
                // The order ids are copied into a new list and staffId is added as the last item,
                // so ["o1","o2"] with staff "s9" is sent as ["o1","o2","s9"] and the caller's list
                // stays unchanged.
                List<string> allOrders = new List<string>();
                foreach (string item in orderIds)
                {
                    allOrders.Add(item);
                }
                allOrders.Add(staffId);

                List<BN_Base.Models.KeyValueModel> param = new List<BN_Base.Models.KeyValueModel>();
                param.Add(new BN_Base.Models.KeyValueModel("typeId", typeId));
                param.Add(new BN_Base.Models.KeyValueModel("orderIds", JsonConvert.SerializeObject(allOrders)));

                var jsonString = bea01Service.Post(CommomHelper.bea_url, "ChargeBack", param);
                _BackGroundWorker.ReportProgress(100, jsonString);
            };
            _BackGroundWorker.DoWork += (s, e) =>
            {
                action();
            };
            _BackGroundWorker.RunWorkerCompleted += (s, e) =>
            {
                string jsonString = e.Result as string;

                // 执行失败
                if (string.IsNullOrWhiteSpace(jsonString))
                {
                    ShowErrMsg(Application.Current.FindResource("str_ChargeBackUpErr").ToString());
                    return;
                }

                SelfCallBackModel callBack = JsonConvert.DeserializeObject<SelfCallBackModel>(jsonString);
                // 未通过
                if (!(callBack != null && callBack.code == "0000"))
                {
                    ShowErrMsg(Application.Current.FindResource("str_ChargeBackUpErr").ToString());
                    return;
                }
                // 转退房跳到"退房"
                else
                {
                    // 发送信号给主界面跳转
                    InstructionHelper.SendInsToBEA01ByJumpToChargeBack(Application.Current.MainWindow);

                    // 关闭Win
                    view.Close();
                }
            };

            if (!_BackGroundWorker.IsBusy)
            {
                _BackGroundWorker.RunWorkerAsync();
            }
            return true;
        }

        /// <summary>
        /// 操作房间离开时的状态
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="cardId"></param>
        /// <param name="cardList"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool LeaveRoom(string roomId, string cardId, List<string> cardList, int status)
        {
            Action action = () =>
            {
                List<BN_Base.Models.KeyValueModel> param = new List<BN_Base.Models.KeyValueModel>();
                param.Add(new BN_Base.Models.KeyValueModel("roomId", roomId.ToString()));
                param.Add(new BN_Base.Models.KeyValueModel("cardId", cardId));
                param.Add(new BN_Base.Models.KeyValueModel("cardList", JsonConvert.SerializeObject(cardList)));
                // The status integer is sent as its decimal text, alongside the card list as a
                // JSON array string.
                param.Add(new BN_Base.Models.KeyValueModel("status", status.ToString()));

                var jsonString = bea01Service.Post(CommomHelper.bea_url, "cancelRoom", param);
                _BackGroundWorker.ReportProgress(100, jsonString);
            };
            _BackGroundWorker.DoWork += (s, e) =>
            {
                action();
            };
            _BackGroundWorker.RunWorkerCompleted += (s, e) =>
            {
                string jsonString = e.Result as string;

                // 执行失败
                if (string.IsNullOrWhiteSpace(jsonString))
                {
                    ShowErrMsg(Application.Current.FindResource("str_CancelRoomUpErr").ToString());
                    return;
                }

                SelfCallBackModel callBack = JsonConvert.DeserializeObject<SelfCallBackModel>(jsonString);
                // 未通过
                if (!(callBack != null && callBack.code == "0000"))
                {
                    ShowErrMsg(Application.Current.FindResource("str_CancelRoomUpErr").ToString());
                }
            };

            if (!_BackGroundWorker.IsBusy)
            {
                _BackGroundWorker.RunWorkerAsync();
            }
            return true;
        }

        /// <summary>
        /// 获取更新的数据=》房间，卡
        /// 设置于执行刷新
        /// </summary>
        public void UpdateStaffAndRoom()
        {
            Action action = () =>
            {
                // The refresh request sends no parameters.
                var jsonString = bea01Service.Post(CommomHelper.bea_url, "getOrderChargeBack", null);
                _BackGroundWorker.ReportProgress(100, jsonString);
            };
            _BackGroundWorker.DoWork += (s, e) =>
            {
                action();
            };
            // The main window is re-enabled and the loading dialog cleared before the result is
            // checked, so the UI is never left locked after an error.
            _BackGroundWorker.RunWorkerCompleted += (s, e) =>
            {
                // 关闭模态状态
                Application.Current.MainWindow.IsEnabled = true;
                IsShowProgress = false;
                ProgressDialog = null;

                string jsonString = e.Result as string;

                // 执行失败
                if (string.IsNullOrWhiteSpace(jsonString))
                {
                    ShowErrMsg(Application.Current.FindResource("str_GetUpdateDataErr").ToString());
                    return;
                }

                GetUpdateDataModel updateData = JsonConvert.DeserializeObject<GetUpdateDataModel>(jsonString);
                // 未通过
                if (!(updateData != null && updateData.code == "0000"))
                {
                    ShowErrMsg(Application.Current.FindResource("str_GetUpdateDataErr").ToString());
                    return;
                }
                // 员工消费信息、房卡消费信息未更新，则不刷新
                else if (updateData.result.dealJSStaffs.Count < 1 && updateData.result.dealRooms.Count < 1)
                {
                    // 取得消费的所有房卡
                    List<string> listAllCard = new List<string>();
                    List<string> listUuid = updateData.result.cardsUid;
                    foreach (string uid in listUuid)
                    {
                        // Card numbers come from the raw UIDs through UIDtoCardNumber, with spaces
                        // removed, so they can match DealCardViewModel.CardNo.
                        string card = BN_Utils.HexByteHelper.UIDtoCardNumber(uid).Replace(" ", "");
                        listAllCard.Add(card);
                    }

                    // 取得消费的所有UUID房卡
                    List<string> listAllUuidCard = updateData.result.cardsUid;

                    // 取得未有消费的所有转退房中的房卡
                    List<string> listAllLeaveRoom = updateData.result.leaveRoomList;

                    // 卡列表
                    cardList = listAllCard;

                    // UUID卡列表
                    cardUidList = listAllUuidCard;

                    // 转退房中无订单的卡列表
                    leaveRoomList = listAllLeaveRoom;
                    return;
                }
                // 员工或房卡消费信息已更新
                else
                {
                    // 员工
                    List<JSStaffViewModel> listStaff = new List<JSStaffViewModel>();
                    // Staff and room rows are rebuilt with exactly the same enable rules the
                    // constructor uses, so both paths give the same button states.
                    foreach (DealJSStaffModel itemStaff in updateData.result.dealJSStaffs)
                    {
                        // 有消费
                        if (itemStaff.isConsumption == "1")
                        {
                            // 关闭服务OR继续服务按钮
                            itemStaff.enableClick = "false";
                        }
                        else
                        {
                            // 关闭服务OR继续服务按钮
                            itemStaff.enableClick = "true";
                        }

                        listStaff.Add(new JSStaffViewModel(this, itemStaff));
                    }

                    SourceStaff = new ObservableCollection<JSStaffViewModel>(listStaff);
                    IsShowDealStaff = "";
                    if (SourceStaff.Count > 0)
                    {
                        IsShowDealStaff = "true";
                    }

                    // Model值
                    List<DealRoomViewModel> listRoom = new List<DealRoomViewModel>();
                    foreach (DealRoomModel itemRoom in updateData.result.dealRooms)
                    {
                        // 有消费
                        if (itemRoom.isConsumption == "1")
                        {
                            // 预结算&转退房按钮
                            itemRoom.preSettEnableClick = "false";

                            // 成功退卡
                            if (itemRoom.roomCardStatus == "3")
                            {
                                // 关闭撤房按钮
                                itemRoom.cancelRoomEnableClick = "false";
                            }
                            else if (itemRoom.roomCardStatus == "5")
                            {
                                // 退卡失败,本地转退房,无消费
                                itemRoom.noOrders = "true";
                                // 成功退卡
                                itemRoom.roomCardStatus = "3";

                                // 关闭撤房按钮
                                itemRoom.cancelRoomEnableClick = "false";
                            }
                            else
                            {
                                // 开放撤房按钮
                                itemRoom.cancelRoomEnableClick = "true";
                            }
                        }
                        else
                        {
                            // 成功退卡
                            if (itemRoom.roomCardStatus == "3")
                            {
                                // 关闭撤房按钮
                                itemRoom.cancelRoomEnableClick = "false";

                                // 关闭预结算&转退房按钮
                                itemRoom.preSettEnableClick = "false";
                            }
                            else
                            {
                                // 关闭预结算&转退房按钮
                                itemRoom.preSettEnableClick = "false";

                                // 开放撤房按钮
                                itemRoom.cancelRoomEnableClick = "true";
                            }
                        }
                        listRoom.Add(new DealRoomViewModel(this, itemRoom));
                    }

                    // 取得消费的所有房卡
                    List<string> listAllCard = new List<string>();
                    List<string> listUuid = updateData.result.cardsUid;
                    foreach (string uid in listUuid)
                    {
                        string card = BN_Utils.HexByteHelper.UIDtoCardNumber(uid).Replace(" ", "");
                        listAllCard.Add(card);
                    }

                    // 取得消费的所有UUID房卡
                    List<string> listAllUuidCard = updateData.result.cardsUid;

                    // 取得未有消费的所有转退房中的房卡
                    List<string> listAllLeaveRoom = updateData.result.leaveRoomList;

                    // 根据房卡重置Room
                    foreach (string itemCard in listAllCard)
                    {
                        DealCardViewModel cardModel = null;

                        bool isFindRoom = false;
                        for (int i = 0; i < listRoom.Count; i++)
                        {
                            var m = listRoom[i];

                            bool isFindCard = false;
                            foreach (DealCardViewModel itemCardModel in m.model.cardsList)
                            {
                                if (itemCardModel.CardNo == itemCard)
                                {
                                    cardModel = itemCardModel;
                                    isFindCard = true;
                                    break;
                                }
                            }

                            if (isFindCard)
                            {
                                isFindRoom = true;
                                break;
                            }
                        }

                        if (isFindRoom)
                        {
                            if (cardModel != null)
                            {
                                if (!string.IsNullOrWhiteSpace(cardModel.model.leaveCardStatus))
                                {
                                    if (cardModel.model.leaveCardStatus != "3")
                                    {
                                        cardModel.BackColor = "#00C853";
                                    }
                                }
                                else
                                {
                                    cardModel.BackColor = "#00C853";
                                }

                                if (listAllUuidCard.Contains(cardModel.model.cardUid))
                                {
                                    cardModel.IsConsumered = true;
                                }
                                else
                                {
                                    cardModel.IsConsumered = false;
                                }
                            }
                        }
                        else
                        {
                            if (cardModel != null)
                            {
                                cardModel.BackColor = "#00C853";
                            }
                        }
                    }

                    // SourceStaff and SourceRoom are replaced with new collections rather than
                    // edited, so bindings pick up the whole new list through the property-change
                    // notification.
                    SourceRoom = new ObservableCollection<DealRoomViewModel>(listRoom);
                    IsShowDealRoom = "";
                    if (SourceRoom.Count > 0)
                    {
                        IsShowDealRoom = "true";
                    }

                    // 卡列表
                    cardList = listAllCard;

                    // UUID卡列表
                    cardUidList = listAllUuidCard;

                    // 转退房中无订单的卡列表
                    leaveRoomList = listAllLeaveRoom;
                }
            };

            // The main window is disabled and the loading dialog shown only when the worker
            // actually starts; if it is busy, nothing changes and no request is sent.
            if (!_BackGroundWorker.IsBusy)
            {
                // 模态显示加载中
                Application.Current.MainWindow.IsEnabled = false;

                // 加载loading界面
                IsShowProgress = true;
                ProgressDialog = new ProgressDialog()
                {
                    ProgressText = "loading..."
                };

                _BackGroundWorker.RunWorkerAsync();
            }
        }

        #region 通知框
        /// <summary>
        /// 错误信息
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            // The message goes out as a NotificationMessage with this view model as sender under
            // the "disPlayFromActiveSocket" token, so only recipients registered with that token
            // get it.
            Messenger.Default.Send(new NotificationMessage
            {
                Notification = msg,
                Sender = this
            }, "disPlayFromActiveSocket");
        }
        #endregion
    }
}
