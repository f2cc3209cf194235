/*
 * Holds one shared Devices object for this machine's hardware.
 */
using BN_Base.Comm;
using BN_Utils.Utils.Printer;

namespace BN_Base.HardWare
{
    /// <summary>
    /// 本机的设备
    /// </summary>
    public static class Global
    {
        public static Devices HardWare { get; } = new Devices();
    }

    /// <summary>
    /// PrintService creates a TabBillPrintService when Common.printService is null and stores it
    /// there, so later reads reuse that instance.
    /// </summary>
    public class Devices
    {
        /// <summary>
        /// 小票打印 (Common.printService; 未设定时打印到默认打印机)
        /// </summary>
        public IPrintService PrintService => Common.printService ?? (Common.printService = new TabBillPrintService());
    }
}
