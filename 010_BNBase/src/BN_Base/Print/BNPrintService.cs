using BN_Base.Utils;
using BN_Utils.Services;
using Newtonsoft.Json;

namespace BN_Base
{
    /// <summary>
    /// 本机打印服务: 打印到 Windows 默认打印机
    /// </summary>
    public class BNPrintService
    {
        /// <summary>
        /// 重置打印机: 重新取得默认打印机; 返回 GenArgMap 的 JSON (result 0 成功)
        /// </summary>
        public string ResetPrinter()
        {
            bool ok = new BN_PrintService.BN_PrintHttpService().初始化打印机流程();
            return JsonConvert.SerializeObject(new GenArgMap { result = ok ? 0 : 1, message = ok ? string.Empty : "没有可用的默认打印机" });
        }

        /// <summary>
        /// 打印未结账单的测试单 (纸宽 paperSize 毫米)
        /// </summary>
        public void GetUnpaidTicketTest(string paperSize)
        {
            BN_PrintService.Print("未结账单", new[] { "未结账单 (测试)", "纸宽: " + paperSize + "mm", TimeUtils.getCurrentTimeStr() }, Comm.Common.TicketPrint);
        }
    }
}
