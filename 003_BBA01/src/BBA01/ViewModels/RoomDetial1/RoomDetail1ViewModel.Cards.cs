/*
 * Keeps a room's hand-card overview and the edit state of the card panel that adds hand cards to
 * the room. OpenCardPanel stores the panel and points the static HandCardApi at this room and
 * service, so it has to run before the panel's add and remove calls reach the server. ModelHand
 * and FoundHandCard are copied into the static RfidReader.Last and SelectedItemHelper.Selected,
 * which is where the panel reads them. Edit mode switches two button groups in opposite
 * directions. GetHandCardLabel builds a summary from the overview and then reloads the room
 * detail.
 */
using System.Linq;
using System.Windows;
using BN_Base.Commands;
using DRAROTRA.IServices;
using DRAROTRA.Models;

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 房间详情: 补卡面板 (AddNewCardViewModel) 的手牌总览与编辑状态
    /// </summary>
    public partial class RoomDetail1ViewModel
    {
        /// <summary>
        /// Carries only the staff card id, taken from the overview when toQCalResult is read.
        /// </summary>
        public class CardCalcResult
        {
            public string StaffRfID { get; set; }
        }

        private OverAllCardModel nyuryoOverAll;
        private string modelHand;
        private string handCardLabel;
        private bool isHandCardEditMode;
        private HandCardDetailModel foundHandCard;
        private Visibility btnSelectedVisibility = Visibility.Visible;
        private Visibility btnReadOnlyVisibility = Visibility.Hidden;
        private DelegateCommand onEditCardMode;
        private DelegateCommand onCancelMode;
        private DelegateCommand onAddNyuryocard;
        private DelegateCommand onFindHandCard;
        private AddNewCardViewModel cardPanel;

        /// <summary>
        /// 房间的手牌总览 (补卡面板的操作结果)
        /// </summary>
        public OverAllCardModel NyuryoOverAll
        {
            // The getter creates an empty overview on first read, or after the property was set to
            // null, so readers such as toQCalResult and GetHandCardLabel need no null check on the
            // overview itself.
            get { return nyuryoOverAll ?? (nyuryoOverAll = new OverAllCardModel()); }
            set { nyuryoOverAll = value; OnPropertyChanged(); }
        }

        public CardCalcResult toQCalResult
        {
            // A new result object is built on every read, so changing it does not change the
            // overview.
            get { return new CardCalcResult { StaffRfID = NyuryoOverAll.StaffRfId }; }
        }

        /// <summary>
        /// 当前面板的功能代码 (如 "AddNewCard")
        /// </summary>
        public string SelectedViewType
        {
            // Finds the function button whose view is the current one and returns its code; this
            // is null when no view is selected, there are no buttons, or no button matches.
            get { return SelectView == null ? null : SourceFuncButton?.FirstOrDefault(b => b.FuncView == SelectView)?.FuncCode; }
        }

        /// <summary>
        /// 读到或输入的手牌号
        /// </summary>
        public string ModelHand
        {
            get { return modelHand; }
            // Also stores the value in RfidReader.Last, so RfidReader.Read returns whatever was
            // last read or typed here.
            set { modelHand = value; RfidReader.Last = value; OnPropertyChanged(); }
        }

        public string HandCardLabel
        {
            get { return handCardLabel; }
            set { handCardLabel = value; OnPropertyChanged(); }
        }

        public bool IsHandCardEditMode
        {
            get { return isHandCardEditMode; }
            set { isHandCardEditMode = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 按手牌号查到的手牌 (选择后加入房间)
        /// </summary>
        public HandCardDetailModel FoundHandCard
        {
            get { return foundHandCard; }
            // Also published to SelectedItemHelper.Selected, where the card panel can fetch it
            // with GetSelected.
            set { foundHandCard = value; SelectedItemHelper.Selected = value; OnPropertyChanged(); }
        }

        public Visibility BtnSelectedVisibility
        {
            get { return btnSelectedVisibility; }
            set { btnSelectedVisibility = value; OnPropertyChanged(); }
        }

        public Visibility BtnReadOnlyVisibility
        {
            get { return btnReadOnlyVisibility; }
            set { btnReadOnlyVisibility = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 员工卡: 进入手牌编辑
        /// </summary>
        public DelegateCommand OnEditCardMode
        {
            // Created once on first access; running it turns edit mode on, and OnCancelMode turns
            // it off again.
            get { return onEditCardMode ?? (onEditCardMode = new DelegateCommand(o => SetCardEditMode(true))); }
        }

        public DelegateCommand OnCancelMode
        {
            get { return onCancelMode ?? (onCancelMode = new DelegateCommand(o => SetCardEditMode(false))); }
        }

        /// <summary>
        /// 读到的手牌 (ModelHand) 加入房间: 同补卡面板的刷卡补卡
        /// </summary>
        public DelegateCommand OnAddNyuryocard
        {
            // Forwards to the panel's touch-add command; if OpenCardPanel has not been called,
            // cardPanel is null and nothing happens.
            get { return onAddNyuryocard ?? (onAddNyuryocard = new DelegateCommand(o => cardPanel?.OnTouchAddCardCommand.Execute(null))); }
        }

        public DelegateCommand OnFindHandCard
        {
            get { return onFindHandCard ?? (onFindHandCard = new DelegateCommand(o => FindHandCard())); }
        }

        /// <summary>
        /// 打开补卡面板: 手牌操作作用于本房间
        /// </summary>
        public void OpenCardPanel(AddNewCardViewModel panel)
        {
            cardPanel = panel;
            // HandCardApi is static, so the room opened most recently is the one every later add
            // or remove goes to.
            HandCardApi.RoomId = roomId;
            HandCardApi.Service = bba01Service;
        }

        private void SetCardEditMode(bool on)
        {
            IsHandCardEditMode = on;
            // Turning it on shows the selected buttons and hides the read-only ones, and turning
            // it off does the reverse, so only one group is visible at a time.
            BtnSelectedVisibility = on ? Visibility.Visible : Visibility.Hidden;
            BtnReadOnlyVisibility = on ? Visibility.Hidden : Visibility.Visible;
        }

        private void FindHandCard()
        {
            try
            {
                // Looks up the card by the number in ModelHand; on an exception the message is
                // shown and FoundHandCard keeps its previous value.
                FoundHandCard = baa01Service.GetCardInfoByCardno(ModelHand);
            }
            catch (System.Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// 房间手牌的标签, 并重取房间详情 (手牌卡面)
        /// </summary>
        public void GetHandCardLabel()
        {
            var cards = NyuryoOverAll.HandCardDetailDatas;
            // For cards A1 and B2 the label becomes "手牌 2 张: A1,B2"; when the list is null the old
            // label stays, but the room detail is still reloaded.
            if (cards != null)
                HandCardLabel = $"手牌 {cards.Count} 张: {string.Join(",", cards.Select(c => c.HandNo))}";
            InitRoomDetailUI(roomId);
        }
    }
}
