/*
 * Drives the screen shown when a room change finishes. The constructor binds itself to the view
 * and turns the order's BillCustInfo into KfChgRoomFinishCustInfo rows. It links each row back to
 * itself and labels each row's button from ModeType and Param. OnAddDeposit later calls
 * AES_ReadCard for rows with a short or missing Param. SetRoomCard sends card data through this
 * instance's own BBA01Service. Errors show as warning popups that return focus to the view.
 */
using BBA01.IServices;
using BBA01.Services;
using BBA01.Models;
using BBA01.Views.OpenRoom2;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Extends;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Documents;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfChgRoomFinishViewModel : BaseViewModel
    {
        public KfDRoomModel model
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string TextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public ObservableCollection<KfChgRoomFinishCustInfo> SourceCustInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public KfChgRoomFinishView view { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public DelegateCommand OnAddDepositCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }// 补交按钮
        public IBBA01Service bba01Service { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KfChgRoomFinishViewModel(KfChgRoomFinishView view, KfDRoomModel model)
        {
            this.model = model;
            this.view = view;

            this.OnAddDepositCommand = new DelegateCommand(OnAddDeposit);
            // This is set before the rows are built, so the view's bindings resolve against this
            // instance.
            this.view.DataContext = this;
            bba01Service = new BBA01Service();

            // UnRefReasonTemp must be non-null here because Equals is called on it. Code 4
            // replaces the description text.
            if (this.model.UnRefReasonTemp.Equals("4"))
            {
                this.model.UnRefReasonDesc = "下预定单";
            }


            this.SourceCustInfo = new ObservableCollection<KfChgRoomFinishCustInfo>();
            SourceCustInfo.DeserializeObject(model.BillCustInfo);
            // Rows come from the deserialized BillCustInfo and need vm set so they can reach this
            // view model.
            foreach (var item in this.SourceCustInfo)
                item.vm = this;

            if (this.model.ModeType == "0")
            {
                foreach (var item in this.SourceCustInfo)
                {
                    // With ModeType "0", a Param of six or more characters, such as "A1B2C3",
                    // labels the row 修改, and an empty or shorter one, such as "12345", labels it
                    // 制卡. Any other ModeType labels every row 修改.
                    if (item.Param.IsEmpty() == false && item.Param.Length >= 6)
                    {
                        item.FuncName = "修改";
                    }
                    else
                    {
                        item.FuncName = "制卡";
                    }

                }
            }
            else
            {
                foreach (var item in this.SourceCustInfo)
                {
                    item.FuncName = "修改";
                }
            }

            if ((this.model.UnRefReason.Equals("1") && this.model.UnRefReason.Equals("2")) == false)
            {
                this.DelaySetFocus(view.FocusB, 50);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAddDeposit(object e)
        {
            List<KfChgRoomFinishCustInfo> a = new List<KfChgRoomFinishCustInfo>();
            try
            {
                foreach (var item in SourceCustInfo)
                {
                    // A null Param counts as length 0, so that row is selected. For example,
                    // "123456" is picked up and "1234567" is not.
                    if ((item.Param ?? string.Empty).Length <= 6)
                    {
                        a.Add(item);
                    }
                }

                if (a.Count > 0)
                {
                    foreach (var item in a)
                    {
                        // The two flags are opposites taken from the label: a 制卡 row passes true,
                        // false and a 修改 row passes false, true. An exception from any row stops
                        // the remaining rows and is shown through ShowErrMsg.
                        item.vm.AES_ReadCard(item.Param, item.FuncName.Equals("修改") == false, item.FuncName.Equals("修改"));
                    }
                }
            }
            catch (Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// 显示错误信息.
        /// </summary>
        /// <param name="msg"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowErrMsg(string msg, bool flg = false)
        {
            // flg goes to SetPopup unchanged, along with a callback that moves focus to
            // view.Focus1.
            SetPopup(msg, PopupType.Warning, flg, () => this.DelaySetFocus(this.view.Focus1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRoomCard(string roomId, string endTime, int type, string rfid)
        {
            // 设置房卡
            KfMakeRfid kfr = new KfMakeRfid();
            kfr.RoomId = roomId;
            kfr.EndTime = endTime;
            kfr.AlixType = type;
            kfr.RfidNo = rfid;

            // Uses the service created in the constructor and the model's OrderId, with false as
            // the last argument.
            bba01Service.SetRfid(kfr, this.model.OrderId, false);
        }

    }

}
