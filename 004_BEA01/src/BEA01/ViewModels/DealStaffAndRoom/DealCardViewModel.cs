/*
 * Wraps one room card record for display in a deal-room list. Card number and remark are read
 * straight from the model, and the view model adds bindable background, consumed and checked state
 * plus a link back to its owning room view model; each setter raises a property-change
 * notification.
 */
using BEA01.Models.GroupCards;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.DealStaffAndRoom
{
    public class DealCardViewModel : BaseViewModel
    {
        private CardModel _model;
        /// <summary>
        /// 数据实体
        /// </summary>
        public CardModel model
        {
            get { return _model; }
            set
            {
                _model = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 房卡号
        /// </summary>
        public string CardNo { get { return model.cardNo; } }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get { return model.remark; } }

        /// <summary>
        /// Starts as the default background; DealStaffAndRoomViewModel swaps in its highlight value
        /// for cards listed in its card list, unless the card's leaveCardStatus is "3".
        /// </summary>
        private string _backColor = "#A9A9A9";
        /// <summary>
        /// 背景色
        /// </summary>
        public string BackColor
        {
            get { return _backColor; }
            set
            {
                _backColor = value;
                OnPropertyChanged();
            }
        }

        private bool _isConsumered;
        /// <summary>
        /// 是否消费过(true已消费，false未消费)
        /// </summary>
        public bool IsConsumered
        {
            get { return _isConsumered; }
            set
            {
                _isConsumered = value;
                OnPropertyChanged();
            }
        }

        private bool _IsChecked;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                OnPropertyChanged();
            }
        }

        private DealRoomViewModel _ViewModel;
        /// <summary>
        /// 上级DealRoomViewModel
        /// </summary>
        public DealRoomViewModel viewModel
        {
            get { return _ViewModel; }
            set
            {
                _ViewModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CardNo and Remark dereference model, so cardModel must not be null for them to be read.
        /// Assigning through the properties rather than the fields also raises change
        /// notifications.
        /// </summary>
        public DealCardViewModel(DealRoomViewModel viewModel, CardModel cardModel)
        {
            this.viewModel = viewModel;
            model = cardModel;
        }
    }
}
