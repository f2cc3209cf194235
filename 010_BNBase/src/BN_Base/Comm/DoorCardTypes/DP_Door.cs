/*
 * Adapts a reader driven through RF008Reader_PUB.dll to IDoorCardService. Three native functions
 * are bound with stdcall and each returns an int. ReadRFID and ClearCard take the same single RFID
 * buffer. SetVipRoom takes one buffer named Hand.
 */
#region

using System.Collections.Generic;
using BN_Base.IServices;
using BN_Utils.Utils;
using BN_Utils.Utils.DoorCard;
using Newtonsoft.Json;

#endregion

namespace BN_Base.Comm.DoorCardTypes
{
    /// <summary>
    /// The externs are resolved from the DLL on their first call, so a missing RF008Reader_PUB.dll
    /// fails there and not at construction. Each byte[] argument is passed as a pointer to the
    /// array's memory, so an output buffer such as ReadRFID's must be allocated at full size first.
    /// </summary>
    public class DP_Door : IDoorCardService
    {
        /// <summary>
        ///     DLL常量
        /// </summary>
        public const string dll = "RF008Reader_PUB.dll";

        //读卡
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ReadRFID(byte[] RFID);

        //清除
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ClearCard(byte[] RFID);

        //写VIp
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int SetVipRoom(byte[] Hand);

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
        /// This is a private overload, chosen by its parameter list. A call with a single string
        /// binds here, while calls with a request and response dictionary bind to the public
        /// interface method.
        /// </summary>
        private bool WriteDoorCard(string d)
        {
            return true;
        }

        private void ShowErrMsg(string msg)
        {
        }

        public int ChartoAscii(char i)
        {
            return 0;
        }

        /// <summary>
        /// With ref, this method can replace the caller's array reference itself, not only the
        /// bytes inside it.
        /// </summary>
        private void Init(string d, ref byte[] e)
        {
        }
    }
}
