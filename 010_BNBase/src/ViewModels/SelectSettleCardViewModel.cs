using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using BN_Base.ViewModels;
using BN_Base.IServices;
using BN_Base.Commands;
using BN_Base.Model;
using BN_Base.Views;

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
            this.view = view;
            foreach (string cardNo in cardList)
            {

                {
                    this.SourceCardList.Add(new RoomCardSettle(this,cardNo));

                }
            }
        }
       
    }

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
            OnSelectCardCommand = new DelegateCommand((o) =>
            {
                return true;
            }, this.vm.view.Dispatcher, (d) =>
            {
                vm.view.Visibility = Visibility.Hidden;
                IMembershipService mService = new MembershipService();
                //要求关房时，联动取消关房
                BNResponse tResponse = mService.SettleRoomConsumer(Global.GetCurrentActivityIntNo(), this.vm.RoomNo, cardNo, true, true);
                switch (tResponse.ResultCode)
                {
                    case ConstData.StatusCode.SUCCESS:
                        vm.view.Dispatcher.Invoke(() =>
                        {
                            PrintView printView = new PrintView(vm.view, vm.RoomNo, cardNo);
                          printView.Owner = WPFUtils.GetActiveWindow();
                            printView.ShowDialog();
                        });
                        break;
                    case ConstData.StatusCode.ERROR:

                        vm.view.Dispatcher.Invoke((Action)(() =>
                        {
                            ErrMsgView errMsgView = new ErrMsgView(vm.view,tResponse.ResultObject.ToString());
                              errMsgView.Owner = WPFUtils.GetActiveWindow();
                            errMsgView.ShowDialog();
                        }));
                        break;
                }

            });
        }
    }
}
