/*
 * Drives a WPF screen that opens hand cards: a card number typed into the form or read through the
 * card reader is looked up, shown as the only entry of the hand list, and then submitted as a
 * batch status change. StartReading passes this object to ActDllHandler as its IHandCardExecute
 * target, and Execute takes an rfid value from its parameter dictionary and hands it to
 * OnListenEnterFunc. From there, SaveHandCardsFunc looks up the card and replaces the shared
 * MainCon.HandCardDetailList, and OnSubmit checks every listed card against that same list before
 * calling the service. Results and errors are shown through the view's snackbar message queue.
 */
using DRAROTRA.Dto.request;
using DRAROTRA.Dto.response;
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using BN_Utils.Extensions;
using BN_Utils.Helpers;
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels.ManualOpen
{
    /// <summary>
    /// Implements IHandCardExecute so that StartReading can register this instance with
    /// ActDllHandler.
    /// </summary>
    public class ManualOpenViewModel : BaseViewModel, IHandCardExecute
    {
        #region 属性

        private bool _singlePeople = true;

        /// <summary>
        /// 单人进入
        /// </summary>
        public bool SinglePeople
        {
            get { return _singlePeople; }
            set { _singlePeople = value; RaisePropertyChanged("SinglePeople"); }
        }

        private bool _morePeople = true;

        /// <summary>
        /// 多人进入
        /// </summary>
        public bool MorePeople
        {
            get { return _morePeople; }
            set { _morePeople = value; RaisePropertyChanged("MorePeople"); }
        }

        private bool _isBoy = true;

        /// <summary>
        /// 男生
        /// </summary>
        public bool IsBoy
        {
            get { return _isBoy; }
            set { _isBoy = value; RaisePropertyChanged("IsBoy"); }
        }
        private bool _isGirl = true;

        /// <summary>
        /// 女生
        /// </summary>
        public bool IsGirl
        {
            get { return _isGirl; }
            set { _isGirl = value; RaisePropertyChanged("IsGirl"); }
        }

        private bool _isEnableClick = true;

        /// <summary>
        /// 手牌是否可以点击
        /// </summary>
        public bool IsEnableClick
        {
            get { return _isEnableClick; }
            set { _isEnableClick = value; RaisePropertyChanged("IsEnableClick"); }
        }

        private bool _isEnable = true;

        /// <summary>
        /// 是否可点击
        /// </summary>
        public bool IsEnable
        {
            get { return _isEnable; }
            set { _isEnable = value; RaisePropertyChanged("IsEnable"); }
        }

        private string _newHandCard;

        /// <summary>
        /// 新增手牌
        /// </summary>
        public string NewHandCard
        {
            get { return _newHandCard; }
            set { _newHandCard = value; RaisePropertyChanged("NewHandCard"); }
        }

        private bool _isFlilpped = true;

        /// <summary>
        /// 是否翻转手牌
        /// </summary>
        public bool IsFlilpped
        {
            get { return _isFlilpped; }
            set { _isFlilpped = value; RaisePropertyChanged("IsFlilpped"); }
        }

        private string _handCardDesc;

        /// <summary>
        /// 手牌描述
        /// </summary>
        public string HandCardDesc
        {
            get { return _handCardDesc; }
            set { _handCardDesc = value; RaisePropertyChanged("HandCardDesc"); }
        }

        /// <summary>
        /// Starts as an empty collection, so the Count check in OnSubmit has a list to read before
        /// any card is added.
        /// </summary>
        private ObservableCollection<HandCardViewModel> _sourceHandList = new ObservableCollection<HandCardViewModel>();

        /// <summary>
        /// 手牌列表
        /// </summary>
        public ObservableCollection<HandCardViewModel> SourceHandList
        {
            get { return _sourceHandList; }
            set { _sourceHandList = value; RaisePropertyChanged("SourceHandList"); }
        }

        /// <summary>
        /// 保存手牌的接口组
        /// </summary>
        private IBAA01Service _baa01Service;

        private IBAA01Service Baa01Service
        {
            get { return _baa01Service; }
            set { _baa01Service = value; }
        }

        private string _clearHandCardErrorTip;

        /// <summary>
        /// 读卡提示
        /// </summary>
        public string ClearHandCardErrorTip
        {
            get { return _clearHandCardErrorTip; }
            set { _clearHandCardErrorTip = value; RaisePropertyChanged("ClearHandCardErrorTip"); }
        }

        /// <summary>
        /// 验卡中
        /// </summary>
        public bool IsTessCardDialogShowed { get; set; }

        #endregion 属性

        #region 命令

        /// <summary>
        /// 监控表单enter键
        /// </summary>
        private DelegateCommand _onListenEnterCommand;

        public DelegateCommand OnListenEnterCommand
        {
            get { return _onListenEnterCommand; }
            set { _onListenEnterCommand = value; }
        }

        /// <summary>
        /// 文本框的点击
        /// </summary>
        private DelegateCommand _OnSelectRadioCommand;

        public DelegateCommand OnSelectRadioCommand
        {
            get { return _OnSelectRadioCommand; }
            set { _OnSelectRadioCommand = value; }
        }

        /// <summary>
        /// 提交申请
        /// </summary>
        private DelegateCommand _onSubmitCommand;

        public DelegateCommand OnSubmitCommand
        {
            get { return _onSubmitCommand; }
            set { _onSubmitCommand = value; }
        }

        /// <summary>
        /// 建立UI界面的关联性
        /// </summary>
        private ManualOpenView _view;

        public ManualOpenView view
        {
            get { return _view; }
            set { _view = value; }
        }

        #endregion 命令

        public ManualOpenViewModel(ManualOpenView view, int mode)
        {
            this.view = view; // 保存对视图的引用
            // Assigning the field back through the setter raises PropertyChanged for
            // SourceHandList once the view is attached.
            SourceHandList = _sourceHandList;//重新赋值
            // The same service instance serves both the card lookup in SaveHandCardsFunc and the
            // batch call in OnSubmit.
            Baa01Service = new BAA01Service();
            //监听表单回车事件
            OnListenEnterCommand = new DelegateCommand(OnListenEnterFunc);
            //单选按钮事件
            OnSelectRadioCommand = new DelegateCommand(SelectRadioFunc);
            //保存申请
            OnSubmitCommand = new DelegateCommand(OnSubmit);
        }

        #region 读取手牌

        /// <summary>
        /// 开始读卡
        /// </summary>
        public void StartReading()
        {
            // Clears the previous read tip before a new read session starts.
            ClearHandCardErrorTip = "";
            ActDllHandler.SetReadMode(this);
        }

        /// <summary>
        /// 停止读卡
        /// </summary>
        public void StopReading()
        {
            ActDllHandler.StopReadMode();
        }

        /// <summary>
        /// 读取手牌
        /// </summary>
        /// <param name="e"></param>
        private void SelectRadioFunc(object e)
        {
            //RFID为空，不做此次请求
            if (string.IsNullOrEmpty(NewHandCard))
            {
                return;
            }
            // Sets the flag only when a card number has been entered; empty input leaves it
            // unchanged.
            IsTessCardDialogShowed = true;
        }

        /// <summary>
        /// 提交申报
        /// </summary>
        /// <param name="obj"></param>
        public async void OnSubmit(object obj)
        {
            #region 检查手牌

            // An empty list stops the submit before any lookup or service call.
            if (SourceHandList.Count == 0)
            {
                ShowMsgBox("请录入手牌", false);
                return;
            }
            // The prefix is three characters long, so a length above 3 below means at least one
            // card failed. For example, if A1 and B2 fail, the text becomes "手牌：A1、B2、", and
            // TrimEnd shows it as "手牌：A1、B2".
            var handErr = "手牌：";
            foreach (var item in SourceHandList)
            {
                // GetHandDetail searches MainCon.HandCardDetailList by CardNo. A card that is
                // missing from that list, or whose CardExStatus is anything other than 1, is
                // reported as unusable.
                var handDetail = GetHandDetail(item.HandNo);
                if (handDetail == null || handDetail.CardExStatus != 1)
                {
                    handErr += item.HandNo + "、";
                }
            }
            if (handErr.Length > 3)
            {
                ShowMsgBox($"提交失败，{handErr.TrimEnd('、')}不可用", false);
                return;
            }

            // Sends every listed card number in one request with status 1, using the entered
            // description as BookName.
            var request = new BatchHardCardsReq()
            {
                BookName = HandCardDesc,
                CardIDList = SourceHandList.Select(i => i.HandNo).ToList(),
                CardStatusInfo = 1
            };
            var result = await Baa01Service.BatchHardCardsAsync(request);
            // Any non-zero Code is treated as a failure, and the service's own message is shown as
            // is.
            if (result.Code != 0)
            {
                ShowMsgBox(result.Msg, false);
                return;
            }
            ShowMsgBox("开牌成功", true);

            #endregion 检查手牌

        }

        /// <summary>
        /// 监控表单回车事件
        /// </summary>
        /// <param name="obj"></param>
        public void OnListenEnterFunc(object obj)
        {
            // A null argument is ignored, and only the "HandCard" key is handled; any other key
            // does nothing.
            if (obj != null)
            {
                switch (obj.ToString())
                {
                    case "HandCard":
                        if (string.IsNullOrEmpty(NewHandCard)) return;
                        NewHandCard = NewHandCard.Trim(); //保证数据的完整性
                        // After trimming, input longer than 32 characters skips the card lookup
                        // and goes straight to OnSubmit. That submits whatever SourceHandList
                        // already holds and leaves NewHandCard as it is.
                        if (NewHandCard.Length > 32)
                        {
                            OnSubmit(true);
                            return;
                        }
                        // A null result means the lookup failed and a message has already been
                        // shown, so the list and the input stay unchanged.
                        var model = SaveHandCardsFunc(NewHandCard, "");
                        if (model == null)
                        {
                            return;
                        }
                        var _handCardList = new List<HandCardViewModel>();
                        // Replaces the bound collection with a new empty one, so after each
                        // successful read the list holds exactly one card.
                        SourceHandList = new ObservableCollection<HandCardViewModel>(_handCardList);

                        SourceHandList.Add(new HandCardViewModel(this)
                        {
                            Detail = model,
                            JinKaCardNo = model.CardNo,
                            HandDesc = "胸前专用手牌"
                        });

                        // Clears the input so the next typed or read card starts from an empty
                        // field.
                        NewHandCard = "";

                        // Submits immediately after every card is added. Because OnSubmit is async
                        // void, this call returns before the service request completes.
                        OnSubmit(true);

                        break;

                }
            }
        }

        #endregion 读取手牌

        /// <summary>
        /// 执行手牌操作
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public bool Execute(Dictionary<string, object> parameters)
        {
            object rfid;
            // A null dictionary, a missing "rfid" key or a null value leaves the state untouched;
            // the method returns true in every case.
            if (parameters != null && parameters.TryGetValue("rfid", out rfid) && rfid != null)
            {
                NewHandCard = rfid.ToString();
                OnListenEnterFunc("HandCard");
            }
            return true;
        }

        /// <summary>
        /// 保存手牌信息   根据RFID匹配CardNo  手牌库保存
        /// </summary>
        /// <param name="rfid"></param>
        /// <returns></returns>
        private HandCardDetailModel SaveHandCardsFunc(string rfid, string cardNo)
        {
            var _hardCardList = new List<HandCardDetailModel>();
            HandCardDetailModel card;
            try
            {
                // Only BnException is caught and shown as a message; any other exception from the
                // lookup propagates to the caller.
                card = Baa01Service.GetCardInfo(rfid);
            }
            catch (BN_Base.Comm.BnException ex)
            {
                ShowMsgBox(ex.Message, false);
                return null;
            }
            if (card != null)
            {
                // Stamps the RFID on the card so that the RFID_Num match below and
                // ChangeHandCardStatus can find it.
                card.RFID_Num = rfid;
                _hardCardList.Add(card);
            }
            // Overwrites the shared list with at most this one card. Earlier entries are dropped,
            // and a failed lookup leaves the list empty, so later GetHandDetail calls only see the
            // last card read.
            MainCon.HandCardDetailList = _hardCardList;
            // The list holds at most the card just stamped with this RFID, so the result is null
            // exactly when the service returned no card.
            var model = _hardCardList.Where(p => p.RFID_Num == rfid).FirstOrDefault();
            if (model == null)
            {
                ShowMsgBox("此手牌无效!", false);
                return null;
            }
            // A non-empty cardNo overrides the number from the service; OnListenEnterFunc passes
            // an empty string, so it keeps the service value.
            if (!string.IsNullOrEmpty(cardNo))
                model.CardNo = cardNo;
            return model;
        }

        /// <summary>
        /// For the "HandCard" key with a non-empty NewHandCard, this only trims the input; any
        /// other key, or empty input, changes nothing.
        /// </summary>
        private void shuaxihsouya(string e, bool o = false)
        {
            switch (e)
            {
                case "HandCard":

                    #region 手牌添加

                    if (string.IsNullOrEmpty(NewHandCard))
                    {
                        return;
                    }

                    NewHandCard = NewHandCard.Trim(); //保证数据的完整性

                    #endregion 手牌添加

                    break;

            }
        }

        /// <summary>
        /// 改变手牌的状态
        /// </summary>
        /// <param name="cardList">手牌列表</param>
        /// <param name="status">1有效  2无效</param>
        /// <returns></returns>
        public bool ChangeHandCardStatus(List<string> cardList, int status)
        {
            // Sets CardState on every entry in the shared list whose RFID_Num matches, skips
            // numbers it does not find, and always returns true. A null cardList throws when the
            // loop starts.
            foreach (string card in cardList)
            {
                if (MainCon.HandCardDetailList.Where(P => P.RFID_Num == card).Count() > 0)
                {
                    MainCon.HandCardDetailList.Where(P => P.RFID_Num == card).ToList().ForEach(P => P.CardState = status);
                }
            }
            return true;
        }

        /// <summary>
        /// 获取手牌信息
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public HandCardDetailModel GetHandDetail(string cardNo)
        {
            // Matches on CardNo, not RFID_Num, and returns the first hit, or null when nothing
            // matches.
            var handCard = MainCon.HandCardDetailList.Where(P => P.CardNo == cardNo).FirstOrDefault();
            return handCard;
        }

        /// <summary>
        /// 提示 (界面的提示条)
        /// </summary>
        private void ShowMsgBox(string msg, bool isSuccess)
        {
            // With no view or no message queue, the message is dropped without any error.
            view?.manualOpenViewSnackeBar.MessageQueue?.Enqueue(msg);
        }
    }

}
