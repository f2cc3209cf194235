/*
 * Uses the same native RF003Reader.DLL, but instead of writing card data it builds an offline QR
 * payload and reports every step as text through HQwMcl8CDF. ReadAndWriteCard and
 * ReadAndRewriteCard join WO, MO, Color, Size and Location with '#', hex-encode the result and
 * pass it to MakeQrCode; both run on a background Task and return true at once. Start and Stop
 * toggle IsReading, which acts as the keep-going delegate for screen reads done through
 * ReadCardInfo, and Stop also clears the reader. ReadAndClearCard either clears straight away, or
 * reads, checks the lock state and then clears.
 */
using BN_Base.IServices;
using BN_Base.Model;
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BN_Base.Comm.HandCardTypes
{
    using Log = BN_Utils.LogHelper;

    /// <summary>
    /// 标准读卡器
    /// </summary>
    public partial class AS_OfflineQR : IHandCardService
    {
        /// <summary>
        /// These are the same entry points as in AS_Normal, with the library name written out;
        /// callers here treat 0 as success.
        /// </summary>
        [DllImport("RF003Reader.DLL", CallingConvention = CallingConvention.StdCall, EntryPoint = "ReadRFID")]
        public static extern int ReadRFID(byte[] RFID);

        [DllImport("RF003Reader.DLL", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetCard")]
        public static extern int SetCard(byte[] RFID);

        [DllImport("RF003Reader.DLL", CallingConvention = CallingConvention.StdCall, EntryPoint = "ClearCard")]
        public static extern int ClearCard(byte[] RFID);

        [DllImport("RF003Reader.DLL", CallingConvention = CallingConvention.StdCall, EntryPoint = "MakeQrCode")]
        public static extern int MakeQrCode(int type, byte[] Hand, byte[] QRCode);

        /// <summary>
        /// 是否执行清卡动作
        /// </summary>
        private bool isNeedClear { get; set; }

        /// <summary>
        /// 画面在读卡 (Start 到 Stop)
        /// </summary>
        private bool IsReading { get; set; }

        private IBNBaseService _BnService;

        public IBNBaseService bnService
        {
            get
            {
                return this._BnService;
            }

            set
            {
                this._BnService = value;
            }
        }


        /// <summary>
        /// A null model means a screen read: ReadUntilHandled gets one delegate returning the RFID
        /// hex from ReadCardInfo("IO001") and one returning IsReading. Otherwise the QR work runs
        /// on a task and true is returned before it finishes.
        /// </summary>
        public bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true)
        {
            if (dataExecute.ToHandCardModel() == null)
            {
                // 为画面读卡: 读到的卡交给画面 (同其它读卡器)
                return dataExecute.ReadUntilHandled(() => this.ReadCardInfo("IO001")?.RFID, () => this.IsReading);
            }
            Task.Run(() =>
            {
                // The model is fetched again on the task, separately from the null check above.
                HandCardInfoModel handCardInfo = dataExecute.ToHandCardModel();
                this.HQwMcl8CDF("请取走吊牌!");
                try
                {
                    // WO must be non-empty and free of '*'. For example, WO "W1*" skips MakeQrCode
                    // and shows the go-to-warehouse message.
                    if (!string.IsNullOrEmpty(handCardInfo.WO) && !handCardInfo.WO.Contains("*"))
                    {
                        StringBuilder qrContent = new StringBuilder();
                        // With WO "W1", MO "M2", Color "RED", Size "L" and Location "A3" this
                        // gives "W1#M2#RED#L#A3". A null Color appends nothing, giving
                        // "W1#M2##L#A3".
                        qrContent.Append(handCardInfo.WO).Append("#").Append(handCardInfo.MO).Append("#").Append(handCardInfo.Color).Append("#").Append(handCardInfo.Size).Append("#").Append(handCardInfo.Location);
                        // The text is turned into a hex string and then into bytes for MakeQrCode;
                        // the third argument is built from the literal "000000000000".
                        int qrResult = MakeQrCode(0, ConvertHelper.HexString2Bytes(ConvertHelper.String2HexString(qrContent.ToString())), ConvertHelper.HexString2Bytes("000000000000"));
                        string qrText = qrContent.ToString();
                        // The bjT2WQdKYV result for the same text is tested before qrResult, so a
                        // false there reports a data error even when MakeQrCode returned 0.
                        if (!this.bjT2WQdKYV(qrText))
                        {
                            this.HQwMcl8CDF("创建离线QR码数据错误，请联系开发商检查!");
                        }
                        else if (qrResult == 0)
                        {
                            this.HQwMcl8CDF("创建离线QR码成功!请取走吊牌!");
                        }
                        else
                        {
                            this.HQwMcl8CDF("创建离线QR码失败!请再尝试一次，或重新打印吊牌!");
                        }
                    }
                    else
                    {
                        this.HQwMcl8CDF("创建离线QR码失败!请去仓库绑定!");
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the hex conversions or the native call only produce an
                    // "Err:" message; the task still returns true.
                    this.HQwMcl8CDF("Err:" + ex.Message);
                }
                return true;
            });
            return true;
        }

        /// <summary>
        /// Returns true at once. With isNeedClear the task only clears. Without it, the task reads
        /// the card, rejects an unlocked one and clears the rest.
        /// </summary>
        public bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true)
        {
            // This exception is only used to build the logged and shown error text; it is never
            // thrown or returned.
            BnException bnException = null;
            Task.Run(() =>
            {
                try
                {
                    Log.WriteLog(string.Format("StartNoLoginService - ReadAndClearCard ISNEEDCLEAR:{0}", isNeedClear));
                    this.HQwMcl8CDF("消卡中，请稍等!");
                    if (isNeedClear)
                    {
                        this.HQwMcl8CDF("清除RFID-CARD中!");
                        this.HQwMcl8CDF("清除RFID-CARD。。。");
                        //清卡
                        byte[] clearKey = ConvertHelper.HexString2Bytes("FF FF FF FF");
                        int result = ClearCard(clearKey);
                        Log.WriteLog(string.Format("StartNoLoginService - ClearCardReRf003: 返回：{0}", result));
                        if (result != 0)
                        {
                            this.HQwMcl8CDF("消卡失败 -清卡");
                        }
                        else
                        {
                            this.HQwMcl8CDF("清除RFID-CARD成功!");
                        }
                        // With isNeedClear the task ends after this single clear, with no read or
                        // lock check.
                        return true;
                    }

                    this.HQwMcl8CDF("Viewbox");
                    //读卡
                    HandCardInfoModel model = this.ReadCardInfo("IO001");

                    this.HQwMcl8CDF("Viewbox2");

                    // ReadCardInfo returns null when ReadRFID reports a non-zero status.
                    if (model == null)
                    {
                        this.HQwMcl8CDF("无卡信息，请检查卡是否已插入卡器或已绑定卡!");
                        Log.WriteLog("StartNoLoginService - GetCard1: 无卡信息");
                    }
                    else
                    {
                        Log.WriteLog(string.Format("StartNoLoginService - GetCard1: 获取到卡信息{0}|ISLOCK:{1}",
                            model.RFID, model.IsLock));


                        // Only IsLock 0 is rejected here, so any other value, such as 3, goes on
                        // to the clear, unlike the 1-to-2 range in AS_Normal.
                        if (model.IsLock == 0)
                        {
                            this.HQwMcl8CDF("卡不是锁定状态，请联系工作人员!");
                            this.HQwMcl8CDF("卡状态不正确!");
                        }
                        else
                        {
                            Thread.Sleep(500);

                            this.HQwMcl8CDF("清除RFID-CARD。。。");
                            //清卡
                            byte[] clearKey = ConvertHelper.HexString2Bytes("FF FF FF FF");
                            int result = ClearCard(clearKey);
                            Log.WriteLog(string.Format("StartNoLoginService - ClearCardReRf004: 返回：{0}", result));
                            if (result != 0)
                            {
                                this.HQwMcl8CDF("消卡失败 -清卡");
                            }
                            else
                            {
                                this.HQwMcl8CDF("消卡成功!");
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // The outer and inner messages are joined with no separator, so "Timeout" and
                    // "IO" become "TimeoutIO".
                    bnException = new BnException(ex.Message + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
                    {
                        Log.WriteLog(String.Format("ClearCardErr:{0}", bnException.Message));
                        this.HQwMcl8CDF(String.Format("Err3:{0}", bnException.Message));
                    }
                }
                return true;
            });

            return true;
        }

        /// <summary>
        /// Unlike AS_Normal, the cardList entries are copied onto the model on the calling thread,
        /// so dataExecute and its model must be non-null before the task starts; the QR step then
        /// matches ReadAndWriteCard.
        /// </summary>
        public bool ReadAndRewriteCard(IHandCardExecute dataExecute, Dictionary<string, string> cardList, bool writable = true)
        {
            HandCardInfoModel handCardInfo = dataExecute.ToHandCardModel();
            if (cardList.ContainsKey("location"))
            {
                handCardInfo.Location = cardList["location"];
            }

            if (cardList.ContainsKey("wo"))
            {
                handCardInfo.WO = cardList["wo"];
            }

            if (cardList.ContainsKey("mo"))
            {
                handCardInfo.MO = cardList["mo"];
            }

            if (cardList.ContainsKey("color"))
            {
                handCardInfo.Color = cardList["color"];
            }

            Task.Run(() =>
            {
                this.HQwMcl8CDF("请取走吊牌!");
                try
                {

                    if (!string.IsNullOrEmpty(handCardInfo.WO) && !handCardInfo.WO.Contains("*"))
                    {
                        StringBuilder qrContent = new StringBuilder();
                        qrContent.Append(handCardInfo.WO).Append("#").Append(handCardInfo.MO).Append("#").Append(handCardInfo.Color).Append("#").Append(handCardInfo.Size).Append("#").Append(handCardInfo.Location);
                        int qrResult = MakeQrCode(0, ConvertHelper.HexString2Bytes(ConvertHelper.String2HexString(qrContent.ToString())), ConvertHelper.HexString2Bytes("000000000000"));
                        string qrText = qrContent.ToString();
                        if (!this.bjT2WQdKYV(qrText))
                        {
                            this.HQwMcl8CDF("创建离线QR码数据错误，请联系开发商检查!");
                        }
                        else if (qrResult == 0)
                        {
                            this.HQwMcl8CDF("创建离线QR码成功!请取走吊牌!");
                        }
                        else
                        {
                            this.HQwMcl8CDF("创建离线QR码失败!请再尝试一次，或重新打印吊牌!");
                        }
                    }
                    else
                    {
                        this.HQwMcl8CDF("创建离线QR码失败!请去仓库绑定!");
                    }
                }
                catch (Exception ex)
                {
                    this.HQwMcl8CDF("Err:" + ex.Message);
                }

                return true;
            });
            return true;
        }

        public void Start()
        {
            // Turns on the IsReading delegate given to ReadUntilHandled; no device call is made.
            this.IsReading = true;
        }

        public void Stop()
        {
            // IsReading is switched off before the reader is cleared.
            this.IsReading = false;
            int clearResult = ClearCard(ConvertHelper.HexString2Bytes("FF FF FF FF"));
            // Only the failure text carries the code, because + binds tighter than ?:; for
            // example, a result of 3 shows "二维码缓存清除失败3".
            this.HQwMcl8CDF(clearResult == 0 ? "二维码缓存清除成功" : "二维码缓存清除失败" + clearResult);
        }

        /// <summary>
        /// Releases nothing; outside the card methods, the only device call is the clear in Stop.
        /// </summary>
        public void Exit()
        {
        }

        #region 私有方法

        private HandCardInfoModel ReadCardInfo(string handType)
        {
            // ReadRFID fills this 64-byte buffer. The whole buffer is passed to Bytes2HexString,
            // so trailing bytes the reader left at zero are part of the RFID text.
            byte[] rfid = new byte[64];
            if (ReadRFID(rfid) != 0)
            {
                return null;
            }

            return new HandCardInfoModel() { HandType = handType, RFID = ConvertHelper.Bytes2HexString(rfid) };
        }

        #endregion
    }
}
