/*
 * Holds the state of one hand seat entry as bindable properties with no commands or logic of its
 * own. The entry carries a number, an id, a background color, a selected flag and a consumable
 * flag. Each setter stores the value and raises PropertyChanged under the property's name only
 * when the value changed. Because no field has an initializer and the constructor is empty, the
 * strings start null and both flags start false until a caller assigns them.
 */
using BN_Base.ViewModels;
using BN_Base.Commands;
using MessageBoxDlg;
using BBA01.IServices;
using System.Windows;

using System.Runtime.CompilerServices;
namespace BBA01.ViewModels.RoomDetial1
{
    public partial class RestToMassViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Null until assigned, so bindings to HandNo see null rather than an empty string.
        /// </summary>
        private string _HandNo;
        /// <summary>
        /// 手牌座位母
        /// </summary>
        public string HandNo
        {
            get { return _HandNo; }
            set
            {
                // Value comparison of strings means re-assigning identical text does not notify.
                if (_HandNo != value)
                {
                    _HandNo = value;
                    NotifyPropertyChanged("HandNo");
                }
            }
        }

        private string _HandId;
        /// <summary>
        /// 手牌座位Id
        /// </summary>
        public string HandId
        {
            get { return _HandId; }
            set
            {
                if (_HandId != value)
                {
                    _HandId = value;
                    NotifyPropertyChanged("HandId");
                }
            }
        }


        private string _BackColor;
        /// <summary>
        /// 背景色
        /// </summary>
        public string BackColor
        {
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


        /// <summary>
        /// Defaults to false; the entry starts unselected.
        /// </summary>
        private bool _IsChecked;
        /// <summary>
        /// 選択状態
        /// </summary>
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                if (_IsChecked != value)
                {
                    _IsChecked = value;
                    NotifyPropertyChanged("IsChecked");
                }
            }
        }

        /// <summary>
        /// Defaults to false until a caller marks the entry consumable.
        /// </summary>
        private bool _IsConsumered;
        /// <summary>
        /// 消費可否状態
        /// </summary>
        public bool IsConsumered
        {
            get { return _IsConsumered; }
            set
            {
                if (_IsConsumered != value)
                {
                    _IsConsumered = value;
                    NotifyPropertyChanged("IsConsumered");
                }
            }
        }
        #endregion

        /// <summary>
        /// Does nothing, so every property keeps its type default after construction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public RestToMassViewModel()
        {
        }
    }
}
