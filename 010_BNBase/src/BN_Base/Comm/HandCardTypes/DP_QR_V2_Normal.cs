/*
 * Declares entry points of a native card-reader library and implements the hand-card service
 * interface over them. None of the class's own methods calls a native function: each read, write
 * and clear method returns true whatever it is given, and Start, Stop and Exit do nothing.
 */
using BN_Utils.Utils.HandCard;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BN_Base.Comm.HandCardTypes
{
    public class DP_QR_V2_Normal : IHandCardService
    {
        /// <summary>
        /// The DllImport entries below resolve this file name when a function is first called, so
        /// the library must be on the Windows loader's search path by then.
        /// </summary>
        public const string LibraryName = "RF008Reader_Pub.DLL";

        /// <summary>
        /// Each import uses stdcall and passes a byte array as a pointer to its first element, so
        /// the caller sizes every buffer.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadRFID(byte[] RFID);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetCard(byte[] RFID);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int ClearCard(byte[] RFID);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int pbBulidQrCodeStr(byte[] QRCode);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int RDSound(int times);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 GetShoesBarPassword(byte[] PWCode);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetCardWithShoesBarPwd(byte[] RFID, byte[] PWD);

        private bool isRunning;
        /// <summary>
        /// Reports true whatever isRunning holds, and SetIsRunning leaves the field unchanged.
        /// </summary>
        private bool GetIsRunning() { return true; }
        private void SetIsRunning(bool value) { }

        public bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true)
        {
            return true;
        }

        public bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true)
        {
            return true;
        }

        public bool ReadAndRewriteCard(IHandCardExecute dataExecute, Dictionary<string, string> cardList, bool writable = true)
        {


            return true;
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Exit()
        {
        }
        private void ShowErrMsg(string msg) {
        }
    }
}
