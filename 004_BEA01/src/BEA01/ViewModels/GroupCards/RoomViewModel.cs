/*
 * Presents one room and its cards. Each RoomModel card becomes a CardViewModel that holds a
 * reference back to the room. The room checkbox command copies the room's checked state to its
 * cards, but setting IsRoomNoChecked alone changes no card.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils;
using BEA01.Models.GroupCards;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BEA01.ViewModels.GroupCards
{
    public class RoomViewModel : BaseViewModel
    //Group卡Card卡中的，团体查询
    {
        private RoomModel _model;
        private ObservableCollection<CardViewModel> _SourceCardNo;
        private bool _IsRoomNoChecked;
        private DelegateCommand _OnClickRoomNoCommand;
        public RoomModel model
        {
            get { return _model; }
            set { _model = value; RaisePropertyChanged(); }
        }
        public ObservableCollection<CardViewModel> SourceCardNo
        {
            get { return _SourceCardNo; }
            set { _SourceCardNo = value; RaisePropertyChanged(); }
        }
        public string RoomNo
        {
            // RoomNo, RoomName and Remark read straight from model, so model must be non-null
            // before they are bound. RoomName looks up RoomCode through ResourcesUtils.
            get { return model.RoomNo; }
        }
        public string RoomName
        {
            get { return ResourcesUtils.GetString(model.RoomCode); }
        }
        public bool IsRoomNoChecked
        {
            get { return _IsRoomNoChecked; }
            set
            {
                _IsRoomNoChecked = value;
                RaisePropertyChanged();
            }
        }
        public string Remark
        {
            get { return model.Remark; }
        }
        public DelegateCommand OnClickRoomNoCommand
        {
            get { return _OnClickRoomNoCommand; }
            set { _OnClickRoomNoCommand = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// room.Cards must be non-null. The card models are wrapped in their original order.
        /// </summary>
        public RoomViewModel(RoomModel room)
        {
            model = room;
            var cards = new List<CardViewModel>();
            room.Cards.ForEach(card =>
            {
                cards.Add(new CardViewModel(this, card));
            });

            OnClickRoomNoCommand = new DelegateCommand(OnClickRoomNo);
            SourceCardNo = new ObservableCollection<CardViewModel>(cards);
        }
        private void OnClickRoomNo(object d)
        {
            // Cards whose CardNo equals "001" are left out, so they keep their own checked state
            // when the room box is toggled. ToList copies the filtered cards before each one's
            // flag is set.
            SourceCardNo.Where(x => x.model.CardNo != "001").ToList().ForEach(x => x.IsCardNoChecked = IsRoomNoChecked);
        }


        /// <summary>
        /// 组卡界面
        /// </summary>
        public GroupCardViewModel viewModel { get; set; }
    }
}
