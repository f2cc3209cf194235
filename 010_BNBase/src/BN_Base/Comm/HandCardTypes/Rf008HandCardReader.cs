/*
 * Declares the reader library's card, QR-building and QR-decoding entry points and implements the
 * hand-card service interface over them. None of the methods shown calls a native function. The
 * read, write and clear methods return true, and the private helpers return fixed values. The
 * public bnService and CardList properties return null and drop assigned values, so baseService,
 * mode, isRunning and cardList keep their defaults.
 */
using BN_Base.IServices;
using BN_Utils.Utils.HandCard;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BN_Base.Comm.HandCardTypes
{
    /// <summary>
    /// 勤邦杯型卡機
    /// </summary>
    public class Rf008HandCardReader : IHandCardService
    {
        public const string LibraryName = "RF008Reader_Pub.dll";
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadRFID(byte[] RFID);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetCard(byte[] RFID);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int ClearCard(byte[] RFID);
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int pbBulidQrCodeStr2(byte[] QRCode);
        /// <summary>
        /// Takes two caller-allocated buffers, QRCode as input and QRInfo as output. The function
        /// receives no lengths, so QRInfo must be large enough for whatever it writes.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DecodeQrCode(byte[] QRCode, byte[] QRInfo);

        #region 私有屬性和方法
        private bool isRunning;
        /// <summary>
        /// Returns true whatever isRunning holds. Mode below likewise returns 0 regardless of mode.
        /// </summary>
        private bool IsRunning { get { return true; } }
        private void SetIsRunning(bool value) { }
        private IBNBaseService baseService;
        public IBNBaseService bnService
        {
            get { return null; }
            set { }
        }
        private int mode;
        private int Mode { get { return 0; } }
        private void SetMode(int value) { }
        private ConcurrentDictionary<string, string> cardList;
        /// <summary>
        /// The getter returns null and the setter discards its value, so a caller reading CardList
        /// must handle null.
        /// </summary>
        public ConcurrentDictionary<string, string> CardList
        {
            get { return null; }
            set { }
        }
        #endregion


        #region 實現介面方法
        public Rf008HandCardReader()
        {
        }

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

        private void ShowErrMsg(string msg)
        {
        }
        #endregion

        private bool SaveRecord(string d)
        {

            return true;
        }
        /// <summary>
        /// Returns null for any input, so a caller gets null rather than a converted id.
        /// </summary>
        private string ConvertCardId(string d) { 
            return null; }
        private void ShowFailResult()
        {
        }
        private void ShowSuccessResult()
        {
        }
        private void ResetState() { }
    }

}
