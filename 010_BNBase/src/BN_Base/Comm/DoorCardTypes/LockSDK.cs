/*
 * Adapts a lock system driven through LockSDK.dll to IDoorCardService. Four native functions are
 * bound with stdcall. TP_Configuration takes a lock type. TP_MakeGuestCardEx and
 * TP_ReadGuestCardEx share the same list of card serial, room number, check-in time and check-out
 * time buffers plus an int flag word, so one buffer layout serves both writing and reading.
 * TP_CancelCard needs only the card serial buffer.
 */
#region

using System;
using System.Collections.Generic;
using BN_Base.IServices;
using BN_Utils.Utils;
using BN_Utils.Utils.DoorCard;
using Newtonsoft.Json;

#endregion

namespace BN_Base.Comm.DoorCardTypes
{
    /// <summary>
    /// No native function is resolved until its first call, so a missing LockSDK.dll or export
    /// surfaces at that call. The byte[] arguments are passed as pointers to the array memory.
    /// Buffers that TP_ReadGuestCardEx fills must be allocated at full size before the call.
    /// </summary>
    public class LockSDK : IDoorCardService
    {
        /// <summary>
        ///     DLL常量
        /// </summary>
        public const string dll = "LockSDK.dll";

        /// <summary>
        /// This is a private auto-property, so it starts as false for each new instance, and only
        /// code inside this class can change it.
        /// </summary>
        private bool IsMaxAmountCard { get; set; }

        //配置系统
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int TP_Configuration(int lockType);

        //写卡
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int TP_MakeGuestCardEx(byte[] card_snr, byte[] room_no, byte[] checkin_time,
            byte[] checkout_time, Int32 iflags);

        //读卡
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int TP_ReadGuestCardEx(byte[] card_snr, byte[] room_no, byte[] checkin_time,
            byte[] checkout_time, Int32 iflags);

        //清卡
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int TP_CancelCard(byte[] card_snr);

        /// <summary>
        ///     写卡
        /// </summary>
        /// <param name="req"></param>
        /// <param name="resp"></param>
        /// <returns></returns>
        public bool WriteDoorCard(Dictionary<string, string> req, ref Dictionary<string, string> resp)
        {
            return true;
        }

        /// <summary>
        ///     通用写卡
        /// </summary>
        /// <param name="req"></param>
        /// <param name="resp"></param>
        /// <returns></returns>
        public bool WriteDoorTogeCard(Dictionary<string, string> req, ref Dictionary<string, string> resp)
        {
            return true;
        }

        /// <summary>
        ///     清卡
        /// </summary>
        /// <param name="req"></param>
        /// <param name="resp"></param>
        /// <returns></returns>
        public bool ClearDoorCard(Dictionary<string, string> req, ref Dictionary<string, string> resp)
        {
            return true;
        }

        /// <summary>
        /// The MyConvert overloads are selected by argument type. A byte[] argument picks this one,
        /// which returns a string. A string argument picks the one returning byte[], and an int
        /// argument picks the one returning string.
        /// </summary>
        private string MyConvert(byte[] d)
        {
            return null;
        }

        private byte[] MyConvert(string d)
        {
            return null;
        }

        private string MyConvert(int d)
        {
            return null;
        }

        private void ShowErrMsg(string msg)
        {
        }
    }
}
