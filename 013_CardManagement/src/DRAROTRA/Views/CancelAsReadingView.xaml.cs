/*
 * Runs a card-read prompt window. The constructor registers the window as the target for card
 * reads and undoes that when the window closes. On load it makes one service call chosen by
 * ReadType. Each later read reaches Execute, which stores the card uid and shows a yes/no snackbar
 * through SetReadMode and ShowMessageAsync: yes repeats the service call for the same mode, no
 * closes the window. CardId, CardUid and ReadType are the state these steps share.
 */
using BN_Utils.Utils.HandCard;
using System;
using System.Windows;

using DRAROTRA.IServices;

namespace DRAROTRA.Views
{

    /// <summary>
    /// CancelAsReadingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CancelAsReadingView : Window, IHandCardExecute
    {
        string imgUrl = "";
        string nationalCode = "";
        /// <summary>
        /// Every service call in the window goes through this instance; the baa01Interface property
        /// can replace it.
        /// </summary>
        DRAROTRA.IServices.IBAA01Service _baa01Interface = new DRAROTRA.IServices.BAA01Service.BAA01Service();
        string plainText = "";

        public CancelAsReadingView(string cardId, string type = "READ_ONLY")
        {
            InitializeComponent();
            this.CardId = cardId;
            this.ReadType = type;
            //读卡: 读到的卡交给本界面
            ActDllHandler.SetReadMode(this);
            // Pairs with the SetReadMode registration above, so read mode ends once this window is
            // closed.
            this.Closed += delegate { ActDllHandler.StopReadMode(); };
            this.Loaded += (e, o) =>
            {
                // A null or empty CardId skips the first service call, but the window stays open
                // and still takes card reads; HandCardView passes "" when no hand card is
                // selected.
                if (string.IsNullOrEmpty(this.CardId))
                {
                    return;
                }
                // Only "READ_ONLY" and "ALL" make a call, and any other ReadType does nothing
                // here. In "ALL" mode the uid passed is whatever CardUid holds at load time.
                switch (this.ReadType)
                {
                    case "READ_ONLY":
                        _baa01Interface.CancelAsReadingReadOnlyMode(this.CardId);
                        break;
                    case "ALL":
                        _baa01Interface.CancelAsReadingAllMode(this.CardId, this.CardUid);
                        break;
                    default:
                        break;
                }
            };
        }

        #region Properties
        public string CardUid { get; set; }
        public string CardId { get; set; }
        public IBAA01Service baa01Interface
        {
            get { return _baa01Interface; }
            set { _baa01Interface = value; }
        }

        public string ReadType { get; set; }

        #endregion
        #region Commands
        /// <summary>
        /// 윈도우  종료
        /// </summary>
        public void OnCloseWindow()
        {
            this.Close();
        }
        #endregion

        #region Command Handlers
        /// <summary>
        /// Tp 버튼 클릭 처리
        /// </summary>
        private void OnClickTp(object e, RoutedEventArgs o)
        {
            _baa01Interface.TpButtonFunc();
        }
        #endregion

        /// <summary>
        /// Called with the values of a read card. Only the "CardUid" entry is used: its value is
        /// stored, and a null value stays null. The prompt for the current ReadType is then shown
        /// again. Other keys are ignored, and the method returns true for any dictionary, including
        /// an empty one.
        /// </summary>
        public bool Execute(System.Collections.Generic.Dictionary<string, object> parameters)
        {
            foreach (var item in parameters)
            {
                if (item.Key == "CardUid")
                {
                    this.CardUid = item.Value?.ToString();
                    this.SetReadMode(this.ReadType);
                }
            }
            return true;
        }

        /// <summary>
        /// Each known mode shows the same yes/no prompt. Yes repeats that mode's service call with
        /// the current CardId (and CardUid for "ALL"), and no closes the window. An unknown type
        /// shows nothing.
        /// </summary>
        public void SetReadMode(string type)
        {
            switch (type)
            {
                case "READ_ONLY":
                    this.ShowMessageAsync("지문인식을 다시하시겠습니까?", "네", "아니요",
                       () =>
                       {
                           _baa01Interface.CancelAsReadingReadOnlyMode(this.CardId);
                       },
                       () =>
                       {
                           this.Close();
                       },true);
                    break;
                case "ALL":
                    this.ShowMessageAsync("지문인식을 다시하시겠습니까?", "네", "아니요",
                       () =>
                       {
                           _baa01Interface.CancelAsReadingAllMode(this.CardId, this.CardUid);
                       },
                       () =>
                       {
                           this.Close();
                       },true);
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Each action is handed over as the CommandParameter of a new NotificationCommand on its
        /// button. The second button is made visible and filled only when showOpCancelButton is
        /// true; otherwise it is left as it was.
        /// </summary>
        private void ShowMessageAsync(string text, string okButtonText, string cancelButtonText, Action okFunc, Action cancelFunc,bool showOpCancelButton = false)
        {
            this.readCancelSnackeBar.Message.Content = text;
          
                this.readCancelSnackeBar.ActionButton.Content = okButtonText;
            this.readCancelSnackeBar.ActionButton.CommandParameter = okFunc;
            this.readCancelSnackeBar.ActionButton.Command = new BN_Utils.Utils.NotificationCommand(true);
            if (showOpCancelButton)
            {
                this.readCancelSnackeBar.ActionButton2.Visibility= Visibility.Visible;
                this.readCancelSnackeBar.ActionButton2.Content = cancelButtonText;
                this.readCancelSnackeBar.ActionButton2.CommandParameter = cancelFunc;
                this.readCancelSnackeBar.ActionButton2.Command = new BN_Utils.Utils.NotificationCommand(true);
            }

            // IsActive is cleared first if it is already set, so the next assignment is a change
            // from false to true rather than setting the same value again.
            if (this.readCancelSnackeBar.IsActive)
                this.readCancelSnackeBar.IsActive = false;
            this.readCancelSnackeBar.IsActive = true;
        }
    }
}
