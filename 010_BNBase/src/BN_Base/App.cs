using System.Windows;
using BN_Base.IServices;

namespace BN_Base
{
    /// <summary>
    /// 程序 (程序的 App 由它派生): 各部分共用的程序级状态
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// 最近一次授权的授权员
        /// </summary>
        public static string AuthOperatorNo { get; set; }

        /// <summary>
        /// 基础服务
        /// </summary>
        public static IBNBaseService BNBaseService { get; set; } = Ioc.Container.Instance.Resolve<IBNBaseService>();
    }
}
