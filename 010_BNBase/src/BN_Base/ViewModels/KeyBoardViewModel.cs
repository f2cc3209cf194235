/*
 * Drives a text keyboard dialog. Button presses append their parameter to InputNo, two special
 * parameters toggle a numeric and a letter panel, and Submit copies the text to the view, runs an
 * optional callback and may close the view. When built with IsStaffReading, it registers itself as
 * the staff card target, so a card read replaces the whole input with the card id, and read mode
 * ends when the view closes.
 */
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Views;
using BN_Utils;
using BN_Utils.Utils.StaffCard;
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace BN_Base.ViewModels {
    public class KeyBoardViewModel : BaseViewModel, IStaffCardExecute {
        #region Field
        private string _InputNo;
        private string _Title;
        /// <summary>
        /// IsVisNum and IsVisLetter hold "Visible" or "Hidden", the names of WPF Visibility values,
        /// to bind the two panels.
        /// </summary>
        private string _IsVisNum;
        private string _IsVisLetter;
        private DelegateCommand _OnClickButtonCommand;
        private DelegateCommand _OnClickSubmitCommand;
        private IBNBaseService _bnService;
        private KeyboardView _view;
        #endregion
        #region Properties
        public string InputNo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _InputNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _InputNo = value; base.RaisePropertyChanged(); }
        }

        public string Title {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Title; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Title = value; base.RaisePropertyChanged(); }
        }

        public string IsVisNum {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsVisNum; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsVisNum = value; base.RaisePropertyChanged(); }
        }

        public string IsVisLetter {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsVisLetter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsVisLetter = value; base.RaisePropertyChanged(); }
        }

        public DelegateCommand OnClickButtonCommand {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _OnClickButtonCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _OnClickButtonCommand = value; base.RaisePropertyChanged(); }
        }

        public DelegateCommand OnClickSubmitCommand {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _OnClickSubmitCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _OnClickSubmitCommand = value; base.RaisePropertyChanged(); }
        }

        public IBNBaseService bnService {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bnService; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _bnService = value; base.RaisePropertyChanged(); }
        }

        /// <summary>
        /// 点击确定后执行 (resultText 为输入的内容)
        /// </summary>
        public Action AfterClickAction { get; set; }

        /// <summary>
        /// Lets AfterClickAction read the entered text; it reflects InputNo at the moment it is
        /// read.
        /// </summary>
        public string resultText => InputNo;

        public KeyboardView view {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _view; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _view = value; base.RaisePropertyChanged(); }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeyBoardViewModel(KeyboardView view, string title, bool IsStaffReading) {
            InputNo = "";
            Title = title;
            // Both panels start hidden. The toggle logic compares against these exact strings, so
            // the fields must not be left null.
            IsVisNum = "Hidden";
            IsVisLetter = "Hidden";
            this.view = view;

            OnClickSubmitCommand = new DelegateCommand(Submit, m => {
                return InputNo.Length > 0;
            });

            OnClickButtonCommand = new DelegateCommand(d => {

                // "#Num" and "#Letter" toggle their own panel and always hide the other, so at
                // most one panel is visible. Pressing the key of the open panel hides both, and
                // any other parameter, such as "A", is appended to the text.
                if (d.ToString() == "#Num") {
                    if (IsVisNum.Equals("Visible")) {
                        IsVisNum = "Hidden";
                        IsVisLetter = "Hidden";
                    }
                    else {
                        IsVisNum = "Visible";
                        IsVisLetter = "Hidden";
                    }
                } else if (d.ToString() == "#Letter") {
                    if (IsVisLetter.Equals("Visible")) {
                        IsVisLetter = "Hidden";
                        IsVisNum = "Hidden";
                    }
                    else {
                        IsVisLetter = "Visible";
                        IsVisNum = "Hidden";
                    }
                } else {
                    InputNo = InputNo + d;
                }
            });

            if (IsStaffReading) {
                // StaffCardHandler gets this object as its IStaffCardExecute target. The Closed
                // handler calls StopReadMode, so read mode ends together with the dialog.
                StaffCardHandler.SetReadMode(this);
                view.Closed += delegate { StaffCardHandler.StopReadMode(); };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Submit(object d) {
            // The command parameter names the pressed button and must not be null, since ToString
            // is called on it.
            string buttonName = d.ToString();
            // The text is stored on the view and the callback runs before any close, so the
            // callback sees the final text before the view is closed.
            view.InputNo = InputNo;
            AfterClickAction?.Invoke();
            // Only "Submit" and "Next" close the view, and only if it is shown. Any other
            // parameter leaves the dialog open after the callback has run.
            if (buttonName.Equals("Submit")) {
                if (view.IsVisible) {
                    view.OnCloseAsTrue();
                }
            } else if (buttonName.Equals("Next")) {
                if (view.IsVisible) {
                    if (view.IsVisible) {
                        view.OnCloseAsTrue();
                    }
                }
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowErrMsg(string msg) {
            // Builds the same alert as the numeric keypad: on the UI thread, owned by the main
            // window, sized to a third of its width and a quarter of its height, and shown without
            // blocking.
            Application.Current.Dispatcher.Invoke(new Action(() => {
                var v = new ErrMsgAlert();
                v.ErrMsg.Text = msg;

                v.Owner = Application.Current.MainWindow;
                v.Width = Application.Current.MainWindow.ActualWidth / 3;
                v.Height = Application.Current.MainWindow.ActualHeight / 4;
                v.Show();
            }));

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StaffExecute(string rfid) {
            InputNo = rfid;
        }
    }
}
