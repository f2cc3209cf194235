/*
 * Backs one function button: it holds the button's code, name and icon with change notification,
 * plus a click command that dispatches on a code. The command parameter is compared against the
 * FuncCode values in EnumRuntimeData. Of the listed codes, only the lock code acts, by running the
 * lock command of the host window taken from the owning TakeoutMainViewModel. The other listed
 * codes do nothing, and any unlisted code shows a "not yet available" message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using BN_Base.BaseControls;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;
using TakeOutCtrl.IServices;
using TakeOutCtrl.Models;
using TakeOutCtrl.Views;
using BN_Base.DataCache;



namespace TakeOutCtrl.ViewModels
{
    public class FuncViewModel: BaseViewModel
    {

        private string funcCode;
        private string funcName;
        private string funcIcon;

        private DelegateCommand _onClickFuncCommand;

        /// <summary>
        /// The owning main view model; the lock action reaches the host window through its
        /// wHostProxy.
        /// </summary>
        private TakeoutMainViewModel _viewModel;


        public string FuncCode
        {
            get
            {
                return funcCode;
            }
            set
            {
                funcCode = value;
                RaisePropertyChanged("FuncCode");
            }
        }

        public string FuncName
        {
            get
            {
                return funcName;
            }

            set
            {
                funcName = value;
                RaisePropertyChanged("FuncName");
            }
        }

        public string FuncIcon
        {
            get
            {
                return funcIcon;
            }

            set
            {
                funcIcon = value;
                RaisePropertyChanged("FuncIcon");
            }
        }

        /// <summary>
        /// Created in the constructor and bound to OnClickFunc, so the button passes its code as
        /// the command parameter.
        /// </summary>
        public DelegateCommand OnClickFuncCommand
        {
            get { return _onClickFuncCommand; }
            set { _onClickFuncCommand = value;RaisePropertyChanged("OnClickFuncCommand"); }

        }

        public TakeoutMainViewModel viewModel
        {
            get { return this._viewModel; }
            set { this._viewModel = value; }
        }
        public FuncViewModel(TakeoutMainViewModel viewModel)
        {
            // The command is created before the owner is assigned, but OnClickFunc reads the owner
            // only when a click happens.
            this.OnClickFuncCommand = new DelegateCommand(new Action<object>(this.OnClickFunc));
            this.viewModel = viewModel;
        }

        private void OnClickFunc(object e)
        {
            // A parameter that is not a string becomes null here.
            string code = e as string;
            // Without an owning view model, a click does nothing at all, not even the message
            // below.
            if (this.viewModel != null)
            {
                // 会员信息维护
                if (code == EnumRuntimeData.MemberInfoEnumItem.FuncCode)
                {
                }
                // 自定义菜名录入
                else if (code == EnumRuntimeData.CustomMenuEnumItem.FuncCode)
                {
                }
                // 锁定屏幕
                else if (code == EnumRuntimeData.LockEnumItem.FuncCode)
                {
                    ((LocalWindow)viewModel.wHostProxy.HostWindow).LockCommand.Execute(null);
                }
                // Pos上支付
                else if (code == EnumRuntimeData.PosPaymentEnumItem.FuncCode)
                {
                }
                // 查询商品本日库存
                else if (code == EnumRuntimeData.InventoryItemEnumItem.FuncCode)
                {
                }
                // 已下单未结款商品
                else if (code == EnumRuntimeData.NoAccountItemEnumItem.FuncCode)
                {
                }
                // 最近发送厨房
                else if (code == EnumRuntimeData.RecentlyItemEnumItem.FuncCode)
                {
                }
                else
                {
                    // Reached for every code that matches none of the listed FuncCode values.
                    System.Windows.MessageBox.Show("暂未开放");
                }
            }
        }
    }
}
