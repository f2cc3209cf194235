/*
 * Lists the card numbers of one room for settlement and wraps each in a RoomCardSettle row that
 * has its own select command. Choosing a row writes its card number to the view's SelectCard and
 * sets DialogResult to true. The rows reach the view through the view model they hold.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using BN_Base.Commands;

namespace BN_Base.ViewModels
{
    public class SelectSettleCardViewModel : BaseViewModel
    {
        private string _RoomNo;
        private ObservableCollection<RoomCardSettle> _SourceCardList;

        public string RoomNo {
            get { return _RoomNo; }
            set { _RoomNo = value; }
        }
        public ObservableCollection<RoomCardSettle> SourceCardList
        {
            get { return _SourceCardList; }
            set { _SourceCardList = value; }
        }
        private Views.SelectSettleCardView _view = null;
        public Views.SelectSettleCardView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
            }
        }
        public SelectSettleCardViewModel(Views.SelectSettleCardView view, string roomNo, List<string> cardList)
        {
            this._RoomNo = roomNo;
            this.SourceCardList = new ObservableCollection<RoomCardSettle>();
            // The view must be set before the loop, because each RoomCardSettle constructor reads
            // vm.view.Dispatcher.
            this.view = view;
            // Keeps the list order; duplicate numbers give duplicate rows, and an empty list
            // leaves the collection empty.
            foreach (string cardNo in cardList)
            {

                {
                    this.SourceCardList.Add(new RoomCardSettle(this,cardNo));

                }
            }
        }
       
    }

    /// <summary>
    /// One selectable card row; it holds its parent view model so that its command can reach the
    /// dialog.
    /// </summary>
    public class RoomCardSettle
    {
        private string _cardNo;
       
        private BN_Base.Commands.DelegateCommand _OnSelectCardCommand;
        private SelectSettleCardViewModel _vm;
        public string cardNo { get{
            return _cardNo;
        } set {
            _cardNo = value;
        } }

        public DelegateCommand OnSelectCardCommand {
            get { return _OnSelectCardCommand; }
            set { _OnSelectCardCommand = value; }
        } 
        public SelectSettleCardViewModel vm {
            get {  return _vm; }
            set {_vm= value; }
        }
        public RoomCardSettle(SelectSettleCardViewModel vm, string cardno)
        {
            this.cardNo = cardno;
            this.vm = vm;
            // Inside the lambda, cardNo is the property, not the lowercase constructor argument,
            // so it is read when the command runs.
            OnSelectCardCommand = new DelegateCommand((o) =>
            {
                return true;
            }, this.vm.view.Dispatcher, (d) =>
            {
                // 选中要结算的卡: 交给打开窗口的一方结算
                vm.view.SelectCard = cardNo;
                // Setting DialogResult closes a window opened with ShowDialog and returns true to
                // the caller, which then reads SelectCard.
                vm.view.DialogResult = true;
            });
        }
    }
}
