/*
 * Receives hand-card reads through IHandCardExecute and shows the read RFID as a tip in the
 * rewrite view's snackbar. Failures are reported through the shared DCC.ErrMsg and the hand log.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BN_Base.ViewModels;
using BN_Base.Commands;
using BEA01.Views;
using System.Windows;
using BN_Utils;
using BN_Utils.Utils;
using BEA01.Models;
using Microsoft.CSharp.RuntimeBinder;
using BN_Utils.Utils.HandCard;

namespace BEA01.ViewModels.RewriteHandCard
{
    public class RewriteHandCardViewModel : BaseViewModel, IHandCardExecute
    {
        #region view补录临时病案
        private RewriteHandCardView _view;

        public RewriteHandCardView view
        {
            get { return _view; }
            set { _view = value; }
        }

        #endregion


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="view"></param>
        /// <param name="cardList"></param>
        public RewriteHandCardViewModel(RewriteHandCardView view, Dictionary<string, string> cardList)
        {
            this.view = view;

        }

        /// <summary>
        /// 执行补全事件
        /// </summary>
        public bool Execute(Dictionary<string,object> parameters)
        {
            try
            {
                // Invoke runs the tip on the view's UI thread and waits for it to finish. An
                // exception inside, such as a missing "rfid" key, comes back here and is caught,
                // so Execute returns false instead of throwing.
                view.Dispatcher.Invoke(new Action(() =>
                {
                    SnackbarTools.ShowTip("已读到手牌 " + parameters["rfid"], view.rewriteHandCardSnackeBar);
                }));
            }
            catch (Exception e)
            {
                this.ShowErrMsg(e.Message);
                LogHelper.HandLog("ExecuteUpdate", e);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 显示错误消息
        /// </summary>
        /// <param name="msg">消息内容</param>
        private void ShowErrMsg(string msg, bool isFlg = false)
        {

            Task.Run(() =>
            {
                Task.Delay(10);
                // The message reaches DCC.ErrMsg only when the CMO13_ShowShortMsg setting is on or
                // isFlg is true. Execute passes no isFlg, so whether its errors show depends on
                // the setting.
                if (Parms.GetSetting("CMO13_ShowShortMsg") || isFlg == true)
                    DCC.ErrMsg = msg;
            });
        }
    }
}
