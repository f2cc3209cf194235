/*
 * Handles swapping a tourist's old hand card for a new one in two steps. A card arrives either as
 * typed text on Enter, looked up by card number, or as an rfid passed to Execute, looked up by
 * inner code. Both routes lead to OperatorReadOrInput. While OldHandNo is empty, the card found
 * fills the old-card fields and enables the new-card input. After that, the next card found is
 * taken as the new one and sent with the old number to ChangeTouristHandCard. Lookup and change
 * errors appear as snackbar messages in the view.
 */
using DRAROTRA.Dto.request;
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Collections.Generic;
using BN_Utils.Utils.HandCard;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels.ChangeHandCard
{
    public class ChangeHandCardViewModel : BaseViewModel, IHandCardExecute
    {
        /// <summary>
        /// 旧腕带Rfid输入框文本
        /// </summary>
        private string inputOldHandCard;
        /// <summary>
        /// 新腕带Rfid输入框文本
        /// </summary>
        private string inputNewHandCard;
        /// <summary>
        /// Enable flags for the two inputs; once the old card is read, the old input is switched
        /// off and the new one on.
        /// </summary>
        private bool isEnableOldCard;
        private bool isEnableNewCard;
        /// <summary>
        /// These hold the strings Visible or Collapsed, which the read and reload methods set.
        /// </summary>
        private string oldVisibility;
        private string newVisibility;
        /// <summary>
        /// 旧腕带编号
        /// </summary>
        private string oldHandNo;
        /// <summary>
        /// 旧手环状态
        /// </summary>
        private string oldStatus;
        /// <summary>
        /// 新腕带编号
        /// </summary>
        private string newHandNo;
        /// <summary>
        /// 新手环状态
        /// </summary>
        private string newStatus;
        /// <summary>
        /// 确认转押
        /// </summary>
        private DelegateCommand onListenEnterCommand;
        /// <summary>
        /// 业务服务
        /// </summary>
        private IBAA01Service service;
        /// <summary>
        /// 旧腕带按钮-文本
        /// </summary>
        private string oldButtonContent;
        /// <summary>
        /// 新腕带按钮-文本
        /// </summary>
        private string newButtonContent;
        /// <summary>
        /// 旧腕带按钮-显示
        /// </summary>
        private int oldButtonVisibility;

        /// <summary>
        /// 视图
        /// </summary>
        private ChangeHandCardView changeHandCardView;

        public string InputOldHandCard
        {
            get
            {
                return inputOldHandCard;
            }
            set
            {
                // Public state is written through SetProperty with the property's own name, while
                // the private service and button properties below assign their fields directly.
                SetProperty(ref inputOldHandCard, value, "InputOldHandCard");
            }
        }

        public string InputNewHandCard
        {
            get
            {
                return inputNewHandCard;
            }
            set
            {
                SetProperty(ref inputNewHandCard, value, "InputNewHandCard");
            }
        }

        public bool IsEnableOldCard
        {
            get
            {
                return isEnableOldCard;
            }
            set
            {
                SetProperty(ref isEnableOldCard, value, "IsEnableOldCard");
            }
        }

        public bool IsEnableNewCard
        {
            get
            {
                return isEnableNewCard;
            }
            set
            {
                SetProperty(ref isEnableNewCard, value, "IsEnableNewCard");
            }
        }

        public string OldVisibility
        {
            get
            {
                return oldVisibility;
            }
            set
            {
                SetProperty(ref oldVisibility, value, "OldVisibility");
            }
        }

        public string NewVisibility
        {
            get
            {
                return newVisibility;
            }
            set
            {
                SetProperty(ref newVisibility, value, "NewVisibility");
            }
        }

        public string OldHandNo
        {
            get
            {
                return oldHandNo;
            }
            set
            {
                SetProperty(ref oldHandNo, value, "OldHandNo");
            }
        }

        public string OldStatus
        {
            get
            {
                return oldStatus;
            }
            set
            {
                SetProperty(ref oldStatus, value, "OldStatus");
            }
        }

        public string NewHandNo
        {
            get
            {
                return newHandNo;
            }
            set
            {
                SetProperty(ref newHandNo, value, "NewHandNo");
            }
        }

        public string NewStatus
        {
            get
            {
                return newStatus;
            }
            set
            {
                SetProperty(ref newStatus, value, "NewStatus");
            }
        }

        /// <summary>
        /// 获取监听回车命令
        /// </summary>
        public DelegateCommand OnListenEnterCommand
        {
            get
            {
                return onListenEnterCommand;
            }
            set
            {
                SetProperty(ref onListenEnterCommand, value, "OnListenEnterCommand");
            }
        }

        /// <summary>
        /// 业务服务
        /// </summary>
        private IBAA01Service Service
        {
            get
            {
                // Created once in the constructor as a BAA01Service and used for both the card
                // lookup and the change call.
                return service;
            }
            set
            {
                service = value;
            }
        }

        private string OldButtonContent
        {
            get
            {
                return oldButtonContent;
            }
            set
            {
                oldButtonContent = value;
            }
        }

        private string NewButtonContent
        {
            get
            {
                return newButtonContent;
            }
            set
            {
                newButtonContent = value;
            }
        }

        private int OldButtonVisibility
        {
            get
            {
                return oldButtonVisibility;
            }
            set
            {
                oldButtonVisibility = value;
            }
        }

        /// <summary>
        /// 视图
        /// </summary>
        public ChangeHandCardView view
        {
            get
            {
                return changeHandCardView;
            }
            set
            {
                SetProperty(ref changeHandCardView, value, "view");
            }
        }

        public ChangeHandCardViewModel(ChangeHandCardView view)
        {
            // The view is stored first because ShowErrMsg reaches the snackbar through it.
            this.view = view;
            // The service must exist before any card is looked up.
            Service = new BAA01Service();
            OnListenEnterCommand = new DelegateCommand(OnListenEnter);
            // Starting state: the old-card input is enabled, and the new-card input is disabled
            // and cleared.
            ReloadNewCard();
            // With null parameters, Execute only returns true, so this call reads no card.
            Execute(null);
        }

        /// <summary>
        /// 回车: 先旧腕带, 再新腕带
        /// </summary>
        private async void OnListenEnter(object e)
        {
            // The typed value is passed as a card number with no rfid. The old-card text is used
            // until OldHandNo is filled, then the new-card text.
            OperatorReadOrInput(string.IsNullOrEmpty(OldHandNo) ? InputOldHandCard : InputNewHandCard, null);
        }

        /// <summary>
        /// 参数1：腕带号|扫描总数
        /// 参数2：符合条件扫描总数
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public bool Execute(Dictionary<string, object> parameters)
        {
            object rfid;
            // Only a non-null "rfid" entry triggers a read, passed as the inner code with no card
            // number; a null dictionary or any other content does nothing.
            if (parameters != null && parameters.TryGetValue("rfid", out rfid) && rfid != null)
            {
                OperatorReadOrInput(null, rfid.ToString());
            }
            // True is returned in every case, whether or not the read or change succeeded.
            return true;
        }

        /// <summary>
        /// 获取手环详细信息
        /// </summary>
        /// <param name="handNo">手环编号</param>
        /// <param name="rfid">手环内码</param>
        /// <returns></returns>
        private HandCardDetailModel GetHandCardInfo(string handNo, string rfid)
        {
            try
            {
                // The request carries whichever of number or rfid the caller supplied; the other
                // is null.
                HandCardDetailModel card = Service.GetHardInfo(new GetHandCardInfoReq { cardno = handNo, cardUid = rfid });
                // A null result shows a message and is still returned, so the caller must test for
                // null.
                if (card == null)
                {
                    ShowErrMsg("无此手环");
                }
                return card;
            }
            catch (BnException ex)
            {
                // Only BnException is caught; its message is shown and null returned, while other
                // exception types reach the caller.
                ShowErrMsg(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 运营已录入手环：按照编号读取 未录入手环：按照内码
        /// </summary>
        /// <param name="handNo"></param>
        /// <param name="rfid"></param>
        private bool OperatorReadOrInput(string handNo, string rfid)
        {
            HandCardDetailModel card = GetHandCardInfo(handNo, rfid);
            if (card == null)
            {
                return false;
            }
            // An empty OldHandNo means no old card is held yet, so this card becomes the old one,
            // whichever input it came from.
            if (string.IsNullOrEmpty(OldHandNo))
            {
                //旧腕带
                OldHandNo = card.cardno;
                // The status text is looked up in GlobalManager.HandCardStatus_company using the
                // card's status as the key.
                OldStatus = GlobalManager.HandCardStatus_company[card.status];
                OldVisibility = "Visible";
                // Lock the old input and open the new one, so the next Enter or scan goes to the
                // change step.
                IsEnableOldCard = false;
                IsEnableNewCard = true;
                return true;
            }
            //新腕带: 换牌 (ChangeHardCard)
            NewHandNo = card.cardno;
            // Result blocks until the service returns its code.
            int rtn = Service.ChangeTouristHandCard(OldHandNo, NewHandNo).Result;
            // Any code other than Suc counts as failure: NoStaus shows the already-used-or-lost
            // message, and every other code shows a general failure. OldHandNo is kept, so the
            // next card read retries the change against the same old card.
            if (rtn != (int)CommonEnums.ServerMessageEnum.Suc)
            {
                ShowErrMsg(rtn == (int)CommonEnums.ServerMessageEnum.NoStaus ? "手环已经被使用或者已被挂失！" : "换牌失败");
                return false;
            }
            // On success, show the new card's status panel.
            ShowNewCardStatus(NewHandNo);
            // Both inputs are now disabled; only the reload and reset methods set them back to
            // true.
            IsEnableNewCard = false;
            return true;
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            // If the view or its message queue is null, the message is dropped without being
            // shown.
            view?.changeHandCardSnackeBar.MessageQueue?.Enqueue(msg);
        }

        private bool CheckCards()
        {
            return true;
        }

        private void ShowNewCardStatus(string e)
        {
            // The status shown is always the entry at key 16 of HandCardStatus_company, whatever
            // status the new card's own lookup returned.
            NewStatus = GlobalManager.HandCardStatus_company[16];
            this.NewVisibility = "Visible";
        }

        /// <summary>
        /// 重新读取旧腕带
        /// </summary>
        private void ReloadOldCard()
        {
            // Clears both cards and reopens both inputs. Because OldHandNo is empty again, the
            // next card read is treated as the old card. InputOldHandCard keeps its text.
            IsEnableNewCard = true;
            IsEnableOldCard = true;
            OldHandNo = "";
            OldStatus = "";
            NewHandNo = "";
            NewStatus = "";
            InputNewHandCard = "";
            OldVisibility = "Collapsed";
            NewVisibility = "Collapsed";
            OldButtonContent = "重新读取";
            OldButtonVisibility = 0;
            NewButtonContent = "重新读取";
        }

        /// <summary>
        /// 重新读取新腕带
        /// </summary>
        private void ReloadNewCard()
        {
            // Clears only the new-card side and reopens the old input. OldHandNo is left as it is,
            // so if it is set, the next card read still goes to the change step.
            IsEnableNewCard = false;
            NewVisibility = "Collapsed";
            NewHandNo = "";
            NewStatus = "";
            IsEnableOldCard = true;
            InputNewHandCard = "";
        }

        private void ResetAll()
        {
            // Sets the same values as ReloadOldCard, returning every field to the first-step
            // state.
            IsEnableNewCard = true;
            IsEnableOldCard = true;
            OldHandNo = "";
            OldStatus = "";
            NewHandNo = "";
            NewStatus = "";
            InputNewHandCard = "";
            OldVisibility = "Collapsed";
            NewVisibility = "Collapsed";
            OldButtonContent = "重新读取";
            OldButtonVisibility = 0;
            NewButtonContent = "重新读取";
        }
    }
}
