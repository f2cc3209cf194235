using BN_Base.Model;
using BN_Base.IServices;
using BN_Base.Commands;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace BN_Base.ViewModels
{
    public class RoomInputViewModel:BaseViewModel
    {
        private string _NewRoomNo;
      
        private Views.RoomInputView _view;

        public string NewRoomNo
        {
            get { return _NewRoomNo; }
            set {  _NewRoomNo = value; }
        }

        public Views.RoomInputView view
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
        DelegateCommand _OnClickSubmitCommand;
        public DelegateCommand OnClickSubmitCommand
        {
            get
            {
                return _OnClickSubmitCommand;
            }
            set
            {
                _OnClickSubmitCommand = value;
            }
        }

        public RoomInputViewModel(Views.RoomInputView view)
        {
            this.view = view;
            OnClickSubmitCommand = new DelegateCommand((o) => { return NewRoomNo != null; }, view.Dispatcher, about => {            
                this.OnClickSubmit(NewRoomNo);
            });
        }
        
        public void OnClickSubmit(object obj)
        {
            BNResponse tResponse = (new GuestService()).GetGuestInfoByRoomNo(obj.ToString());
            switch (tResponse.ResultCode)
            {
                case ConstData.StatusCode.SUCCESS:
                    view.Dispatcher.Invoke((Action)(() =>
                    {
                        Global.showWaitingDialog();
                        GuestInfoViewModel guestInfoViewModel = new GuestInfoViewModel();
                        System.Collections.Generic.List<GuestInfo> guestInformationList = (System.Collections.Generic.List<GuestInfo>)guestInfoViewModel.convertToGuestInfoList((System.Collections.Generic.List<BN_Utils.BNGuestInfoModel>)tResponse.ResultObject);
                        Views.GuestInfoView view = new Views.GuestInfoView(guestInformationList, obj.ToString(), ((System.Collections.Generic.List<BN_Utils.BNGuestInfoModel>)tResponse.ResultObject).First().iDType);
                        view.Owner = WPFUtils.GetActiveWindow();
                        this.view.Close();                     
                        view.Show();
                        Global.closeWaitingDialog();

                    }));
                    break;

                case ConstData.StatusCode.ERROR:
                    view.Dispatcher.Invoke((Action)(() =>
                    {
                        Views.NewRoomGuestInfoView view = new Views.NewRoomGuestInfoView(this.NewRoomNo, tResponse.ResultObject.ToString());
                        view.Owner = WPFUtils.GetActiveWindow();
                        this.view.Visibility = Visibility.Hidden;
                        view.ShowDialog();
                    }));
                    break;

                default:
                    break;
            }
        }
        private void ShowErrMsg(string msg)
        {
            BN_Base.Views.ErrMsgView eview = new Views.ErrMsgView(null, msg);
            eview.Owner = WPFUtils.GetActiveWindow();
            eview.ShowDialog();
        }

    }

}
