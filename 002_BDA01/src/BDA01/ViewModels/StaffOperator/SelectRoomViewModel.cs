namespace BDA01.ViewModels.StaffOperator
{
    using System.Windows;
    using BN_Base.Commands;
    using BN_Base.ViewModels;
    using BN_Utils.Helpers;
    using BBA01.IServices;
    using BBA01.Models;
    using BDA01.Models;
    using BDA01.Views;
    using System;
    using DRAROTRA.Services;
    using BN_Base.Models;
    using BDA01.Helper;
    using MaterialDesignThemes.Wpf;
    using Utility.Tool.Controls.MessageWindow;
    using Utility.Tool.Controls;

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
            get
            {
                if (this.bba01Service == default(IBBA01Service))
                {
                    this.bba01Service = ContainerHelper.Resolve<IBBA01Service>();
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

                this.RoomNo = this.view.txt_RoomNo.Text.Trim();
                MainWindowViewModel.GetInstance().StaffOperatorViewModel.RoomNo = this.RoomNo;

                // 部屋番号から、情報取得、メニュー表示&チェックイン
                DRAROTRA.Models.AppSettingModel setting = AppSettingService.GetAppSettingInstance();
                bool blnResult = false;
                string message = string.Empty;

                if (this.RoomNo == "0" || string.IsNullOrEmpty(this.RoomNo))
                {
                    // 客席番号 = 0 のとき、入力チェック
                    blnResult = false;
                    message = "入力が正しくないです！";
                }
                else
                {
                    // SI Log
                    DRAROTRA.Helper.LogHelper.WriteLog("開始し、ハウスキーパーを呼ぶを連絡", this.RoomNo, "");

                    var responseModel = await this.BBA01service.ExecuteAsync(BSC00.UrlList.URL_SETS_HKPR_REMIND, new { Room_No = this.RoomNo });

                    var result = (bool)responseModel.ResultData;

                    if (result == true)
                    {
                        blnResult = true;
                        message = "お知らせがありました！";
                    }
                    else
                    {
                        blnResult = false;
                        message = "入力が正しくないです！";
                    }
                }

                if (blnResult == true)
                {
                    this.RoomNo = "GMCH101";
                    // チェックインできれば、商品メニュー表示画面へ遷移
                    if (setting.MyFlag_1 == "0")
                    {
                        MainWindowViewModel.GetInstance().StaffOperatorViewModel.StartLoad2();
                    }
                    else
                    {
                        MainWindowViewModel.GetInstance().StaffOperatorViewModel.SelectItemViewModel.GetItemData().Dialog_LoadingCtrlEnable = Visibility.Hidden;
                        MainWindowViewModel.GetInstance().StaffOperatorViewModel.StartLoad3();
                    }
                    await this.view.MyDialog.DialogHost.CloseDialogCommand.ExecuteAsync(new MessageColorPopupModel() { MessageTitle = "確認", MessageContent = message }, this.view.MyDialog.DialogHost);
                }
                else
                {
                    await this.view.MyDialog.DialogHost.CloseDialogCommand.ExecuteAsync(new MessageColorPopupModel() { MessageTitle = "確認", MessageContent = message }, this.view.MyDialog.DialogHost);

                    this.SampleB();

                    this.view.roomNo_Warning_Text.IsEnabled = true;
                    this.view.txt_RoomNo.IsEnabled = true;
                    this.view.txt_RoomNo.Text = string.Empty;
                    this.view.txt_RoomNo.Focus();
                }
            }
            catch (Exception ex)
            {
                this.view.roomNo_Warning_Text.IsEnabled = true;
                this.view.txt_RoomNo.IsEnabled = true;
                this.view.txt_RoomNo.Text = "";
                this.view.txt_RoomNo.Focus();
                // 例外エラーログ
                DRAROTRA.Helper.LogHelper.WriteExceptionLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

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
