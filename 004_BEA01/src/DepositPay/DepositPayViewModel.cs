using System.Collections.Generic;
using System.Collections.ObjectModel;
using BEA01.Iservices;
using BEA01.Models.DepositPay;
using BEA01.Views;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;

namespace BEA01.ViewModels.DepositPay
{
    /// <summary>
    /// 储值支付: 订单关联的储值 (GetOrderDepositList), 选中的储值用于支付
    /// </summary>
    public class DepositPayViewModel : BaseViewModel
    {
        private readonly IBEA01Service bea01Service = new BEA01Service();
        private readonly List<string> idList;
        private readonly List<string> roomUidList;

        public DepositPayView view { get; }

        public ObservableCollection<DepositModel> SourceDeposit { get; set; } = new ObservableCollection<DepositModel>();

        public DepositModel SelectDeposit { get; set; }

        public string ErrMsg { get; set; }

        public DelegateCommand OnClickSubmitCommand { get; }

        public DepositPayViewModel(DepositPayView view, List<string> idList, List<string> roomUidList)
        {
            this.view = view;
            this.idList = idList;
            this.roomUidList = roomUidList;
            this.OnClickSubmitCommand = new DelegateCommand(o =>
            {
                if (this.SelectDeposit == null)
                {
                    this.ErrMsg = "请选择储值";
                    return;
                }
                this.view.payRes = this.SelectDeposit;
                this.view.DialogResult = true;
            });
            this.InitData();
        }

        /// <summary>
        /// 读取订单的储值
        /// </summary>
        public void InitData()
        {
            try
            {
                this.SourceDeposit = new ObservableCollection<DepositModel>(this.bea01Service.GetOrderDepositList(new { idList, roomUidList }) ?? new List<DepositModel>());
            }
            catch (BnException ex)
            {
                this.ErrMsg = ex.Message;
            }
        }

        /// <summary>
        /// 取消: 不用储值
        /// </summary>
        public void ReTourn()
        {
            this.SelectDeposit = null;
            this.view.payRes = null;
        }
    }
}
