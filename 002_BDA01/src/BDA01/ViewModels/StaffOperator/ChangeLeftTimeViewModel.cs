/*
 * Backs a dialog for adjusting a remaining time in minutes, starting from the value passed in and
 * bounded by ConfigData.MinRemainingTime and MaxRemainingTimeL. The sub and plus commands step
 * Minutes by one and set IsSub or IsPlus when a bound is reached. Submit rejects values that are
 * out of range or unchanged. It then sends the card and staff identifiers from CardInfo with the
 * new minutes to the service, and reads the JSON reply's code and msg. bda01Service has no default
 * here, so it must be assigned before submitting.
 */
using BDA01.Config;
using BDA01.IServices;
using BDA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using System;
using System.Windows;

namespace BDA01.ViewModels.StaffOperator
{
    public class ChangeLeftTimeViewModel : BaseViewModel
    {

      

        /// <summary>
        /// Holds the value being edited, while times keeps the starting value for the unchanged
        /// check.
        /// </summary>
        private int _times;

        public int Minutes
        {
            get { return _times; }
            set { _times = value;RefreshProperty("Minutes"); }
        }

        private bool _isDisSub;

        public bool IsSub
        {
            get { return _isDisSub; }
            set { _isDisSub = value; RefreshProperty("IsSub"); }
        }

        private bool _isDisPlus;

        public bool IsPlus
        {
            get { return _isDisPlus; }
            set { _isDisPlus = value; RefreshProperty("IsPlus"); }
        }


        public DelegateCommand OnClickSubCommand { get; set; }

        public DelegateCommand OnClickPlusCommand { get; set; }

        public DelegateCommand OnClickSubmitCommand { get; set; }

        public ChangeLeftTimeView view { get; set; }


        public IBDA01Service bda01Service { get; set; }

        private int times { get; set; }

        public ChangeLeftTimeViewModel(ChangeLeftTimeView view,int times)
        {
            this.view = view;
            this.times = times;
            Minutes = this.times;
            OnClickSubCommand = new DelegateCommand(OnClickSub);
            OnClickPlusCommand = new DelegateCommand(OnClickPlus);
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmitFunc);

            // Above the maximum sets IsPlus, and below the minimum sets IsSub. A value exactly at
            // a bound leaves both false: with min 5 and a start of 5, Sub stays false, but
            // OnClickSub still refuses to go lower.
            if (Minutes > Config.ConfigData.MaxRemainingTimeL)
            {
                IsPlus = true;
                IsSub = false;
            }
            else if (Minutes < Config.ConfigData.MinRemainingTime)
            {
                IsPlus = false;
                IsSub = true;
            }
            else
            {
                IsPlus = false;
                IsSub = false;
            }
        }


        /// <summary>
        /// Steps down only while above the minimum, so Minutes never drops below it here. With min
        /// 5, 6 becomes 5 and sets IsSub; any step down clears IsPlus.
        /// </summary>
        private void OnClickSub(object o)
        {
            if (Minutes > ConfigData.MinRemainingTime)
            {
                Minutes = Minutes - 1;
                IsPlus = false;
                if (Minutes == ConfigData.MinRemainingTime)
                {
                    IsSub = true;
                }
                else
                {
                    IsSub = false;
                }
            }
        }

        /// <summary>
        /// Mirrors OnClickSub at the maximum. With max 60, 59 becomes 60 and sets IsPlus; any step
        /// up clears IsSub.
        /// </summary>
        private void OnClickPlus(object o)
        {
            if (Minutes < ConfigData.MaxRemainingTimeL)
            {
                Minutes = Minutes + 1;
                IsSub = false;
                if (Minutes == ConfigData.MaxRemainingTimeL)
                {
                    IsPlus = true;
                }
                else
                {
                    IsPlus = false;
                }
            }
        }

        public async  void OnClickSubmitFunc(object obj)
        {
            // Catches a starting value that was outside the range and never stepped into it.
            if (Minutes < ConfigData.MinRemainingTime || Minutes > ConfigData.MaxRemainingTimeL)
            {
                MessageBox.Show("请检查剩余时间是否正确");
                return ;
            }

            // Compared with the starting value, so going up one and back down counts as no change.
            if (Minutes == times)
            {
                MessageBox.Show("时间没有变化");
                return ;
            }

            
            // Identifiers come from the shared CardInfo, not from constructor arguments.
            var result = await bda01Service.ChangeLeftTimeTask(CardInfo.CardId, CardInfo.StaffId,Minutes);
                if (result.Item1)
                {
                    var entity = JsonConvert.DeserializeObject<dynamic>(result.Item2);
                    string resultCode = entity.code;
                    if (resultCode == "0")
                    {
                    // Unlike the card number dialog, the message is shown before the view closes.
                    Action action = () =>
                    {
                        MessageBox.Show("修改成功");
                        view.Close();
                    };
                    action();
                    }
                    else
                    {
                        string errorMessage = entity.msg;
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = "时间修改失败";
                        }
                        MessageBox.Show(errorMessage);
                }
                }
                else
                {
                    MessageBox.Show("网络异常，修改失败");
                }
        }




    }
}
