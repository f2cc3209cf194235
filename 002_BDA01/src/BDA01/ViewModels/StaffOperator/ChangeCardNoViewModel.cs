/*
 * Backs a dialog that replaces a card number. The constructor stores the old number, the card and
 * staff identifiers and the owning view. The submit command stays disabled until a non-empty new
 * number is entered. On submit, the service receives both numbers and returns JSON whose code
 * field decides the outcome: "0" closes the view and shows a success message, any other code shows
 * the reply's msg or a fallback text, and a failed call shows a network error.
 */
using BDA01.Config;
using BDA01.IServices;
using BDA01Service = BDA01.IServices.BDA01Service.BDA01Service;
using BDA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using System;
using System.Windows;

namespace BDA01.ViewModels.StaffOperator
{
    public class ChangeCardNoViewModel : BaseViewModel
    {

        private string _oldCardNo;

        public string OldCardNo
        {
            get { return _oldCardNo; }
            set
            {
                _oldCardNo = value;
                RefreshProperty("OldCardNo");
            }
        }

        private string _newCardNo;

        public string NewCardNo
        {
            get { return _newCardNo; }
            set
            {
                _newCardNo = value;
                RefreshProperty("NewCardNo");
                // Whether submit is enabled depends on NewCardNo, so the command is re-evaluated
                // on every change; without this the button would keep its old state after typing.
                OnClickSubmitCommand.RaiseCanExecuteChanged();
            }
        }

        private bool _isEnable = true;

        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                _isEnable = value;
                RefreshProperty("IsEnable");
            }
        }

        public ChangeCardNoView view { get; set; }

        public string cardId { get; set; }
        public string staffId { get; set; }

        private IBDA01Service _bda01Service;

        /// <summary>
        /// Created on first access unless a value was assigned earlier.
        /// </summary>
        private IBDA01Service bda01Service
        {
            get
            {
                if (_bda01Service == null)
                    _bda01Service = new BDA01Service();
                return _bda01Service;
            }

            set { _bda01Service = value; }
        }

        public DelegateCommand OnClickSubmitCommand { get; set; }

        public ChangeCardNoViewModel(ChangeCardNoView view, string cardNo, string cardId, string staffId)
        {
            // Only a null or empty NewCardNo disables submit; a value of only spaces still enables
            // it.
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit, o =>
            {
                if (!string.IsNullOrEmpty(NewCardNo))
                    return true;
                return false;
            });
            OldCardNo = cardNo;
            this.cardId = cardId;
            this.staffId = staffId;
            this.view = view;
        }

        public async void OnClickSubmit(object obj)
        {

            var newCardNo = this.NewCardNo;
            // Item1 is treated as whether the call went through, and Item2 as the JSON reply text;
            // the trailing 1 is passed through unchanged.
            var result = await bda01Service.ChangeCardNoAsync(cardId, staffId, OldCardNo, newCardNo, 1);
            if (result.Item1)
            {
                var entity = JsonConvert.DeserializeObject<dynamic>(result.Item2);
                string resultCode = entity.code;
                if (resultCode == "0")
                {
                    // The view is closed before the success message box is shown.
                    view.Close();
                    MessageBox.Show("卡号更改成功");
                }
                else
                {
                    string errorMessage = entity.msg;
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = "卡号更改失败";
                    }
                    MessageBox.Show(errorMessage);
                }
            }
            else
            {
                MessageBox.Show("网络异常，卡号更改失败");
            }

        }
    }
}
