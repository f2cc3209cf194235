/*
 * Drives a room-number entry dialog. Keypad presses on the view append text to RoomNo. The submit
 * command trims the text box value and checks it against the room list fetched from the BBA01
 * service. It then either closes the dialog with a true result, or shows a message and clears the
 * input for another try. The view is needed at construction, because the keypad handler is
 * attached there and every step reads or writes its controls directly.
 */
namespace BDA01.ViewModels.StaffOperator
{
    using BN_Base.Commands;
    using BN_Base.ViewModels;
    using BBA01.IServices;
    using BDA01.Views;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using BDA01.Common;

    /// <summary>
    /// 部屋番号入力views
    /// </summary>
    public class SelectRoomViewModel : BaseViewModel
    {
        /// <summary>
        /// 部屋番号
        /// </summary>
        private string roomNo;

        /// <summary>
        /// 部屋番号管理
        /// </summary>
        public string RoomNo
        {
            get
            {
                return this.roomNo;
            }
            set
            {
                this.roomNo = value;
            }
        }

        /// <summary>
        /// 確定ボタンCommand
        /// </summary>
        private DelegateCommand onClickSubmitCommand = default(DelegateCommand);

        /// <summary>
        /// 確定ボタンCommand
        /// </summary>
        public DelegateCommand OnClickSubmitCommand
        {
            get
            {
                return onClickSubmitCommand;
            }
            set
            {
                onClickSubmitCommand = value;
            }
        }

        /// <summary>
        /// 通訊Service
        /// </summary>
        private IBBA01Service bba01Service = default(IBBA01Service);

        /// <summary>
        /// 通訊Service 
        /// </summary>
        private IBBA01Service BBA01service
        {
            // Creates a BBA01Service on first access when none has been assigned, so assigning one
            // through the setter before the first submit replaces this default.
            get
            {
                if (this.bba01Service == default(IBBA01Service))
                {
                    this.bba01Service = new BBA01.Services.BBA01Service();
                }

                return this.bba01Service;
            }
            set
            {
                this.bba01Service = value;
            }
        }

        /// <summary>
        /// 部屋番号入力画面
        /// </summary>
        private SelectRoomView selectRoomView = default(SelectRoomView);

        public SelectRoomView view
        {
            get
            {
                return this.selectRoomView;
            }
            set
            {
                this.selectRoomView = value;
            }
        }

        public SelectRoomViewModel(SelectRoomView view)
        {
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);
            this.view = view;

            // The view's input control raises Click with the pressed key text, which
            // InputBtn_Click appends to the room number.
            view.input.Click += InputBtn_Click;
        }

        /// <summary>
        /// 確定ボタンイベント
        /// </summary>
        /// <param name="obj">パラメータ</param>
        public async void OnClickSubmit(object obj)
        {
            try
            {
                this.IsBusy = true;

                // At submit time the text box is read, not RoomNo. Its trimmed value is copied to
                // the view's RoomNo, so the view holds the chosen number once DialogResult is set.
                this.RoomNo = this.view.txt_RoomNo.Text.Trim();
                this.view.RoomNo = this.RoomNo;

                // 部屋番号から、情報取得、メニュー表示&チェックイン
                bool blnResult = false;
                string message = string.Empty;

                // "0" and empty input are rejected without calling the service. Whitespace-only
                // input becomes empty after the trim and lands here too.
                if (this.RoomNo == "0" || string.IsNullOrEmpty(this.RoomNo))
                {
                    // 客席番号 = 0 のとき、入力チェック
                    blnResult = false;
                    message = "房间号不正确！";
                }
                else
                {
                    // SI Log
                    BN_Utils.LogHelper.WriteLog("选择房间: " + this.RoomNo);

                    // 房间号是否存在 (房间列表 GetRoomList)
                    var responseModel = await Task.Run(() => this.BBA01service.GetRoomList(new { status = "", floor = "", type = "" }));

                    var result = responseModel?.Any(r => r.roomNo == this.RoomNo) == true;

                    if (result == true)
                    {
                        blnResult = true;
                        message = "房间已选择！";
                    }
                    else
                    {
                        blnResult = false;
                        message = "房间号不正确！";
                    }
                }

                // Setting DialogResult on a window shown with ShowDialog closes it and returns
                // true to the caller. The success message is never displayed.
                if (blnResult == true)
                {
                    // 选好房间: 关闭并返回 RoomNo
                    this.view.DialogResult = true;
                }
                else
                {
                    // On failure the message is shown, the input controls are re-enabled, and both
                    // RoomNo and the text box are cleared, so the next keypad presses start a
                    // fresh number.
                    Util.ShowMessage(message);

                    this.view.roomNo_Warning_Text.IsEnabled = true;
                    this.view.txt_RoomNo.IsEnabled = true;
                    this.RoomNo = string.Empty;
                    this.view.txt_RoomNo.Text = string.Empty;
                    this.view.txt_RoomNo.Focus();
                }
            }
            catch (Exception ex)
            {
                // An exception, including one from the service call, clears the text box and
                // refocuses it but leaves RoomNo unchanged and shows no message. Only the log
                // records it.
                this.view.roomNo_Warning_Text.IsEnabled = true;
                this.view.txt_RoomNo.IsEnabled = true;
                this.view.txt_RoomNo.Text = "";
                this.view.txt_RoomNo.Focus();
                // 例外エラーログ
                BN_Utils.LogHelper.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                // IsBusy is cleared on every path, including after DialogResult has closed the
                // dialog.
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Appends each pressed key text to RoomNo and mirrors the result into the text box. Null
        /// or empty text is ignored, and the length check applies to the incoming piece, not to the
        /// accumulated RoomNo.
        /// </summary>
        private void InputBtn_Click(string o)
        {
            if(string.IsNullOrEmpty(o) == false)
            {
                if (o.Length >= 0 && o.Length <= 6)
                {
                    this.RoomNo += o;
                    this.view.txt_RoomNo.Text = this.RoomNo;
                }
            }
        }

        private void ClearBtn_Click()
        {
            this.RoomNo = "";
            this.view.txt_RoomNo.Text = this.RoomNo;
        }
    }
}
