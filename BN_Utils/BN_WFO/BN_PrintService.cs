/*
 * Holds BN_PrintHttpServiceWFO, which adds a list of local printer names to the shared print
 * service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Printing;

namespace BN_WFO
{
    /// <summary>
    /// 打印 (WFO 的写法): 同 BN_Utils.Services.BN_PrintService, 另可列出本机打印机
    /// </summary>
    public class BN_PrintService
    {
        public class BN_PrintHttpServiceWFO : BN_Utils.Services.BN_PrintService.BN_PrintHttpService
        {
            public List<string> Get本地打印机列表()
            {
                using (var server = new LocalPrintServer())
                {
                    // Returns the FullName of every queue on the local print server. The server is
                    // disposed once the list is built.
                    return server.GetPrintQueues().Select(q => q.FullName).ToList();
                }
            }
        }
    }
}
