/*
 * Collects a password, either typed on on-screen buttons or read from a staff card, and passes it
 * to the owning KeyPassView before closing that view. The constructor makes this view model the
 * target of StaffCardHandler's read mode, and stops read mode when the view closes. Submit and
 * card reads both go through StaffExecute, so typed and card input reach view.Passwd the same way.
 */
using BN_Base.Commands;
using BN_Base.Views;
using BN_Utils.Utils.StaffCard;
using System.Windows;
using BN_Base.ViewModels;

namespace BN_Base.ViewModel
{
    public class KeyPassViewModel : BaseViewModel, IStaffCardExecute
    {
        string inputNo;
        string title;
        string isVisNum;
        string isVisLetter;
        bool isPassInput;
        public string InputNo { get => inputNo; set => SetProperty(ref inputNo, value); }
        public string Title { get => title; set => SetProperty(ref title, value); }
        public string IsVisNum { get => isVisNum; set => SetProperty(ref isVisNum, value); }
        public string IsVisLetter { get => isVisLetter; set => SetProperty(ref isVisLetter, value); }
        bool IsPassInput { get => true; set => isPassInput = true; }
        public DelegateCommand OnClickButtonCommand { get; set; }
        public DelegateCommand OnClickSubmitCommand { get; set; }
        public KeyPassView view { get; set; }
        public KeyPassViewModel(KeyPassView view)
        {
            this.view = view;
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);

            // Appends the clicked button's caption to InputNo. When InputNo is null the first
            // press replaces it, so pressing "1" then "2" gives "12".
            OnClickButtonCommand = new DelegateCommand(e =>
            {
                if (InputNo == null)
                    InputNo = ((System.Windows.Controls.Button)e).Content.ToString();
                else
                    InputNo += ((System.Windows.Controls.Button)e).Content.ToString();
            });

            // Read mode starts here and is stopped only in the Closed handler, so it lasts exactly
            // as long as the view.
            StaffCardHandler.SetReadMode(this);
            view.Closed += delegate { StaffCardHandler.StopReadMode(); };

        }

        private void OnClickSubmit(object d)
        {
            this.StaffExecute(InputNo); //密碼 == RFID開始解析操作
        }

        /// <summary>
        /// Stores the value on the view before closing it as accepted, so the caller can read
        /// Passwd once the dialog returns.
        /// </summary>
        public void StaffExecute(string rfid)
        {
            view.Passwd = rfid;
            view.OnCloseAsTrue();
        }

        void Close()
        {
            view.OnCloseAsTrue();
        }
    }
}
