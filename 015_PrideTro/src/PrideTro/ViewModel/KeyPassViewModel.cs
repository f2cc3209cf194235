/*
 * Backs a keypad dialog that collects a card number, either typed on on-screen keys or read from a
 * staff card. Key presses append text to InputNo. Submit checks that text, copies it into the base
 * class's token parameters and closes View. StaffExecute is the card path: it writes the scanned
 * value into the owning window's view model and closes with an OK result.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using PrideTro.Views;
using System;
using BN_Utils.Utils.StaffCard;
using System.Windows;

namespace PrideTro.ViewModel
{
    public class KeyPassViewModel : BaseViewModel, IStaffCardExecute
    {
        private string _InputNo;
        private string _Title;
        private string _IsVisNum;
        private string _IsVisLetter;
        private bool _IsClientCardNoInput;

        # region Properties

        /// <summary>
        /// 顾客卡号
        /// </summary>
        public string InputNo
        {
            get { return _InputNo; }
            set
            {
                _InputNo = value;
                RaisePropertyChanged("InputNo");
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                RaisePropertyChanged("Title");
            }
        }

        /// <summary>
        /// 数字键盘是否显示
        /// </summary>
        public string IsVisNum
        {
            get { return _IsVisNum; }
            set
            {
                _IsVisNum = value;
                RaisePropertyChanged("IsVisNum");
            }
        }

        /// <summary>
        /// 字母键盘是否显示
        /// </summary>
        public string IsVisLetter
        {
            get { return _IsVisLetter; }
            set
            {
                _IsVisLetter = value;
                RaisePropertyChanged("IsVisLetter");
            }
        }

        private bool IsClientCardNoInput
        {
            get { return _IsClientCardNoInput; }
            set { _IsClientCardNoInput = value; }
        }

        /// <summary>
        /// 按键命令
        /// </summary>
        public DelegateCommand OnClickButtonCommand { get; set; }

        /// <summary>
        /// 确认命令
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get; set; }

        /// <summary>
        /// 画面视图
        /// </summary>
        public KeyPassView View { get; set; }
        #endregion
         #region 構造函数
        public KeyPassViewModel(KeyPassView view)
        {
            this.View = view;

            // The can-execute predicate always returns true, so neither button is ever disabled.
            this.OnClickButtonCommand = new DelegateCommand(null, o => true);
            this.OnClickButtonCommand.ExecuteAction = (o) => OnClickButton(o);

            this.OnClickSubmitCommand = new DelegateCommand(null, o => true);
            this.OnClickSubmitCommand.ExecuteAction = (o) => OnClickSubmit(o);
        }

        #endregion

        private void OnClickButton(object e)
        {
            // The command parameter is the key's text, and appending to a null InputNo yields just
            // that text; for example, null, then "1", then "2" gives "12".
            InputNo += e.ToString();
        }

        private void OnClickSubmit(object e)
        {
            // Loading blocks a second submit while one is running. Each early return below clears
            // it, and the success path leaves it set as the window closes.
            if (Loading)
            {
                return;
            }
            Loading = true;

            if (String.IsNullOrEmpty(InputNo))
            {
                ShowErrMsg(Prompt.NotInputCardNumber);
                Loading = false;
                return;
            }

            //番号チャック!!!
            if (IsClientCardNoInput)
            {
                // Only the input is upper-cased before the suffix comparison; for example, "ab30"
                // becomes "AB30" and passes when PinyinMode is "30".
                if (!this.InputNo.ToUpper().EndsWith(idVer.PinyinMode))
                {
                    ShowErrMsg("指导番号的后缀不对");
                    Loading = false;
                    return;
                }
            }

            // Both card numbers get the same text, which is how a submitted result leaves this
            // dialog, since this path sets no WindowResult.
            base.oTokenParameters.ReqCardNo = InputNo;
            base.oTokenParameters.TokenCardNo = InputNo;

            this.CloseWindow(View);
        }

        /// <summary>
        /// スタッフカードチャック
        /// </summary>
        /// <param name="rfid"></param>
        public void StaffExecute(string rfid)
        {
            // The dialog is filled and switched to the letter keyboard only when nothing was typed
            // and PinyinMode is "30". The steps below run either way.
            if (string.IsNullOrEmpty(InputNo) && idVer.PinyinMode == "30")
            {
                InputNo = rfid;
                Title = Prompt.Wechat_number;
                IsVisNum = "Hidden";
                IsVisLetter = "Visible";
            }

            // The owner's DataContext must expose a public, settable InputNo property. Otherwise
            // GetProperty returns null and SetValue throws.
            View.Owner.DataContext.GetType().GetProperty("InputNo").SetValue(View.Owner.DataContext, rfid, null);
            WindowResult = MessageBoxResult.OK;

            CloseWindow(View);
        }

    }
}
