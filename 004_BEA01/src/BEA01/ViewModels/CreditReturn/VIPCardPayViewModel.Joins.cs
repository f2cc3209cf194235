/*
 * Wires the member-card payment view model's commands and its local member verification.
 * JoinCommands publishes the view model through the static instance and binds the lookup, submit,
 * cancel and new actions. Submit needs a loaded member, and it opens the verification dialog first
 * when the member's qrID has no row in the local VIPAuthenticationEntity table; Authenticated adds
 * that row.
 */
using System;
using System.Linq;
using BEA01.Common;
using BEA01.Models;
using BEA01.Views;
using BN_Base.Commands;

namespace BEA01.ViewModels.CreditReturn
{
    public partial class VIPCardPayViewModel
    {
        /// <summary>
        /// 正在付款的会员卡支付 (短信验证用它的卡号)
        /// </summary>
        public static VIPCardPayViewModel instance { get; private set; }

        /// <summary>
        /// 当前会员卡号
        /// </summary>
        public string CardId => this.VipInfo?.cardNo ?? this.CardNoOrCardUid;

        /// <summary>
        /// 命令: 输入卡号回车查找, 提交 (先短信验证), 取消, 重新查找
        /// </summary>
        private void JoinCommands()
        {
            // instance always points at the view model that most recently ran JoinCommands.
            instance = this;
            this.OnSubmitInputCommand = new DelegateCommand(o => this.MemberExecute(this.InputMemberNo));
            this.OnClickSubmitCommand = new DelegateCommand(o =>
            {
                if (this.VipInfo == null)
                {
                    return;
                }
                if (!this.IsAuthenticated)
                {
                    // ShowDialog blocks until the verification window closes, so OnClickSubmitFunc
                    // runs only after that.
                    new VIPAuthMethodsView(this, "VIPRecompose", "VIP认证", false) { Owner = this.view }.ShowDialog();
                }
                this.OnClickSubmitFunc(o);
            });
            this.OnClickCancelCommand = new DelegateCommand(this.OnClickCancelFunc);
            this.OnClickNewCommand = new DelegateCommand(this.OnClickNew);
        }

        /// <summary>
        /// 当前会员已通过验证
        /// </summary>
        public bool IsAuthenticated => this.VipInfo != null && Global._ObjSqlLinker.LinqSelect<VIPAuthenticationEntity>().Any(s => s.qrID == this.VipInfo.qrID);

        /// <summary>
        /// 短信验证通过: 记下认证
        /// </summary>
        public void Authenticated()
        {
            if (this.VipInfo != null && !this.IsAuthenticated)
            {
                // The check before inserting keeps one row per qrID; the recorded time is local
                // time.
                Global._ObjSqlLinker.PostEntity(new VIPAuthenticationEntity { qrID = this.VipInfo.qrID, AuthAt = DateTime.Now }, Global._ObjSqlLinker.DbType);
            }
        }
    }
}
