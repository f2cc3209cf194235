/*
 * Adapts a card reader driven through RF006Reader.DLL to the IDoorCardService contract. Four
 * native functions are bound with the stdcall convention. Three card functions, NewRoomCard,
 * AddRoomCard and ReadRoomCard, share one parameter list of room number, time, RF id and pin
 * buffers. RDSound takes a single int count. The class also keeps a reference to the application's
 * IBNBaseService.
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
    /// Each extern below is looked up in the DLL only when it is first called. A missing
    /// RF006Reader.DLL therefore shows up at that call as DllNotFoundException, and a missing
    /// export as EntryPointNotFoundException, not when an AS_Door is constructed.
    /// </summary>
    public class AS_Door : IDoorCardService
    {
        /// <summary>
        ///     DLL常量
        /// </summary>
        public const string dll = "RF006Reader.DLL";

        /// <summary>
        /// Read from App.BNBaseService once, as part of constructing this object. A service that
        /// App sets later is not picked up by an instance that already exists.
        /// </summary>
        private IBNBaseService bnBaseService = App.BNBaseService;

        //创建新卡将卡内原有数据覆盖（标志）
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int NewRoomCard(byte[] roomNo, byte[] time, byte[] rifd, byte[] pin);

        //给卡增加一个房间的权限(标志)
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int AddRoomCard(byte[] roomNo, byte[] time, byte[] rifd, byte[] pin);

        //读卡(标志)
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int ReadRoomCard(byte[] roomNo, byte[] time, byte[] rifd, byte[] pin);

        /// <summary>
        /// The card functions above pass each byte[] as a pointer to the array's own memory, so the
        /// native side writes straight into it. Any buffer that is meant to receive data must be
        /// allocated at full size before the call. RDSound's count is passed by value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dll,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int RDSound(int times);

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

        private bool AddDoorCard(string d, object dai)
        {
            return true;
        }

        private int GetRTC(byte[] d)
        {
            return 0;
        }

        private byte[] StrToByte(int d)
        {
            return null;
        }

        private byte[] StrToByte(string d)
        {
            return null;
        }

        private void ShowErrMsg(string msg)
        {
        }
    }
}
