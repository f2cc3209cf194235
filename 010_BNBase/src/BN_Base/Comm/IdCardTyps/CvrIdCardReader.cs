/*
 * Reads a second-generation ID card through a native reader library and fills a dictionary with
 * its text fields. ReadIdCard opens a port via OpenPort, authenticates the card and loads its
 * content, then pulls each field through Text. Text calls a native getter into a fixed buffer and
 * decodes the bytes as GB2312. Once a port is open, it is closed in a finally block. OpenPort uses
 * the configured port number if one can be parsed, and otherwise probes a fixed list of ports.
 * Failures are logged and signalled only by a false return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Lifetime;
using BN_Utils;
using BN_Utils.Utils.IdCard;

namespace BN_Base.Comm.IdCardTyps
{
    /// <summary>
    /// 华视二代证
    /// </summary>
    public class CvrIdCardReader:IIdCardService
    {
        public const string LibraryName = "Termb.dll";



        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 CVR_SetComBaudrate(Int32 nBaudRate);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 CVR_InitComm(Int32 Port);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 CVR_Authenticate();
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 CVR_Read_Content(Int32 Active);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 CVR_Read_FPContent();
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 CVR_FindCard();
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 CVR_SelectCard();
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 CVR_CloseComm();
        /// <summary>
        /// Getters of this shape take the first byte of a caller buffer by reference, which
        /// marshals as a pointer to the array. They also take a length passed in as the buffer
        /// size, which Text reads back afterwards as the byte count.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetCertType(ref byte strTmp, ref  Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetPeopleName(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetPeopleChineseName(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetPeopleNation(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetNationCode(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetPeopleBirthday(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetPeopleAddress(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetPeopleIDCode(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetDepartment(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetStartDate(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetEndDate(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetPeopleSex(ref byte strTmp, ref Int32 strLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetBMPData(ref byte btBmp, ref Int32 nLen);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 GetJpgData(ref byte btBmp, ref Int32 nLen);

        /// <summary>
        /// Always reports true and ignores assignments, so it does not reflect whether OpenPort
        /// succeeded.
        /// </summary>
        public bool isComOpen
        {
            get { return true; }
            set { }
        }
        public CvrIdCardReader()
        {
        }
        private void Reader()
        {
        }
        /// <summary>
        /// Returns false without touching info when no port opens or the card cannot be read. On
        /// success it sets nine string entries and overwrites any values already under those keys.
        /// </summary>
        public bool ReadIdCard(ref Dictionary<string, object> info)
        {
            if (!OpenPort())
            {
                ShowErrMsg("二代证读卡器未连接");
                return false;
            }
            try
            {
                // A return of 1 means success. Because of ||, CVR_Read_Content is skipped when
                // authentication fails, and both failures give the same message.
                if (CVR_Authenticate() != 1 || CVR_Read_Content(4) != 1)
                {
                    ShowErrMsg("未读到证件");
                    return false;
                }
                info["name"] = Text(GetPeopleName);
                info["sex"] = Text(GetPeopleSex);
                info["nation"] = Text(GetPeopleNation);
                info["birthday"] = Text(GetPeopleBirthday);
                info["address"] = Text(GetPeopleAddress);
                info["idCode"] = Text(GetPeopleIDCode);
                info["department"] = Text(GetDepartment);
                info["startDate"] = Text(GetStartDate);
                info["endDate"] = Text(GetEndDate);
                return true;
            }
            finally
            {
                // Runs on success, on the false return above and on any exception from the field
                // reads. It does not run when OpenPort failed, since the try starts after that
                // call.
                CVR_CloseComm();
            }
        }

        private delegate Int32 Field(ref byte text, ref Int32 length);

        /// <summary>
        /// 证件的一项 (GB2312)
        /// </summary>
        private static string Text(Field field)
        {
            // Each field gets a fresh 256-byte buffer, so bytes left from a longer earlier field
            // cannot appear in a shorter one.
            byte[] text = new byte[256];
            int length = text.Length;
            field(ref text[0], ref length);
            // The reported length is clamped to the buffer, so 300 becomes 256 and -1 becomes 0.
            // NULs and spaces are then trimmed from both ends.
            return System.Text.Encoding.GetEncoding("GB2312").GetString(text, 0, Math.Max(0, Math.Min(length, text.Length))).Trim('\0', ' ');
        }

        /// <summary>
        /// 打开设置的端口 (IDCARD_DEVICE_COM 的号码); 未设置时依次试 USB 1001-1016 与串口 1-16
        /// </summary>
        private static bool OpenPort()
        {
            int port;
            // Keeps only the digits of IDCARD_DEVICE_COM, so "COM3" gives 3. A null or digit-free
            // value gives an empty string, TryParse fails and probing starts.
            if (int.TryParse(new string((Common.IDCARD_DEVICE_COM ?? "").Where(char.IsDigit).ToArray()), out port))
            {
                // A configured port that fails to open returns false at once, and the probe list
                // is not tried.
                return CVR_InitComm(port) == 1;
            }
            // Tries up to 32 ports in order, 1001 to 1016 then 1 to 16, and stops at the first
            // that opens. That port stays open for ReadIdCard to close.
            foreach (int p in Enumerable.Range(1001, 16).Concat(Enumerable.Range(1, 16)))
            {
                if (CVR_InitComm(p) == 1)
                {
                    return true;
                }
            }
            return false;
        }
        public void ShowErrMsg(string msg)
        {
            // Failures from ReadIdCard are recorded at info level through LogHelper rather than
            // raised as exceptions.
            LogHelper.Info(msg);
        }
        private bool isReading;
    }

}
