/*
 * Reads member card numbers that arrive in pieces on a serial port. DataReciverd adds each piece
 * to _received. It waits until the buffer holds a run of 20 digits or ends in a line break, then
 * trims the text, clears the buffer, checks the number and hands the result to the receiver
 * registered by ReadCardUid. A bad number is shown as an error but still delivered, marked as
 * failed. Start opens the port only after _deviceStart has been set, and only a delivery that does
 * not throw sets it.
 */
using System;
using System.IO.Ports;
using System.Text.RegularExpressions;
using BN_Utils.UI;
using BN_Utils.Api.MemberCard;
using BN_Utils.Utils.MemberCard;

namespace BN_Base.Comm.MemberCardTypes
{
    /// <summary>
    /// 串口会员卡通讯
    /// </summary>
    public partial class SerialPort_Normal : IMemberCardService
    {
        /// <summary>
        /// 是否开启硬件
        /// </summary>
        private Boolean _deviceLock = true;
        /// <summary>
        /// 会员卡执行体
        /// </summary>
        private IMemberCardExecute MyProperty { get; set; }
        /// <summary>
        /// 是否已经开启
        /// </summary>
        private bool _deviceStart = false;
        /// <summary>
        /// 对象
        /// </summary>
        private SerialPort myCom;
        /// <summary>
        /// 会员卡
        /// </summary>
        private string _cardNo;
        /// <summary>
        /// 已收到、未成一张卡的数据
        /// </summary>
        private string _received = string.Empty;

        /// <summary>
        /// 软件开启
        /// </summary>
        public void Start()
        {
            // Start does nothing until a delivery in DataReciverd has set _deviceStart.
            if (_deviceStart)
            {
                myCom.Open();
                _deviceLock = false;
            }
        }

        /// <summary>
        /// 软件关闭
        /// </summary>
        public void Stop()
        {
            try
            {
                // Any exception from Close is swallowed, so Stop never throws to its caller.
                myCom.Close();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 读取会员卡
        /// </summary>
        /// <param name="dataExecute">会员卡执行体</param>
        /// <returns></returns>
        public bool ReadCardUid(IMemberCardExecute dataExecute)
        {
            // Only registers the receiver that DataReciverd will call and always returns true. The
            // card itself is delivered later, when data arrives on the port.
            MyProperty = dataExecute;
            return true;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void DataReciverd(object d, SerialDataReceivedEventArgs e)
        {
            // ReadExisting returns only what is buffered right now, so one card can span several
            // events. For example, "1234567890" arriving twice reaches 20 digits only on the
            // second event.
            _received += myCom.ReadExisting();
            // 卡号分几次到达: 收到 20 位数字或换行才是一张完整的卡
            if (!IsEmpty(_received) && !_received.EndsWith("\n") && !_received.EndsWith("\r"))
            {
                // An empty buffer also returns here: IsEmpty("") is false and "" ends in no line
                // break.
                return;
            }
            string cardNo = _received.Trim();
            // The buffer is cleared before the number is checked, so a rejected number never
            // merges with the next one.
            _received = string.Empty;
            bool success = false;
            // The || short-circuits, so DataFormat runs only when there is no 20-digit run.
            // Because it takes cardNo by ref, it may rewrite the number that is delivered.
            if (IsEmpty(cardNo)|| DataFormat(ref cardNo))
            {
                success = true;
            }
            else
            {
                // The rejected number is not dropped: it is still delivered below with isSuccess
                // false and message "卡号错误".
                ShowErrMsg("错误的会员卡格式:" + cardNo + "");
            }
            _cardNo = cardNo;
            try
            {
                Action action = () =>
                {
                    // If ReadCardUid was never called, MyProperty is null. The call then throws,
                    // and the catch below closes the port. devInfo is null when Loadfig returns
                    // null, because of the ?. operator.
                    MyProperty.FillingData(new MemberCardActionModel
                    {
                        message = success ? "读卡成功" : "卡号错误",
                        CardNo = cardNo,
                        isSuccess = success,
                        Extend = cardNo,
                        devInfo = LConfig.Loadfig("SerialPort_CoM")?.Item1
                    });
                };
                action();
                // Set only when the delivery did not throw; this is what allows a later Start to
                // open the port.
                _deviceStart = true;
            }
            catch (Exception ex)
            {
                // Any failure in delivery closes the port, and a failure while closing is ignored.
                try
                {
                    myCom.Close();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// 判断是不是会员卡（20位数字）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsEmpty(string str)
        {
            // The pattern is not anchored, so any string containing 20 digits in a row matches.
            // For example, "A12345678901234567890B" returns true.
            Regex reg = new Regex(@"[0-9]{" + 20 + "}");
            if (reg.IsMatch(str))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 错误消息
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg)
        {
            // SerialPort raises DataReceived on a worker thread, so the dialog is queued onto the
            // UI dispatcher and not awaited.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(
               () =>
               {
                   new LMessageDialog().ShowMsg(msg, 1, 1000);
               }));
        }
    }
}
