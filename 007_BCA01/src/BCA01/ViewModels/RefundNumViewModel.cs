/*
 * Drives a numeric keypad dialog for entering a refund quantity that is capped by MaxNum. Key
 * presses arrive as strings through the submit command: digits append to the current value and
 * BACK drops the last digit. Submit closes the view and passes true to its EndCallBack, while
 * Cancel closes it and passes null.
 */
using BCA01.Comm;
using BCA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;

namespace BCA01.ViewModels
{
    public class RefundNumViewModel : BaseViewModel
    {

        #region 属性

        private double _ReFundNum;

        public double ReFundNum
        {
            get { return _ReFundNum; }
            set { _ReFundNum = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Upper bound for any entered value; it raises no notification and is not set by the
        /// constructor, so it stays 0 unless assigned.
        /// </summary>
        double _MaxNum;

        public double MaxNum
        {
            get { return _MaxNum; }
            set { _MaxNum = value; }
        }

        DelegateCommand _OnClickSubmitCommand;

        public DelegateCommand OnClickSubmitCommand
        {
            get { return _OnClickSubmitCommand; }
            set { _OnClickSubmitCommand = value; }
        }

        RefundNumView _view;

        public RefundNumView view
        {
            get { return _view; }
            set { _view = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 关闭 (不确定)
        /// </summary>
        public DelegateCommand OnCloseWindowCommand { get; set; }

        #endregion
        public RefundNumViewModel(RefundNumView view)
        {
            this.view = view;
            this.OnCloseWindowCommand = new DelegateCommand(OnSingleCallBack);
            // A parameter that is not a string becomes null through the as cast, and a null value
            // matches no case.
            _OnClickSubmitCommand = new DelegateCommand(o => OnClickSubmit(o as string));
        }

        /// <summary>
        /// Closes the view before reporting, so the caller's callback runs after the window is
        /// shut; d is true for Submit and null for Cancel or a parameterless close.
        /// </summary>
        private void OnSingleCallBack(object d)
        {
            view.Close();
            view.EndCallBack(d);
        }

        private void OnClickSubmit(string d)
        {

            switch (d)
            {
                case "9":
                case "8":
                case "7":
                case "6":
                case "5":
                case "4":
                case "3":
                case "2":
                case "1":
                case "0":
                    // At 0 the digit replaces the value instead of being appended, so pressing 0
                    // and then 5 gives 5, not 05.
                    if (ReFundNum == 0)
                    {
                        var first = Convert.ToDouble(d);
                        if (first <= MaxNum)
                        {
                            ReFundNum = first;
                        }
                    }
                    else
                    {
                        // Appends by text, so 12 followed by 3 becomes 123; the result is kept
                        // only if it does not exceed MaxNum, and otherwise the key is ignored.
                        var num = Convert.ToDouble(ReFundNum.ToString() + d);
                        if (num <= MaxNum)
                        {
                            ReFundNum = num;
                        }

                    }
                    break;
                case "BACK":
                    if (ReFundNum > 0)
                    {
                        // Drops the last digit by integer division, so 123 becomes 12 and 7
                        // becomes 0.
                        var Convertstr = (System.Convert.ToInt32(ReFundNum.ToString()) / 10).ToString();
                        ReFundNum = Convert.ToDouble(Convertstr);
                    }
                    break;
                case "Submit":
                    this.OnSingleCallBack(true);
                    break;
                case "Cancel":
                    this.OnCloseWindowCommand.Execute(null);
                    break;
            }

        }

    }
}
