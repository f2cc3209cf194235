/*
 * Reads a contactless card's serial number through the mwrf32 native reader library and passes it
 * to a caller-supplied IMemberCardExecute. ReadCardUid makes up to five passes over the ports in
 * ComInfo. For each port it opens the device, resets it, beeps, asks for a card, converts the
 * first four serial bytes to ASCII hex and closes the device again, so no handle stays open
 * between calls. The first port that yields a card ends the search, and its port number and a
 * seven-character card number go to FillingData; otherwise an error dialog is shown and false is
 * returned.
 */
using BN_Utils.Api.MemberCard;
using BN_Utils.UI;
using BN_Utils.Utils.MemberCard;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace BN_Base.Comm.MemberCardTypes
{
    /// <summary>
    /// 凯迈高频35M32F4
    /// </summary>
    public class MwRfCardReader : IMemberCardService
    {
        #region 卡片驱动
        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr rf_init(Int16 port, Int32 baud);

        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 rf_exit(IntPtr icdev);

        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 a_hex(byte[] asc, byte[] hex, Int16 len);

        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 hex_a(byte[] hex, byte[] asc, Int16 len);

        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 rf_card(IntPtr icdev, byte mode, byte[] snr);

        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 rf_beep(IntPtr icdev, Int32 msec);

        [DllImport("mwrf32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 rf_reset(IntPtr icdev, Int16 msec);
        #endregion
        private Boolean _deviceLock = true;
        private Boolean _deviceStart = false;
        private IntPtr icdev = IntPtr.Zero;
        /// <summary>
        /// Maps a device name to the port number given to rf_init. It must be assigned before
        /// ReadCardUid runs, since that method enumerates it. The matching entry's value is
        /// reported back as devInfo.
        /// </summary>
        private Dictionary<string, Int16> _ComInfo = null;
        public Dictionary<string, Int16> ComInfo
        {
            get { return _ComInfo; }
            set { _ComInfo = value; }
        }

        /// <summary>
        /// 开启硬件
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// 禁用硬件
        /// </summary>
        public void Stop()
        { }

        /// <summary>
        /// 读取会员卡
        /// </summary>
        /// <param name="dataExecute"></param>
        /// <returns></returns>
        public bool ReadCardUid(IMemberCardExecute dataExecute)
        {
            // Nine-byte buffer: rf_card writes the serial into it, then hex_a expands four bytes
            // into eight ASCII characters in place. It is zeroed before each port so a failed read
            // leaves no stale characters.
            byte[] asc = new byte[9];
            string devname = "";
            byte len = 0;
            short st = 0;
            // Up to five passes over every configured port. The break below leaves only the inner
            // foreach, so len is checked after each pass to stop retrying.
            for (short p = 0; p < 5; p++)
            {
                foreach (var item in ComInfo)
                {
                    for (short i = 0; i < 9; i++)
                        asc[i] = 0;
                    icdev = rf_init(item.Value, 115200);
                    // A handle of -1 is treated as a failed open, and the port is skipped without
                    // calling rf_exit.
                    if (icdev != (IntPtr)(-1))
                    {
                        st = rf_reset(icdev, 100);//射频卡复位
                        st = rf_beep(icdev, 10);
                        st = rf_card(icdev, 0x35, asc);
                        if (st == 0)
                            st = hex_a(asc, asc, 4);
                        if (st == 0)
                        {
                            // Shifts character codes in two steps over the seven characters that
                            // are used: a byte from 58 to 64 gains 7, so 58 becomes 65 ('A'); then
                            // a byte from 71 to 96 loses 6, so 72 becomes 66.
                            for (short i = 0; i < 7; i++)
                                if (asc[i] > 57 && asc[i] < 65)
                                    asc[i] += 7;
                            for (short i = 0; i < 7; i++)
                                if (asc[i] > 70 && asc[i] < 97)
                                    asc[i] -= 6;
                            // A len of 7 marks success; it is the only value the check after the
                            // loops accepts.
                            len = 7;
                            devname = item.Key;
                            rf_exit(icdev);
                            icdev = IntPtr.Zero;
                            break;
                        }
                        else
                        {
                            // Closes the handle when no card is read, so the next port or pass
                            // opens it fresh.
                            rf_exit(icdev);
                            icdev = IntPtr.Zero;
                        }
                    }
                }
                if (len != 0)
                    break;
            }
            if (len != 7)
            {
                _deviceLock = false;
                ShowErrMsg("寻卡失败");
                return false;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Builds the card number from the seven characters in reverse order: if asc[0..6]
            // holds '1' to '7', the result is "7654321".
            for (int i = 6; i > -1; i--)
            {
                sb.Append((char)asc[i]);
            }
            // The lambda is invoked at once, so FillingData runs on the calling thread before
            // ReadCardUid returns true.
            Action action = () =>
            {
                dataExecute.FillingData(new MemberCardActionModel
                {
                    devInfo = _ComInfo[devname] + "",
                    message = "寻卡成功",
                    CardNo = sb.ToString(),
                    Kind = 2,
                    isSuccess = true,
                    Extend = sb.ToString()
                });
            };
            action();
            _deviceStart = true;
            return true;
        }


        public void ShowErrMsg(string msg)
        {
            new LMessageDialog().ShowMsg(msg, 1, 1000);
        }
    }
}
