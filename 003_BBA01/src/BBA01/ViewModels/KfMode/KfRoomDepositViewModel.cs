/*
 * Wraps one deposit record for display in a room's detail, together with the view model that owns
 * it. Its refund command acts only when that owner is a KfDepositViewModel. It then asks
 * BBA01Service to clear the deposit, passing the record's No as the single entry of an ids list.
 * For any other owner the click does nothing. SourcePrice exposes the record's paid amount, or
 * null when no model is set.
 */
using BBA01.Models;
using BN_Base;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using System.Collections.Generic;
using System.Dynamic;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 客房明细-预付客户订金记录管理
    /// </summary>
    public class KfRoomDepositViewModel : BaseViewModel
    {
        private KfDepositModel _model;
        private object _vm;
        private DelegateCommand _OnClickRefundCommand;

        //客房明细-预付客户订金记录数据
        public KfDepositModel model
        {
            get
            {
                return _model;
            }

            set
            {
                _model = value;
            }
        }

        //客房明细-预付客户订金记录数据UI
        public object vm
        {
            get
            {
                return _vm;
            }

            set
            {
                _vm = value;
            }
        }

        //退款命令
        public DelegateCommand OnClickRefundCommand
        {
            get
            {
                return _OnClickRefundCommand;
            }

            set
            {
                _OnClickRefundCommand = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="vm"></param>
        public KfRoomDepositViewModel(object vm, KfDepositModel model)
        {
            // The command is created before model is stored, but it reads model only when invoked,
            // and by then the constructor has finished.
            this.OnClickRefundCommand = new DelegateCommand(RefundHandle);
            this._vm = vm;
            this._model = model;
        }

        /// <summary>
        /// 退款处理
        /// </summary>
        /// <param name="e"></param>
        private async void RefundHandle(object e)
        {
            if (_vm is KfDepositViewModel)
            {
                // Only the record this row holds is sent, even though the service call takes a
                // list of ids.
                var idList = new List<string>();
                idList.Add(model.No);
                new Services.BBA01Service().KfClearOrderDeposit(new { ids = idList });
            }
        }

        /// <summary>
        /// 取消处理
        /// </summary>
        private void CancelHandle()
        {
        }
    
        /// <summary>
        /// 订金金额
        /// </summary>
        public double? SourcePrice => model?.payAmount;
}
}
