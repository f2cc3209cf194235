/*
 * Talks to a card device over the serial port named by replaceConfig.comPort. Start creates and
 * opens the port at 9600 baud with 8 data bits, no parity, one stop bit, no handshake and GB2312
 * text, and attaches serialPort_DataReceived. That handler shows each chunk of incoming bytes as
 * space-separated hex under "串口返回的信息". Card operations write the JSON of an IHandCardExecute as
 * one line. Clearing and rewriting each send the given data and then a model whose RFID is the
 * CarLis system setting. Every card method needs the port opened by Start.
 */
using BN_Base.IServices;
using BN_Base.Model;
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;

namespace BN_Base.Comm.HandCardTypes
{
    public partial class SerialPort_Normal : IHandCardService
    {
        private bool refreshCommand { get; set; }

        private bool isNeedCheckRecord { get; set; }

        private IHandCardExecute Data_Execute { get; set; }

        /// <summary>
        ///  4.14 新增波特率、奇偶校验、数据位、停止位、握手协议设置代码
        /// </summary>
        public SerialPort serialPort { get; set; }

        /// <summary>
        /// 4.14 新增接收数据缓存字符串，所有的serialPort_DataReceived读取的数据片段都合并到一起，直到得到完整数据后再解析
        /// </summary>
        private string receiveData { get; set; }

        public void Start()
        {
            // Null, empty or whitespace-only port names are rejected before any SerialPort is
            // built.
            if (IsEmpty(replaceConfig.comPort))
            {
                ShowErrMsg($"未检测到串口{replaceConfig.comPort}参数,请联系厂家");
            }
            else
            {
                try
                {
                    //4.14 新增波特率、奇偶校验、数据位、停止位、握手协议设置代码
                    serialPort = new SerialPort();
                    serialPort.PortName = replaceConfig.comPort;
                    serialPort.BaudRate =9600;
                    serialPort.Parity = Parity.None;
                    serialPort.DataBits = 8;
                    serialPort.StopBits = StopBits.One;
                    serialPort.Handshake = Handshake.None;

                    serialPort.Encoding = Encoding.GetEncoding("GB2312");//设置串口的字符编码
                    // -1 is SerialPort.InfiniteTimeout, so a blocking read waits without limit.
                    serialPort.ReadTimeout = -1; //读取不超时
                    //设置异步读取串口
                    serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(serialPort_DataReceived);
                    // A freshly built SerialPort is never open, so this always takes the Open
                    // branch; Open failures such as a busy or missing port land in the catch.
                    if (serialPort.IsOpen)  //如果已经打开
                        serialPort.Close(); //则关闭
                    else
                        serialPort.Open(); //打开串口
                }
                catch (Exception ex)
                {
                    ShowErrMsg($"串口{replaceConfig.comPort}打开失败:{ex.Message}");
                }
            }
        }

        public void Stop()
        {
            //停止解析、关闭串口
            refreshCommand = false;
            // The port object is kept after Close; a later Start builds and opens a new one.
            if (serialPort != null)
                serialPort.Close();
        }

        public void Exit()
        {
            if (serialPort != null)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
            }
        }

        /// <summary>
        /// Needs the port created by Start; WriteLine adds the port's NewLine and encodes with
        /// GB2312. With writable false nothing is sent and an error is shown instead.
        /// </summary>
        public bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true)
        {
            if (writable)
            {
                serialPort.WriteLine(dataExecute.Json());
            }
            else
            {
                //通知服务端
                this.ShowErrMsg("当前设备不支持写入!");
            }

            return true;
        }

        public bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true)
        {
            // Sends dataExecute with writable left true, then a second line built from the CarLis
            // setting, whatever isNeedClear is.
            this.ReadAndWriteCard(dataExecute);

            string carList = this.bnService.GetSystemSetting(SystemSettingCodeEnum.CarLis.ToString());

            // HandCardInfoModel is passed as an IHandCardExecute, so its own Json() decides what
            // the second line contains.
            this.ReadAndWriteCard(new HandCardInfoModel() { HandType = "SerialPort", RFID = carList });

            return true;
        }

        public bool ReadAndRewriteCard(IHandCardExecute dataExecute, Dictionary<string, string> cardList, bool writable = true)
        {
            this.ReadAndWriteCard(dataExecute);

            string carList = this.bnService.GetSystemSetting(SystemSettingCodeEnum.CarLis.ToString());

            this.ReadAndWriteCard(new HandCardInfoModel() { HandType = "SerialPort", RFID = carList });

            return true;
        }


        /// <summary>
        /// Runs on a SerialPort worker thread. After a 100 ms pause it reads only what is buffered
        /// at that moment, so bytes arriving later are shown by a later event. For example, bytes
        /// 0x0A and 0xFF display as "0a ff".
        /// </summary>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            System.Threading.Thread.Sleep(100); //延时100ms，确保第一次缓存的500个字符读取完成，可以通过 if (serialPort.BytesToRead >= 8)  来判断是否读取完成

            if (serialPort.BytesToRead < 1)
                return; //如果无字符可读则返回
            byte[] ReDatas = new byte[serialPort.BytesToRead];
            serialPort.Read(ReDatas, 0, ReDatas.Length); //读取所有字符


            StringBuilder builder = this.ByteToString(ReDatas, 0, ReDatas.Length);
            if (builder.Length <= 0)
                return;
            this.ShowMsg("串口返回的信息", builder.ToString());

        }

        /// <summary>
        /// 展示错误信息
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            // Requires bnService to be assigned; the text also goes to ShowMsg under "Err".
            this.bnService.ShowSysErr(msg);
            this.ShowMsg("Err", msg);
        }

        /// <summary>
        /// 字节数组转16进制字符串
        /// </summary>
        /// <param name="InByteArray"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private StringBuilder ByteToString(byte[] InByteArray, int offset, int count)
        {
            // count is used as the end index, not a length; with offset 0, as in the only caller,
            // the two agree.
            StringBuilder sb = new StringBuilder(count - offset);
            string StrTemp;
            for (int i = offset; i < count; i++)
            {
                // Convert.ToString with base 16 gives lowercase digits without padding, so 5 gives
                // "5", which is padded to "05", while 171 gives "ab".
                StrTemp = Convert.ToString(InByteArray[i], 16);
                switch (StrTemp.Length)
                {
                    case 0:
                        sb.Append("00");
                        break;
                    case 1:
                        sb.Append("0");
                        sb.Append(StrTemp);
                        break;
                    default:
                        sb.Append(StrTemp.Substring(StrTemp.Length - 2));
                        break;
                }
                // A space separates the bytes, but none follows the last one.
                if (i != count - 1)
                    sb.Append(" ");
            }
            return sb;
        }

        /// <summary>
        /// 判空
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsEmpty(string str)
        {
            // For example, null, "" and "   " all return true, while "COM3" returns false.
            if (str == null || str == "" || str.Trim().Length <= 0)
            {
                return true;
            }

            return false;
        }
    }
}
