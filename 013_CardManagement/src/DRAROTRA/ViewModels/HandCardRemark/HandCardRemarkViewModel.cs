/*
 * Links a resource card to a wristband and saves that link through the service. Execute clears the
 * list, reads an optional "rfid" entry and looks up the wristband. The lookup puts the card number
 * into NewHandCard and adds the card to SourceHandList. OnClickSubmit looks up a typed number only
 * when no card was read, then saves a remark and the quantity text through IssueCard. The Enter
 * command switches the view between wristband entry and quantity entry, and all messages go to the
 * view's snackbar.
 */
using DRAROTRA.Dto.request;
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils.HandCard;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels.HandCardRemark
{
    /// <summary>
    /// ViewModel用于处理HandCardRemark界面以及逻辑
    /// </summary>
    public class HandCardRemarkViewModel : BaseViewModel, IHandCardExecute
    {
        #region Properties

        /// <summary>
        /// 资源手环列表
        /// </summary>
        public ObservableCollection<HandCardDetailModel> SourceHandList { get; set; }

        /// <summary>
        /// 用于控制按钮是否可以点击
        /// </summary>
        public bool IsEnableClick { get { return _isEnableClick; } set { _isEnableClick = value; RaisePropertyChanged(); } }

        /// <summary>
        /// Starts true so the bound buttons work before any save; OnClickSubmit turns it off only
        /// while IssueCard is awaited.
        /// </summary>
        private bool _isEnableClick = true;

        /// <summary>
        /// 用于记录新手环
        /// </summary>
        public string NewHandCard { get { return _newHandCard; } set { _newHandCard = value; RaisePropertyChanged(); } }

        private string _newHandCard;

        /// <summary>
        /// 手环描述
        /// </summary>
        public string HandCardDesc { get; set; }

        /// <summary>
        /// 监听回车键发送命令
        /// </summary>
        public DelegateCommand OnListenEnterCommand { get; set; }

        /// <summary>
        /// 单击手环列表，发送命令
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get; set; }

        #endregion

        #region Variables

        /// <summary>
        /// 定义Service
        /// </summary>
        private IBAA01Service _service { get; set; }

        /// <summary>
        /// 定义实例化实体
        /// </summary>
        private HandCardRemarkView _view { get; set; }

        /// <summary>
        /// 资源卡卡号
        /// </summary>
        private string _cardNo;

        #endregion

        #region Initialize

        /// <summary>
        /// 构造函数
        /// </summary>
        public HandCardRemarkViewModel(HandCardRemarkView view, string cardNo)
        {
            _view = view;
            _cardNo = cardNo;
            // The service is created here, so each view model gets its own instance.
            _service = new BAA01Service();

            SourceHandList = new ObservableCollection<HandCardDetailModel>();

            // Prefix for the saved remark. For example, card "A1" and wristband "B7" give
            // "将资源卡A1换成B7".
            HandCardDesc = $"将资源卡{cardNo}换成";

            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);

            OnListenEnterCommand = new DelegateCommand(e =>
            {
                // The command parameter must be a boxed int. A value of 1 shows the quantity
                // input, and any other value brings back the wristband input and description.
                if ((int)e == 1)
                {
                    _view.TxtHandCard.Visibility = Visibility.Collapsed;
                    _view.TxtDesc.Visibility = Visibility.Collapsed;

                    _view.TxtNumber.Visibility = Visibility.Visible;
                    _view.txt_NUM.Visibility = Visibility.Visible;
                }
                else
                {
                    _view.txt_NUM.Visibility = Visibility.Collapsed;
                    _view.TxtNumber.Visibility = Visibility.Collapsed;

                    _view.TxtHandCard.Visibility = Visibility.Visible;
                    _view.TxtDesc.Visibility = Visibility.Visible;
                }
            });
        }

        #endregion

        #region Execute

        /// <summary>
        /// HandCardRemarkViewModel needs to execute some specified actions.
        /// </summary>
        /// <param name="parameters"> A common parameter container to pass into each method.</param>
        public bool Execute(Dictionary<string, object> parameters)
        {
            // Focus goes to the wristband box so the next typed or scanned input lands there.
            _view.TxtHandCard.Focus();

            // An empty list means no card has been read yet, and OnClickSubmit checks for this
            // before looking up a typed number.
            SourceHandList.Clear();

            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);

            _view.Name = string.Empty;

            //读到的手环
            object rfid;
            // If the key is absent, rfid stays null and the lookup runs with both identifiers
            // null.
            parameters.TryGetValue("rfid", out rfid);
            GetHandCardInfo(null, rfid?.ToString());

            return true;
        }

        /// <summary>
        /// 检查是否自己
        /// </summary>
        /// <param name="handNo">手环卡号</param>
        /// <param name="rfid">RFID</param>
        /// <returns>
        /// 验证手环卡号成功后返回实体，然后返回True;
        /// 验证失败返回False
        /// </returns>
        private bool GetHandCardInfo(string handNo, string rfid)
        {
            HandCardDetailModel card;
            try
            {
                // Callers fill either the typed card number or the RFID uid and pass null for the
                // other.
                card = _service.GetHardInfo(new GetHandCardInfoReq { cardno = handNo, cardUid = rfid });
            }
            catch (BnException ex)
            {
                // Only BnException is turned into a message; any other exception passes up to the
                // caller.
                ShowErrMsg(ex.Message);
                return false;
            }
            if (card == null)
            {
                ShowErrMsg("无此手环");
                return false;
            }
            // The typed text is replaced with the number the service returned, and the list entry
            // stops later submits from looking it up again.
            NewHandCard = card.cardno;
            SourceHandList.Add(card);
            return true;
        }

        #endregion

        #region Event

        /// <summary>
        /// 手环按钮单击事件
        /// </summary>
        /// <param name="obj">参数</param>
        public async void OnClickSubmit(object obj)
        {
            //未读卡时按输入的编号查
            if (SourceHandList.Count == 0 && !string.IsNullOrEmpty(NewHandCard) && !GetHandCardInfo(NewHandCard, null))
            {
                // The typed number was not found; GetHandCardInfo has already shown why, so
                // nothing is saved.
                return;
            }

            // Disabled while the save is pending so bound buttons can't start a second save.
            IsEnableClick = false;
            try
            {
                //资源卡的备注 (换成的手环) 与数量
                bool ok = await _service.IssueCard(_cardNo, string.IsNullOrEmpty(NewHandCard) ? null : HandCardDesc + NewHandCard, _view.txt_NUM.Text);
                // An empty NewHandCard saves a null remark. The quantity is passed as the raw text
                // of txt_NUM.
                ShowErrMsg(ok ? "保存成功" : "保存失败");
            }
            catch (BnException ex)
            {
                ShowErrMsg(ex.Message);
            }
            // Turned back on after success, a failed save or a caught BnException.
            IsEnableClick = true;
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            // If the snackbar has no message queue, the message is silently dropped.
            _view.handCardRemarkSnackeBar.MessageQueue?.Enqueue(msg);
        }

        /// <summary>
        /// 设置播放菜单文字
        /// </summary>
        /// <param name="text">菜单文字</param>
        private void SetMenuText(string text)
        {
        }

        #endregion
    }
}
