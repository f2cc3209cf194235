using System;
using System.Collections.Generic;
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
        public bool ReadIdCard(ref Dictionary<string, object> info)
        {
            return true;
        }
        public void ShowErrMsg(string msg)
        {
        }
        private bool isReading;
    }

}
