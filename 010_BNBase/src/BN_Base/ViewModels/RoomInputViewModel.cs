/*
 * Backs a room-number entry dialog. The view fills NewRoomNo, and the submit command copies that
 * value into the view's NewRoomNo text box and asks the view to close.
 */
using BN_Base.Commands;
using System;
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
            // The setter raises no change notification, so only updates from the view reach this
            // property.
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
            // Enabled only while NewRoomNo is non-null; an empty string still passes, whereas an
            // untouched box leaves it null.
            OnClickSubmitCommand = new DelegateCommand((o) => { return NewRoomNo != null; }, view.Dispatcher, about => {            
                this.OnClickSubmit(NewRoomNo);
            });
        }
        
        /// <summary>
        /// Invoke runs synchronously on the view's thread. obj must be non-null because ToString is
        /// called on it, and the command's guard ensures this on the command path.
        /// </summary>
        public void OnClickSubmit(object obj)
        {
            // 房间号由窗口检查 (GetRoomList), 有该房间时关闭并交出房间号
            view.Dispatcher.Invoke((Action)(() =>
            {
                view.NewRoomNo.Text = obj.ToString();
                view.OnCloseWindow();
            }));
        }
        private void ShowErrMsg(string msg)
        {
            BN_Base.Views.ErrMsgAlert eview = new Views.ErrMsgAlert();
            eview.ErrMsg.Text = msg;
            eview.Owner = view;
            eview.ShowDialog();
        }

    }

}
