/*
 * Reads staff card numbers from a serial reader. Start opens the configured port at 9600 baud with
 * 8 data bits and two stop bits. Incoming bytes are turned into uppercase hex, cut into
 * 24-character frames, and repeats within one second are dropped. Ten hex characters of each
 * remaining frame go to the receiver that ReadCardUid stored, so it must be set before a card
 * arrives.
 */
using System;
using System.IO.Ports;
using System.Text;
using BN_Utils.Utils.StaffCard;

namespace BN_Base.Comm.StaffCardTypes
{
    /// <summary>
    /// 作用: 運用 SerialPort 功能進行 員工卡 操作 (一般款)
    /// </summary>
    public class SerialPort_Normal : BN_Utils.Utils.StaffCard.IStaffCardService
    {
        SerialPort sport = null;
        private bool IsStart { get; set; }
        private string LastCardHex { get; set; }
        private DateTime LastCardTime { get; set; }
        private BN_Utils.Utils.StaffCard.IStaffCardExecute DataExecute { get; set; }

        StringBuilder strBuilderHex;

        public SerialPort_Normal()
        {

        }

        public void Start()
        {
            sport = new SerialPort();
            var 串口名 = Common.StaffCardTypeCom;
            // With no port name configured, nothing is opened and IsStart stays false.
            if (串口名 == null)
            {
                return;
            }
            sport.PortName = 串口名;//设置串口名
            sport.BaudRate = 9600; //设置波特率  
            sport.DataBits = 8;//设置数据位  
            sport.StopBits = StopBits.Two;//设置停止位  
            sport.DataReceived += serialPort1_DataReceived;
            sport.Open();
            // Data already waiting when the port opens is dropped, so only cards swiped afterwards
            // are reported.
            sport.DiscardInBuffer();
            strBuilderHex = new StringBuilder();
            IsStart = true;
        }

        public void Stop()
        {
            if (sport != null)
            {
                sport.DataReceived -= serialPort1_DataReceived;
                sport.Close();
            }
        }

        /// <summary>
        /// 讀取員工卡卡號
        /// </summary>
        public bool ReadCardUid(BN_Utils.Utils.StaffCard.IStaffCardExecute dataExecute)
        {
            this.DataExecute = dataExecute;
            return true;
        }

        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (IsStart == false)
            {
                return;
            }

            int length = 40;
            byte[] buffer = new byte[length];

            // At most 40 bytes are read per event, and anything beyond that is left in the port
            // buffer for a later read.
            int count = sport.Read(buffer, 0, length);

            if (strBuilderHex == null) strBuilderHex = new StringBuilder();
            strBuilderHex.Append(ToHexString(buffer, 0, count));

            // Hex text is kept across events until a full frame is present. For example, 30 bytes
            // become 60 characters, giving two frames with 12 characters waiting.
            while (strBuilderHex.Length >= 24)
            {
                var frame = strBuilderHex.ToString(0, 24);
                strBuilderHex.Remove(0, 24);

                // 根据 卡号长度 18位  > 当一张卡接触不久 (大约 3/100 秒) 便会传两次相同的信息
                if (LastCardHex == frame && (DateTime.Now - LastCardTime).TotalSeconds < 1)
                {
                    continue;
                }
                LastCardHex = frame;
                LastCardTime = DateTime.Now;

                // Characters 12 to 21 of the frame are the hex of bytes 6 to 10, which are passed
                // on as the card id.
                var id = LastCardHex.Substring(12, 10);

                var dataExecute = this.DataExecute;
                dataExecute.DeliverMessage(id);
            }
        }

        public void ShowErrMsg(string msg)
        {
        }

        /// <summary>
        /// Converts bytes from index start up to, but not including, end into two uppercase hex
        /// digits each.
        /// </summary>
        StringBuilder ToHexString(byte[] data, int start, int end)
        {
            StringBuilder sb = new StringBuilder();
            for (int index = start; index < end; ++index)
            {
                sb.AppendFormat("{0:X2}", data[index]);
            }
            return sb;
        }

        public bool IsEmpty(string str)
        {
            // Returns true for null, empty or whitespace-only text.
            return string.IsNullOrWhiteSpace(str) == true || str == "";
        }
    }
}
