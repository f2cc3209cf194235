/*
 * Runs a stored action between showing and closing UIHelper's loading overlay, passing Execute's
 * argument through.
 */
using System;
using BN_Utils.Helpers;

namespace BN_Base.Commands.Tip
{
    /// <summary>
    /// 显示忙碌遮罩执行一个操作, 结束后关闭 (Execute 的参数为提示文字, 交给操作)
    /// </summary>
    public class TipLoadingCommand
    {
        private readonly Action<object> action;

        public TipLoadingCommand(Action<object> action)
        {
            this.action = action;
        }

        public void Execute(object tip)
        {
            UIHelper.ShowLoading();
            try
            {
                this.action(tip);
            }
            finally
            {
                // In finally so the overlay closes even when the action throws; the exception
                // still propagates.
                UIHelper.CloseLoading();
            }
        }
    }
}
