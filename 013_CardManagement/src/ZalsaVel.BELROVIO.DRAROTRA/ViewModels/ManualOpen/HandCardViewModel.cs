using System;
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
                if (this.AdultCount < 3) this.AdultCount += 1;
            }, o => true);

            OnClickSubCommand = new DelegateCommand(obj =>
            {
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

        /// <summary>
        /// 手环关联组
        /// </summary>
        /// <param name="obj"></param>
        private async void HandGrouping(object obj)
        {
            if (this.Detail == null)
            {
                new BN_Utils.MessageBoxShow(owner: this.vmMain.view.GetParentWindow()).ShowError("手环不存在，请重试。");
                return;
            }

            this.vmMain.IsEnableClick = false;
            var grp = await this.vmMain.ManualOpen_BLL.DoCreaterGroup(this.vmMain.view, this);
            if (grp != null && grp.IsSuccess)
            {
                this.vmMain.RealyAmt = grp.RealyAmt;
                this.vmMain.ShouldAmt = grp.ShouldAmt;
                this.vmMain.RealyNum = grp.RealyNum;
                this.vmMain.ShouldNum = grp.ShouldNum;
                this.Clear();
            }
            else if (grp != null && !grp.IsSuccess)
            {
                BN_Utils.MessageBoxShow.Show(
                    form: this.vmMain.view.GetParentWindow(),
                    params_msg: grp.Remark, params_caption: AppStatus.GetVersion(),
                    button: System.Windows.MessageBoxButton.OK,
                    icon: BN_Utils.MessageBoxShow.MessageBoxIcon.Error,
                    defaultResult: BN_Utils.MessageBoxShow.MessageBoxResult.Yes);
            }

            this.vmMain.IsEnableClick = true;
        }

        /// <summary>
        /// 清空
        /// </summary>
        private void Clear()
        {
            this.AdultCount = 0;
            this.ChildCount = 0;
            this.Detail = null;
            this.vmMain.IsClickColor = "Cyan";
        }
    }
}
