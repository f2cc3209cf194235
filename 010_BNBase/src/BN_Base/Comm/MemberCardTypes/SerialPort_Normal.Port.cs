using System;
using System.Configuration;
using System.IO.Ports;
using System.Text.RegularExpressions;

namespace BN_Base.Comm.MemberCardTypes
{
    public partial class SerialPort_Normal
    {
        /// <summary>
        /// 按设置 (SerialPort_CoM) 准备会员卡串口; Start 时打开
        /// </summary>
        public SerialPort_Normal()
        {
            // With no SerialPort_CoM setting, myCom stays null and _deviceStart stays false, so
            // Start never opens a port.
            string portName = LConfig.Loadfig("SerialPort_CoM")?.Item1;
            if (string.IsNullOrEmpty(portName))
            {
                return;
            }
            // Fixed line settings: 9600 baud, 8 data bits, no parity, one stop bit.
            myCom = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
            myCom.DataReceived += DataReciverd;
            _deviceStart = true;
        }

        /// <summary>
        /// 读卡器发来的卡号去掉非数字字符 (起止符, 换行); 没有数字时不是卡号
        /// </summary>
        private static bool DataFormat(ref string cardNo)
        {
            // Null counts as empty. For example, "A1234B\r\n" becomes "1234", while "ABC" is
            // rejected and leaves cardNo unchanged.
            string digits = Regex.Replace(cardNo ?? string.Empty, "[^0-9]", string.Empty);
            if (digits.Length == 0)
            {
                return false;
            }
            cardNo = digits;
            return true;
        }

        /// <summary>
        /// 本机设置 (App.config appSettings)
        /// </summary>
        private static class LConfig
        {
            public static Tuple<string> Loadfig(string key)
            {
                string value = ConfigurationManager.AppSettings[key];
                // Null only when the key is absent. An empty value still yields a tuple.
                return value == null ? null : Tuple.Create(value);
            }
        }
    }
}
