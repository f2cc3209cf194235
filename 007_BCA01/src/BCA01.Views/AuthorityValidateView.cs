/*
 * An authorization dialog built on FuncAuthView that raises EndCallBack with the result after the
 * window closes, but only when FuncResult is boolean true.
 */
using System;
using BN_Base.Views;

namespace BCA01.Views
{
    /// <summary>
    /// 权限验证 (FuncAuthView): 授权成功后执行 EndCallBack
    /// </summary>
    public class AuthorityValidateView : FuncAuthView
    {
        public event Action<object> EndCallBack;

        public AuthorityValidateView(string msg = "确定授权？") : base(msg)
        {
            this.Closed += (s, e) =>
            {
                // A null, false or non-bool result closes the window without calling back.
                if (this.FuncResult is bool ok && ok)
                {
                    this.EndCallBack?.Invoke(this.FuncResult);
                }
            };
        }
    }
}
