/*
 * Drives a numeric on-screen keypad. Digit presses append to the InputNo text, and Submit parses
 * it into a double, stores it on the view's InputNo and closes the view. When TotalNum is
 * positive, both the button check and Submit cap the entry at TotalNum minus DefaultNum, and
 * Submit shows an error window when the entry exceeds it. A TotalNum of zero or less means no cap.
 */
using BN_Base.Commands;
using BN_Base.Views;
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Runtime.CompilerServices;

namespace BN_Base.ViewModels {
    public class KeyBoardNumViewModel : BaseViewModel {
        #region Field
        private string _InputNo;
        private string _Title;
        private double _TotalNum;
        private double _DefaultNum;
        private DelegateCommand _OnClickButtonCommand;
        private DelegateCommand _OnClickSubmitCommand;
        private KeyboardNumView _view;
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

        public double TotalNum {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _TotalNum; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _TotalNum = value; base.RaisePropertyChanged(); }
        }

        public double DefaultNum {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DefaultNum; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _DefaultNum = value; base.RaisePropertyChanged(); }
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

        public KeyboardNumView view {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _view; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _view = value; }
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeyBoardNumViewModel(KeyboardNumView view, string title, double total = 0, double defaultNum = 0) {
            InputNo = "";
            Title = title;
            TotalNum = total;
            DefaultNum = defaultNum;

            this.view = view;
            OnClickSubmitCommand = new DelegateCommand(Submit, m => {
                // Submit stays disabled until at least one character has been entered.
                return InputNo.Length > 0;
            });

            OnClickButtonCommand = new DelegateCommand(d => {
                InputNo = InputNo + d;
            }, d => {
                // Parses the text as it would read after the press. With TotalNum 10 and
                // DefaultNum 3 the cap is 7, so from "" pressing 8 is refused and 5 is allowed.
                // From "5", pressing 0 is refused because 50 > 7.
                if (TotalNum > 0) {
                    double num = double.Parse(InputNo + d);
                    double elsNum = TotalNum - DefaultNum;
                    if (num > elsNum)
                        return false;
                }
                return true;
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Submit(object d) {
            if (TotalNum > 0) {
                // Repeats the cap check before accepting. On failure the message shows the limit,
                // e.g. 7, and the method returns before anything is stored on the view or the view
                // is closed.
                var a = double.Parse(InputNo);
                if (a > (TotalNum - DefaultNum)) {
                    ShowErrMsg("输入数量不能超过 " + (TotalNum - DefaultNum));
                    return;
                }
                view.InputNo = a;
            } else {
                view.InputNo = double.Parse(InputNo);
            }

            // Closes only a shown view; the parsed number is already stored on the view either
            // way.
            if (view.IsVisible) {
                view.OnCloseAsTrue();
            }

            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowErrMsg(string msg) {
            // Dispatcher.Invoke builds the alert on the UI thread. The alert is owned by the main
            // window and sized to a third of its width and a quarter of its height. It is shown
            // non-modally, so this method does not wait for it to close.
            Application.Current.Dispatcher.Invoke(new Action(() => {
                var v = new ErrMsgAlert();
                v.ErrMsg.Text = msg;

                v.Owner = Application.Current.MainWindow;
                v.Width = Application.Current.MainWindow.ActualWidth /3;
                v.Height = Application.Current.MainWindow.ActualHeight / 4;
                v.Show();
            }));

        }
    }
}
