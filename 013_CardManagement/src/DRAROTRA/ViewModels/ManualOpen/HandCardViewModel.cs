/*
 * Holds one wristband row for the manual-open screen: band number and entry time are read through
 * the bound detail, and adult and child counts are changed by plus, minus and special-group
 * commands. The plus command caps adults at 3, the minus command keeps at least 1, and the special
 * toggle resets both counts.
 */
using DRAROTRA.Models;
using BN_Base.ViewModels;
using BN_Base.Commands;

namespace DRAROTRA.ViewModels.ManualOpen
{
    public class HandCardViewModel : BaseViewModel
    {

        private HandCardDetailModel _dto;
        /// <summary>
        /// 手环详情
        /// </summary>
        public HandCardDetailModel Detail
        {
            get { return _dto; }
            set { SetProperty(ref _dto, value); }
        }

        public string HandNo
        {
            // Yields null instead of throwing while no detail is bound; InTime below follows the
            // same rule.
            get { return Detail == null ? null : Detail.HandNo; }
        }
        public string InTime
        {
            get { return Detail == null ? null : Detail.InTime; }
        }

        /// <summary>
        /// 金卡卡号
        /// </summary>
        public string JinKaCardNo { get; set; }

        /// <summary>
        /// 手牌说明
        /// </summary>
        public string HandDesc { get; set; }

        private int _ChildCount = 0;
        /// <summary>
        /// 组小孩数量
        /// </summary>
        public int ChildCount
        {
            get { return _ChildCount; }
            set { SetProperty(ref _ChildCount, value); }
        }
        private int _AdultCount = 0;
        /// <summary>
        /// 组大人数量
        /// </summary>
        public int AdultCount
        {
            get { return _AdultCount; }
            set { SetProperty(ref _AdultCount, value); }
        }
        /// <summary>
        /// The constructor stores this reference and nothing else; callers in the bill query pass
        /// null here.
        /// </summary>
        private readonly ManualOpenViewModel vmMain;

        #region Commands
        public DelegateCommand OnClickPlusCommand { get; set; }
        public DelegateCommand OnClickSubCommand { get; set; }
        public DelegateCommand SelectSpecialTypeCommand { get; set; }
        #endregion

        public HandCardViewModel(ManualOpenViewModel vm)
        {
            this.vmMain = vm;

            #region Commands
            OnClickPlusCommand = new DelegateCommand(obj =>
            {
                // The cap is checked before adding, so repeated clicks stop at 3. After a special
                // reset to 0, one click gives 1.
                if (this.AdultCount < 3) this.AdultCount += 1;
            }, o => true);

            OnClickSubCommand = new DelegateCommand(obj =>
            {
                // The floor is 1, so a group reset to 0 by the special toggle stays at 0 when
                // minus is pressed.
                if (this.AdultCount > 1) this.AdultCount -= 1;
            }, o => true);

            SelectSpecialTypeCommand = new DelegateCommand(obj =>
            {
                this.SelectSpecialGroup(obj);
            }, o => true);
            #endregion
        }

        /// <summary>
        /// 选择是否为特殊类型
        /// </summary>
        /// <param name="isChecked"></param>
        private void SelectSpecialGroup(object isChecked)
        {
            // The argument must be a bool or the text "True"/"False" (any case); null or other
            // text makes the parse throw. Checked gives a special group with no counted members;
            // unchecked restores one adult.
            if (bool.Parse(isChecked.ToString()))
            {
                this.AdultCount = 0;
                this.ChildCount = 0;
            }
            else
            {
                this.AdultCount = 1;
                this.ChildCount = 0;
            }
        }
    }
}
