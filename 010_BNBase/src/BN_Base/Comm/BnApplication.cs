/*
 * Holds the process-wide REST API instance, created once in the static constructor right after
 * BnErrInvoke has been passed to BnHookInvoke.
 */
using System.Windows;
using System.Security.Permissions;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using BN_Utils.Utils.RestSharp;
using static BN_Utils.CoreModule.AppInvoke.BnAppInvokeModule;

namespace BN_Base.Comm
{
    public class BnApplication
    {
        /// <summary>
        /// 接口类
        /// </summary>
        public static IRestApi RestApi { get; set; } = null;

        /// <summary>
        /// constructor
        /// </summary>
        static BnApplication()
        {
            BnHookInvoke(BnErrInvoke);
            // The static constructor runs before the first use of RestApi, so that first read
            // already sees a constructed instance.
            RestApi = new RestApi();
        }

    }
}
