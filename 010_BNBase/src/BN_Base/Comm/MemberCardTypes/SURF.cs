/*
 * Reads a card through the rc500_wc native library and passes the result to a caller-supplied
 * IMemberCardExecute. ReadCardUid calls the library in a fixed order: initialise with a five-byte
 * setting buffer, request a card, run anticollision, then select. Only a select result of 0x14
 * counts as a card, and only then are FillingData called and _deviceStart set. A failed
 * initialisation shows an error dialog, while a failure in a later step returns false without a
 * message. Start clears _deviceLock only after a successful read.
 */
using BN_Utils.Api.MemberCard;
using BN_Utils.UI;
using BN_Utils.Utils.MemberCard;
using System;
using System.Runtime.InteropServices;

namespace BN_Base.Comm.MemberCardTypes
{
    //先型卡接口
    public partial class SURF : IMemberCardService
    {
        /// <summary>
        /// Every import below binds to this library name, so the native library is chosen in this
        /// one place.
        /// </summary>
        public const string dll = "rc500_wc.dll";
        [DllImport(dll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int shrf_init(byte[] com);

        [DllImport(dll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int shrf_request_2(byte mode, byte[] str);

        [DllImport(dll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int shrf_anticoll(byte mode, byte[] str);

        [DllImport(dll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int shrf_card(byte mode, byte bcnt, byte[] type, byte[] str, byte[] size);//Card function.

        [DllImport(dll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int shrf_select(byte[] str, byte[] size);

        private Boolean _deviceLock = true;
        private bool _deviceStart = false;

        /// <summary>
        /// 开启硬件
        /// </summary>
        public void Start()
        {
            // _deviceStart becomes true only after ReadCardUid has reported a card, so before that
            // Start has no effect.
            if (_deviceStart)
            {
                _deviceLock = false;
            }
        }

        /// <summary>
        /// 禁用硬件
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// 读取会员卡
        /// </summary>
        /// <param name="dataExecute"></param>
        /// <returns></returns>
        public bool ReadCardUid(IMemberCardExecute dataExecute)
        {
            // snr receives the request data and is then reused as the buffer for anticollision and
            // select.
            byte[] snr = new byte[30];
            int status, crlf;
            bool found = false;
            // Thirty-byte buffer whose bytes 9 to 15 are overwritten with the first seven request
            // bytes. It is then passed to shrf_select and finally turned into the card number by
            // byte2hex.
            byte[] str = new byte[30] { 0x4E, 0x41, 0x50, 0x3A, 0x20, 0x52, 0x65, 0x71, 0x75, 0x65, 0x73, 0x74, 0x69, 0x6E,
                0x67, 0x20, 0x43, 0x61, 0x72, 0x64, 0x20, 0x2E, 0x2E, 0x2E, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

            byte[] com = new byte[5] { 0x01, 0x00, 0x00, 0x00, 0x00 };
            status = shrf_init(com);
            if (status == 0)
            {
                // A failed request does not stop the sequence: str keeps its preset bytes and
                // anticollision still runs.
                status = shrf_request_2(0x26, snr);
                if (status == 0)
                {
                    for (int i = 0; i < 7; i++)
                        str[i + 9] = snr[i];
                }
                status = shrf_anticoll(0x36, snr);
                if (status == 0)
                {
                    crlf = shrf_select(snr, str);
                    // Any select result other than 0x14 leaves found false, so the method returns
                    // false with no dialog.
                    if (crlf == 0x14)
                    {
                        // Invoked immediately, so FillingData runs on the calling thread. devInfo
                        // is always "0", and CardNo and Extend both take byte2hex(str).
                        Action action = () =>
                        {
                            dataExecute.FillingData(new MemberCardActionModel
                            {
                                devInfo = 0 + "",
                                message = "寻卡成功",
                                CardNo = byte2hex(str),
                                isSuccess = true,
                                Extend = byte2hex(str)
                            });
                        };
                        action();
                        _deviceStart = true;
                        found = true;
                    }
                }
            }
            else
            {
                _deviceLock = false;
                ShowErrMsg("寻卡失败");
            }
            return found;
        }

        public void ShowErrMsg(string msg)
        {
            new LMessageDialog().ShowMsg(msg, 1, 1000);
        }
    }
}
