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
    /// Door-card service bound to MainDll.dll with StdCall. NewKey, DupKey and ReadCard return the
    /// card number through ref long. C# long is 64-bit, so the native parameter must be a 64-bit
    /// integer or the write-back corrupts adjacent memory. ReadCard also returns status, open flag
    /// and breakfast through ref int, and EraseCard returns fingerflag the same way. Output strings
    /// come back only through the byte[] buffers, which the caller must preallocate.
    /// </summary>
    public class MainDll : IDoorCardService
    {
        /// <summary>
        /// Private auto-property. It is false on each new instance until set inside this class.
        /// </summary>
        private bool IsMaxAmountCard { get; set; }

        /// <summary>
        ///     DLL常量
        /// </summary>
        public const string dll = "MainDll.dll";


        /// <summary>
        ///     初始化
        /// </summary>
        /// <param name="ver"></param>
        /// <param name="ip"></param>
        /// <param name="username"></param>
        /// <param name="port"></param>
        /// <param name="encoder"></param>
        /// <param name="tmEncoder"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int Init(int ver, byte[] ip, byte[] username, int port, int encoder, int tmEncoder);

        /// <summary>
        ///     新制卡
        /// </summary>
        /// <param name="lockerNo"></param>
        /// <param name="gate"></param>
        /// <param name="stime"></param>
        /// <param name="guestname"></param>
        /// <param name="guestid"></param>
        /// <param name="overflag"></param>
        /// <param name="openflg"></param>
        /// <param name="cardno"></param>
        /// <param name="breakfast"></param>
        /// <param name="track1"></param>
        /// <param name="trace2"></param>
        /// <param name="lift"></param>
        /// <param name="fingerflag"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int NewKey(byte[] lockerNo, byte[] gate, byte[] stime, byte[] guestname,
            byte[] guestid, int overflag, int openflg, ref long cardno, int breakfast,
            byte[] track1, byte[] trace2, byte[] lift, int fingerflag);

        /// <summary>
        ///     新延期卡
        /// </summary>
        /// <param name="lockerNo"></param>
        /// <param name="gate"></param>
        /// <param name="stime"></param>
        /// <param name="guestname"></param>
        /// <param name="guestid"></param>
        /// <param name="overflag"></param>
        /// <param name="openflg"></param>
        /// <param name="cardno"></param>
        /// <param name="breakfast"></param>
        /// <param name="track1"></param>
        /// <param name="trace2"></param>
        /// <param name="lift"></param>
        /// <param name="fingerflag"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int DupKey(byte[] lockerNo, byte[] gate, byte[] stime, byte[] guestname, byte[] guestid,
            int overflag, int openflg, ref long cardno, int breakfast, byte[] track1, byte[] trace2,
            byte[] lift, int fingerflag);

        /// <summary>
        ///     消卡
        /// </summary>
        /// <param name="cardno"></param>
        /// <param name="track1"></param>
        /// <param name="trace2"></param>
        /// <param name="fingerflag"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int EraseCard(long cardno, byte[] track1, byte[] trace2, ref int fingerflag);

        /// <summary>
        ///     读卡
        /// </summary>
        /// <param name="lockerNo"></param>
        /// <param name="gate"></param>
        /// <param name="stime"></param>
        /// <param name="guestname"></param>
        /// <param name="guestid"></param>
        /// <param name="track1"></param>
        /// <param name="trace2"></param>
        /// <param name="lift"></param>
        /// <param name="cardno"></param>
        /// <param name="st"></param>
        /// <param name="openflag"></param>
        /// <param name="breakfast"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ReadCard(
            byte[] lockerNo,
            byte[] gate,
            byte[] stime,
            byte[] guestname,
            byte[] guestid,
            byte[] track1,
            byte[] trace2,
            byte[] lift,
            ref long cardno,
            ref int st,
            ref int openflag,
            ref int breakfast);

        /// <summary>
        /// Kept separate from the static extern Init. A parameterless InitDevice never binds to the
        /// native Init signature.
        /// </summary>
        private void InitDevice()
        {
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
        /// The two MyConvert overloads convert between strings and byte buffers. The compiler picks
        /// the overload from the argument type.
        /// </summary>
        private string MyConvert(byte[] d)
        {
            return null;
        }

        private byte[] MyConvert(string d)
        {
            return null;
        }

        private void ShowErrMsg(string msg)
        {
        }
    }
}
