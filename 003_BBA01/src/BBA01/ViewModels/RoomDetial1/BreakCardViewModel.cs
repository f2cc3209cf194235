/*
 * Represents one selectable hand card as a bindable row holding its number, id, selection flag and
 * background color. Each setter raises a change notification only when the value actually differs.
 * The constructor wires OnSelectCardCommand so that each execution flips IsChecked.
 * RoomCardBreakViewModel builds these rows from the room's card list and later reads IsChecked to
 * decide which card numbers to send.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Windows;

using System.Runtime.CompilerServices;
namespace BBA01.ViewModels.RoomDetial1
{
    public class BreakCardViewModel : BaseViewModel
    {
        /// <summary>
        /// カード番号
        /// </summary>
        private string _CardNo = string.Empty;
        /// <summary>
        /// カード番号
        /// </summary>
        public string CardNo
        {
            get { return _CardNo; }
            set
            {
                // String != compares contents, so assigning the same text again raises no
                // PropertyChanged and causes no extra UI refresh.
                if (_CardNo != value)
                {
                    _CardNo = value;
                    NotifyPropertyChanged("CardNo");
                }
            }
        }

        /// <summary>
        /// カードID
        /// </summary>
        private string _CardId = string.Empty;
        /// <summary>
        /// カードID
        /// </summary>
        public string CardId
        {
            get { return _CardId; }
            set
            {
                if (_CardId != value)
                {
                    _CardId = value;
                    NotifyPropertyChanged("CardId");
                }
            }
        }

        /// <summary>
        /// 選択状態
        /// </summary>
        private bool _IsChecked = false;
        /// <summary>
        /// 選択状態
        /// </summary>
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                // Setting the current value is a no-op, so toggling code can rely on every real
                // change producing exactly one notification.
                if (_IsChecked != value)
                {
                    _IsChecked = value;
                    NotifyPropertyChanged("IsChecked");
                }
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        private string _BackColor;
        /// <summary>
        /// 背景色
        /// </summary>
        public string BackColor
        {
            // Starts null rather than empty, because _BackColor has no initializer, unlike _CardNo
            // and _CardId; nothing in this class assigns it.
            get { return _BackColor; }
            set
            {
                if (_BackColor != value)
                {
                    _BackColor = value;
                    NotifyPropertyChanged("BackColor");
                }
            }
        }



        #region Propertyies
        /// <summary>
        /// Created once in the constructor; the command parameter passed by the view is ignored by
        /// OnSelectCard.
        /// </summary>
        public DelegateCommand OnSelectCardCommand { get; set; }

        #endregion


        [MethodImpl(MethodImplOptions.NoInlining)]
public BreakCardViewModel()
        {
            // The command is the only code path here that changes selection, apart from setting
            // IsChecked directly.
            this.OnSelectCardCommand = new DelegateCommand(OnSelectCard);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
private void OnSelectCard(object e)
        {
            // The new value always differs from the old one, so every execution raises IsChecked
            // notification; two clicks return the card to unselected.
            this.IsChecked = !this.IsChecked;
        }
    }
}
