/*
 * Drives a hand-card operator screen. A card number, either passed to the constructor or typed and
 * confirmed with Enter, is checked by the view on first entry. It is then looked up through the
 * BAA01 service, and the bound list is replaced with that single card. Adding a team instead
 * appends every card in that card's group, skipping numbers already listed. Service errors arrive
 * as BnException and go through ShowErrMsg, which queues the text on the view's message bar on the
 * view's dispatcher. Most operations need the view passed to the constructor, since validation,
 * enabling the tab control and messages all go through it.
 */
using DRAROTRA.Dto;
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BN_Base.Comm;
using DRAROTRA.Dto.request;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels.HandOperator
{
    /// <summary>
    /// 手持机View
    /// </summary>
    public class OperatorViewModel : BaseViewModel, BN_Utils.Utils.HandCard.IHandCardExecute
    {
        /// <summary>
        /// 全部位置详情
        /// </summary>
        private ObservableCollection<HandDetailViewModel> _sourceHandCard;

        /// <summary>
        /// 是否可点击
        /// </summary>
        private bool _isEnableClick = true;

        /// <summary>
        /// 验箱输入值
        /// </summary>
        private string _newHandCard;

        /// <summary>
        /// 是否显示进度条
        /// </summary>
        private bool _isShowProgress = true;

        /// <summary>
        /// Message
        /// </summary>
        private object _progressDialog;

        /// <summary>
        /// Created in the constructor. Every lookup and status change reads this field, so
        /// replacing it through baa01Interface affects all later calls.
        /// </summary>
        private IBAA01Service _baa01Service;
        private DelegateCommand _onListenEnterCommand;
        private DelegateCommand _onAddTeamCommand;
        /// <summary>
        /// Checked for null before validation, team adding and messages, but StartReading uses it
        /// unchecked.
        /// </summary>
        private OperatorView _view;

        /// <summary>
        /// 全部位置详情
        /// </summary>
        public ObservableCollection<HandDetailViewModel> SourceHandCard
        {
            get { return _sourceHandCard; }
            set
            {
                _sourceHandCard = value;
                OnPropertyChanged("SourceHandCard");
            }
        }

        /// <summary>
        /// 是否可点击
        /// </summary>
        public bool IsEnableClick
        {
            get { return _isEnableClick; }
            set
            {
                _isEnableClick = value;
                OnPropertyChanged("IsEnableClick");
            }
        }

        /// <summary>
        /// 验箱输入值
        /// </summary>
        public string NewHandCard
        {
            get { return _newHandCard; }
            set
            {
                _newHandCard = value;
                OnPropertyChanged("NewHandCard");
            }
        }

        /// <summary>
        /// 是否显示进度条
        /// </summary>
        public bool IsShowProgress
        {
            get { return _isShowProgress; }
            set
            {
                // Starts true. ShowErrMsg turns it off unless called with flg set.
                _isShowProgress = value;
                OnPropertyChanged("IsShowProgress");
            }
        }

        /// <summary>
        /// Message
        /// </summary>
        public object ProgressDialog
        {
            // Holds the text of the last message passed to ShowErrMsg, which writes the field
            // directly and so raises no change event for this property.
            get { return _progressDialog; }
            set
            {
                _progressDialog = value;
                OnPropertyChanged("ProgressDialog");
            }
        }

        public IBAA01Service baa01Interface
        {
            get { return _baa01Service; }
            set { _baa01Service = value; }
        }

        public DelegateCommand OnListenEnterCommand
        {
            get { return _onListenEnterCommand; }
            set
            {
                _onListenEnterCommand = value;
                OnPropertyChanged("OnListenEnterCommand");
            }
        }

        public DelegateCommand OnAddTeamCommand
        {
            get { return _onAddTeamCommand; }
            set
            {
                _onAddTeamCommand = value;
                OnPropertyChanged("OnAddTeamCommand");
            }
        }

        public OperatorView view
        {
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public OperatorViewModel(DRAROTRA.Views.OperatorView view ,string cardNo )
        {
            #region 引用BAA01Service依赖接口
            // Must be set before the card lookup below, which calls the service immediately when a
            // card number is given.
            baa01Interface = new BAA01Service();
            #endregion

            _view = view;

            OnListenEnterCommand = new DelegateCommand(OnListenEnterFunc);
            OnAddTeamCommand = new DelegateCommand(OnAddTeamFunc);

            // A null, empty or whitespace-only number skips the initial lookup and leaves the list
            // empty.
            if (!string.IsNullOrWhiteSpace(cardNo))
            {
                // Sets the backing field, so no PropertyChanged is raised for NewHandCard here.
                _newHandCard =  cardNo;
                // 获取列表信息
                GetHandCardInfoFunc(cardNo, "");
            }
        }

        /// <summary>
        /// 开始读取
        /// </summary>
        public void StartReading()
        {
            // Requires a non-null view.
            this._view.Show();
        }

        #region 标签缓存回车键事件
        /// <summary>
        /// 标签缓存回车键事件
        /// </summary>
        /// <param name="e"></param>
        private async void OnListenEnterFunc(object e)
        {
            // Only null or empty is rejected here. Whitespace input passes on to view validation
            // or lookup.
            if (string.IsNullOrEmpty(NewHandCard))
            {
                ShowErrMsg("请输入手牌编号");
                return;
            }
            // While the view's Flag is false, each entry is validated. Once one passes, Flag is
            // set and later entries go straight to the lookup without ValidateCardNo or
            // BaseValidateCardNo.
            if (this._view != null && !this._view.Flag )
            {
                if (!this._view.ValidateCardNo(NewHandCard))
                {
                    ShowErrMsg(string.Format("手牌编号不正确：{0}", NewHandCard));

                    // Clears the rejected input so it can be retyped. Flag stays false, so the
                    // next entry is validated again.
                    NewHandCard = "";
                    return;
                }
                this._view.BaseValidateCardNo(NewHandCard);
                
                 // 扫描切换是否可以使用
                this._view.TabCtrl.IsEnabled = true;
                this._view.Flag = true;
            }

            // 获取列表信息
            GetHandCardInfoFunc(NewHandCard, "");
        }
        #endregion

        #region 添加班组事件
        /// <summary>
        /// 添加班组事件
        /// </summary>
        /// <param name="obj"></param>
        public async void OnAddTeamFunc(object obj)
        {
            if (this._view == null)
            {
                this.ShowErrMsg("手牌操作界面未打开");
                return;
            }
            if (string.IsNullOrEmpty(NewHandCard))
            {
                this.ShowErrMsg("请先输入手牌编号");
                return;
            }
            // 手牌所在的组
            List<GroupHandCardModel> result;
            try
            {
                // Runs the group query on a thread-pool thread so the UI is not blocked while
                // waiting. Only BnException is handled.
                result = await Task.Run(() => _baa01Service.GetHardCardGroupList(new GetHandCardInfoReq { cardno = NewHandCard }));
            }
            catch (BnException ex)
            {
                // 发送错误信息至view
                this.ShowErrMsg(ex.Message);
                return;
            }
            // Null and an empty list are both treated as the card having no group.
            if (result == null || result.Count == 0)
            {
                this.ShowErrMsg("此手牌没有组");
                return;
            }
            // 组内各手牌加入列表
            if (SourceHandCard == null)
            {
                SourceHandCard = new ObservableCollection<HandDetailViewModel>();
            }
            // Where is lazy, so each Add is visible to the All check on later items. Example: the
            // list holds A and the group returns A, B, B; only one B is added.
            foreach (var model in result.Where(m => SourceHandCard.All(h => h.CardNo != m.cardno)))
            {
                SourceHandCard.Add(new HandDetailViewModel(this, model));
            }
        }
        #endregion

        /// <summary>
        /// Ignores the parameters and returns true for every call.
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            return true;
        }

        /// <summary>
        /// 获取手持机库区信息
        /// </summary>
        /// <param name="cardNo">集装箱号</param>
        /// <param name="rfid">扫描号</param>
        /// <returns></returns>
        public bool GetHandCardInfoFunc(string cardNo, string rfid)
        {
            // 获取手牌信息
            var handCard =  GetHandDetail(cardNo, rfid);
            // Null means the service returned nothing or threw BnException, whose message is
            // already shown. The current list is left as it was.
            if (handCard == null)
            {
                return false;
            }

            #region 添加信息到列表显示
            ObservableCollection<HandDetailViewModel> handDetailViewModels = new ObservableCollection<HandDetailViewModel>();

            // Copies the detail into a GroupHandCardModel so it builds the same row type as group
            // members. Assigning the new one-item collection below discards any rows added by
            // OnAddTeamFunc.
            handDetailViewModels.Add(new HandDetailViewModel(this, new GroupHandCardModel
            {
                id = handCard.id,
                cardno = handCard.cardno,
                status = handCard.status,
                name = handCard.name,
                createtime = handCard.createtime
            }));


            // 更新
            SourceHandCard = handDetailViewModels;
            #endregion
            return true;
        }

        /// <summary>
        /// 批量根据预提单号修改箱状态
        /// </summary>
        /// <param name="cardList">集装箱号</param>
        /// <param name="status">状态</param>
        /// <param name="staffId">审核人</param>
        /// <returns>操作结果</returns>
        public OperatorData ChangeHandCardStatus(List<string> cardList,int status, string staffId = null)
        {
            // 修改完之后在进行下载处理
            var result = _baa01Service.ChangeHandCardStatus(cardList, status, staffId).Result;
            // The .Result above blocks the calling thread until the service task finishes. Any
            // status other than 1 counts as failure, and the caller then gets a new default
            // OperatorData instead of the failed result.
            if (result.Status != 1)
            {
                // 发送错误信息至view
                this.ShowErrMsg(result.ErrMessage);
                return new OperatorData();
            }
            return result;
        }

        #region 获取当前数据实体
        /// <summary>
        /// 获取当前数据实体
        /// </summary>
        /// <param name="cardNo">集装箱号</param>
        /// <param name="rfid">扫描号</param>
        /// <returns>当前箱条目数据</returns>
        public HandCardDetailModel GetHandDetail(string cardNo,string rfid)
        {

            // An empty or null rfid is sent as a null cardUid, so the lookup then relies on the
            // card number alone.
            try
            {
                // 卡号或读到的编号的手牌
                return _baa01Service.GetHardInfo(new GetHandCardInfoReq { cardno = cardNo, cardUid = string.IsNullOrEmpty(rfid) ? null : rfid });
            }
            catch (BnException ex)
            {
                this.ShowErrMsg(ex.Message);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Static, so one list is shared by all instances for the life of the process.
        /// </summary>
        private static readonly List<string> HandCards = new List<string>();

        /// <summary>
        /// 保存手持机
        /// </summary>
        /// <param name="cardNo"></param>
        public void SaveHardCard(string cardNo)
        {
            // IndexOf keeps entries unique. Saving "A" twice leaves one "A", and null or empty
            // numbers are never stored.
            if (!string.IsNullOrEmpty(cardNo) && HandCards.IndexOf(cardNo) < 0)
            {
                HandCards.Add(cardNo);
            }
        }

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="msg">消息内容</param>
        public void ShowErrMsg(string msg, bool flg = false)
        {
            // By default the progress indicator is hidden. The message is then queued through the
            // view's Dispatcher.BeginInvoke so it reaches the UI thread even when called after a
            // background await. With no view, nothing is shown.
            if (!flg)
            {
                this.IsShowProgress = false;
            }
            //显示Ｍessage
            _progressDialog = msg;
            //打开message
            this._view?.Dispatcher.BeginInvoke(new Action(() => this._view.operatorSnackeBar.MessageQueue?.Enqueue(_progressDialog)));
        }
    }
}
