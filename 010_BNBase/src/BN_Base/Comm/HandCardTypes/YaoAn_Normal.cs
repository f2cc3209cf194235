/*
 * Reads T57 cards through T574H.dll and passes each serial number to an IHandCardExecute.
 * ReadAndWriteCard and ReadAndClearCard ask the library for the reader's port on every pass, fetch
 * a 4-byte serial and an 11-byte date, and treat return code 65 as a read. The serial is turned
 * into an uppercase hex string for the handler. A handler result of 0 ends the loop with success;
 * any other result polls again while the Start flag is set. ReadAndWriteCard also clears that flag
 * on exit, and Stop clears it and closes the port the library reports.
 */
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace BN_Base.Comm.HandCardTypes
{
    public class YaoAn_Normal : IHandCardService
    {
        public const string dll = "T574H.dll";

        /// <summary>
        /// Byte arrays are passed as pointers to their data, so GetT57CardInfo writes into the
        /// arrays the caller allocates.
        /// </summary>
        [DllImport(dll, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetReaderConnectPort();

        [DllImport(dll, CallingConvention = CallingConvention.StdCall)]
        public static extern int IniCom(int ComPort, int rate);

        [DllImport(dll, CallingConvention = CallingConvention.StdCall)]
        public static extern int CloseCom(int ComPort);

        [DllImport(dll, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetT57CardInfo(int ComPort, byte[] Serial, byte[] Date);

        [DllImport(dll, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetT57CardInfoA(int ComPort, byte[] Serial, byte[] Date);

        private bool _IsStart = false;

        private int _Port;

        private bool _IsPauseRead;

        /// <summary>
        /// Loop condition for both read methods; without Start each makes a single pass.
        /// </summary>
        private bool IsStart
        {
            get { return _IsStart; }
            set { _IsStart = value; }
        }

        private int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        private bool IsPauseRead
        {
            get { return _IsPauseRead; }
            set { _IsPauseRead = value; }
        }

        public bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true)
        {
            var success = false;

            Action action = () =>
            {
                var flag = true;

                do
                {
                    var err = 0;
                    var ComPort = -1;
                    byte[] Serial = new byte[4];
                    byte[] Date = new byte[11];
                    // The port is looked up on every pass and used directly for the read.
                    ComPort = GetReaderConnectPort();
                    err = GetT57CardInfo(ComPort, Serial, Date);
                    // Only 65 counts as a successful read; any other code goes straight to the
                    // loop condition and polls again.
                    if (err == 65)
                    {
                        try
                        {
                            var s1 = "";
                            // Each byte becomes two uppercase hex digits, so the bytes 0x1A 0x2B
                            // 0x3C 0x4D give "1A2B3C4D"; the four-byte buffer always gives 8
                            // characters.
                            for (var i = 0; i < Serial.Length; i++)s1 += Serial[i].ToString("X2");

                            Logger.Info($"Read IC card result: {s1}");
                            //读卡成功,退出循环,获取卡号
                            string cardid = s1;
                            var res = 0;

                            string writeCardid = null;
                            // With no handler res stays 0, and the first read ends the loop with
                            // success.
                            if (dataExecute != null)
                            {
                                //相应数据处理
                                res = dataExecute.ReadAndWrite(cardid, out writeCardid);
                            }

                            if (res == 0)
                            {
                                flag = false;
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception from the handler or logging is logged and ends the loop
                            // with flag still true, so the method returns false.
                            Logger.Error(e, e.Message);
                            break;
                        }
                        // A non-zero handler result goes back to the loop condition to read again.
                        continue;
                    }

                } while (flag && IsStart);

                success = !flag;
                // With the flag cleared, a later call makes only one pass until Start is called
                // again.
                IsStart = false;
            };

            if (YaoAn_Normal.dll != "T574H.dll")
            {
                this.ShowErrMsg("dll不承兑");
                return false;
            }
            else
            {
                action();
                return success;
            }
        }

        public bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true)
        {
            var success = false;

            Action action = () =>
            {
                var flag = true;
                do
                {
                    var err = 0;
                    var ComPort = -1;
                    byte[] Serial = new byte[4];
                    byte[] Date = new byte[11];
                    ComPort = GetReaderConnectPort();
                    err = GetT57CardInfo(ComPort, Serial, Date);
                    // Same read as ReadAndWriteCard but without the try/catch, so a handler
                    // exception reaches the caller, and the running flag is left set on exit.
                    if (err == 65)
                    {
                        //读卡成功,退出循环,获取卡号
                        var s1 = "";
                        for (var i = 0; i < Serial.Length; i++) s1 += Serial[i].ToString("X2");
                        string cardid = s1;
                        var res = 0;
                        string writeCardid = null;
                        if (dataExecute != null)
                        {
                            res = dataExecute.ReadAndWrite(cardid, out writeCardid);
                        }

                        if (res == 0)
                        {
                            flag = false;
                            break;
                        }

                        continue;
                    }
                } while (flag && IsStart);

                success = !flag;
            };

            if (YaoAn_Normal.dll != "T574H.dll")
            {
                this.ShowErrMsg("dll不承兑");
                return false;
            }
            else
            {
                action();
                return success;
            }
        }

        public bool ReadAndRewriteCard(IHandCardExecute dataExecute, Dictionary<string, string> cardList, bool writable = true)
        {
            return true;
        }

        public void Start()
        {
            IsStart = true;
            IsPauseRead = false;
        }

        public void Stop()
        {
            IsStart = false;
            // Closes the port the library reports at this moment; the returned status is not
            // checked.
            var num = CloseCom(GetReaderConnectPort());
        }

        public void Exit()
        {
        }

        private void ShowErrMsg(string msg)
        {
            // Writes to the console only when the dll constant matches the library name.
            if (YaoAn_Normal.dll != "T574H.dll")
            {
            }
            else
            {
                Console.WriteLine(msg);
            }
        }
    }
}
