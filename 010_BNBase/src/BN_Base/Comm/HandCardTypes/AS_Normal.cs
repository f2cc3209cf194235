/*
 * Drives a card reader through the native RF003Reader.DLL and reports progress with ShowMsg under
 * keys such as "Err", "Tip" and "Clear". Writing, clearing and rewriting each start a background
 * Task and return true at once, so their outcome reaches the caller only through those messages. A
 * screen read goes to the caller's ReadUntilHandled with two delegates: one reads the RFID through
 * eXbG9I1rBQ, and the other is true while ExitMode is 0. Stop sets ExitMode to 1. Writes pass the
 * hex-decoded RFID of a newly created executor to SetCard. Clears pass four 0xFF bytes to
 * ClearCard.
 */
using BN_Base.IServices;
using BN_Base.Model;
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BN_Base.Comm.HandCardTypes
{
    using Log = BN_Utils.LogHelper;

    public partial class AS_Normal : IHandCardService
    {
        /// <summary>
        /// Must be const because DllImport attribute arguments have to be compile-time constants;
        /// every import below names this library.
        /// </summary>
        public const string dll = "RF003Reader.DLL";

        /// <summary>
        /// Each import uses StdCall and returns an int status; the callers in this class treat 0 as
        /// success and any other value as failure.
        /// </summary>
        [DllImport(dll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ReadRFID")]
        public static extern int ReadRFID(byte[] RFID);

        [DllImport(dll, CallingConvention = CallingConvention.StdCall, EntryPoint = "SetCard")]
        public static extern int SetCard(byte[] RFID);

        [DllImport(dll, CallingConvention = CallingConvention.StdCall, EntryPoint = "ClearCard")]
        public static extern int ClearCard(byte[] RFID);

        [DllImport(dll, CallingConvention = CallingConvention.StdCall, EntryPoint = "GetShoesBarPassword")]
        public static extern int GetShoesBarPassword(byte[] PWD);

        [DllImport(dll, CallingConvention = CallingConvention.StdCall, EntryPoint = "MakeQrCode")]
        public static extern int MakeQrCode(int type, byte[] Hand, byte[] QRCode);

        [DllImport(dll, CallingConvention = CallingConvention.StdCall, EntryPoint = "RDSound")]
        public static extern int RDSound(
            [In] int times);
        [DllImport(dll, CallingConvention = CallingConvention.StdCall, EntryPoint = "SetCardWithShoesBarPwd")]
        public static extern int SetCardWithShoesBarPwd(byte[] RFID, byte[] PWD);



        /// <summary>
        /// 是否获取到IC卡信息
        /// </summary>
        private bool GetRFIDSuccess { get; set; }


        private bool isNeedCheckRecord { get; set; }
        private IBNBaseService _BnService;
        public ConcurrentDictionary<string, string> CardList { get; set; }

        /// <summary>
        /// While this is 0 the keep-going delegate given to ReadUntilHandled returns true; Stop
        /// sets it to 1 so that delegate turns false.
        /// </summary>
        private int ExitMode { get; set; }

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
        /// There are three cases: a null dataExecute gives a null model, so the task does nothing
        /// and true is returned; a non-null dataExecute with a null model is a screen read, which
        /// returns ReadUntilHandled's result; any other model is written on a background task while
        /// true is returned at once.
        /// </summary>
        public bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true)
        {
            HandCardInfoModel handCardInfo = dataExecute != null ? dataExecute.ToHandCardModel() : null;
            if (handCardInfo == null && dataExecute != null)
            {
                // 为画面读卡: 读到的卡交给画面 (同其它读卡器)
                return dataExecute.ReadUntilHandled(() => this.eXbG9I1rBQ()?.RFID, () => this.ExitMode == 0);
            }
            // The task's bool result is never awaited, so a false from a failed write only ends
            // the task.
            Task.Run(() =>
            {
                if (handCardInfo != null)
                {
                    this.ShowMsg("清卡", "清卡!");
                    //写卡
                    string handTypeSetting = this._BnService.GetSystemSetting(SystemSettingCodeEnum.HandType.ToString());
                    // When the HandType system setting contains "AS003", no card call is made;
                    // otherwise the card is written. For example, a setting of "AS003,IO001" takes
                    // the tip-only branch.
                    if (!handTypeSetting.Contains("AS003"))
                    {
                        try
                        {
                            IHandCardExecute writeExecute = this._BnService.CreateHandCardExecute(handCardInfo.HandType, handCardInfo);

                            // SetCard receives the bytes of the RFID taken from the executor built
                            // for this card's HandType, not from handCardInfo itself.
                            int result = SetCard(ConvertHelper.HexString2Bytes(writeExecute.ToHandCardModel().RFID));
                            if (result != 0)
                            {
                                this.ShowErrMsg("设置卡输入通道时发生错误-A!");
                            }
                            else
                            {
                                // Only a 0 from SetCard opens input; any other status shows error
                                // A and the task still returns true.
                                this.EnableInput();
                            }
                            return true;
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from creating the executor, converting the hex or calling
                            // SetCard end here with error B and a false task result.
                            this.ShowErrMsg(string.Format("设置卡输入通道时发生错误-B!{0}", ex.Message));
                        }

                        return false;
                    }
                    else
                    {
                        // The executor is created, but only the AS003 tip is shown.
                        IHandCardExecute writeExecute = this._BnService.CreateHandCardExecute(handCardInfo.HandType, handCardInfo);
                        this.ShowTip("AS003");
                    }
                }
                return true;
            });
            return true;
        }

        /// <summary>
        /// Always returns true before the background work runs. The task may clear first, then
        /// always reads the card, checks its lock state and Event text, clears again and passes the
        /// RFID to DKyGs8h1B9JwOF.
        /// </summary>
        public bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true)
        {
            Task.Run(() =>
            {
                Log.WriteLog(string.Format("StartNoLoginService - ReadAndClearCard ISNEEDCLEAR:{0}", isNeedClear));
                this.ShowMsg("Continue", "消卡中，请稍等!");
                // Unlike AS_OfflineQR, the task does not stop after this first clear; it still
                // goes on to read and may clear a second time.
                if (isNeedClear)
                {
                    this.ShowMsg("Clear", "清除RFID-CARD中!");
                    this.ShowMsg("Clear", "清除RFID-CARD。。。");
                    //清卡
                    int result = ClearCard(ConvertHelper.HexString2Bytes("FF FF FF FF"));
                    Log.WriteLog(string.Format("StartNoLoginService - ClearCardReRf003: 返回：{0}", result));
                    if (result != 0)
                    {
                        ShowMsg("InputError", "消卡失败 -清卡");
                    }
                    else
                    {
                        this.ShowMsg("Clear", "清除RFID-CARD成功!");
                        this.ShowTip(string.Format("消卡成功!清卡 {0}", result));
                    }
                }

                this.ShowMsg("Viewbox", "get card!");
                //读卡
                HandCardInfoModel handCardInfo = this.eXbG9I1rBQ();

                this.ShowMsg("Viewbox", "get card2!");

                // A null result from eXbG9I1rBQ ends the task after one message and a log entry.
                if (handCardInfo == null)
                {
                    this.ShowMsg("Err", "无卡信息，请检查卡是否已插入卡器或已绑定卡!");
                    Log.WriteLog("StartNoLoginService - GetCard1: 无卡信息");
                }
                else
                {
                    Log.WriteLog(string.Format("StartNoLoginService - GetCard1: 获取到卡信息{0}|ISLOCK:{1}",
                        handCardInfo.RFID, handCardInfo.IsLock));

                    // Only lock values of 1 and 2 pass. A value of 0 or anything above 2 is
                    // rejected, so IsLock 3 shows the wrong-state messages and nothing is cleared.
                    if (handCardInfo.IsLock == 0 || handCardInfo.IsLock > 2)
                    {
                        this.ShowMsg("Err", "卡不是锁定状态，请联系工作人员!");
                        this.ShowTip("卡状态不正确!");
                    }else if(handCardInfo.Event == "System.Exception")
                    {
                        // This branch is reached when Event holds the text "System.Exception"; it
                        // is reported as a password error and the card is left uncleared.
                        this.ShowMsg("Err", "PWD Err,Contact Vendor");
                        this.ShowTip("PWD Err,Call Admin!");
                    }
                    else
                    {
                        //清卡
                        this.ShowMsg("Clear", "清除IC卡信息中。。。!");
                        this.ShowMsg("Clear", "清除IC卡信息!");
                        this.ShowMsg("Clear", "清除RFID-CARD。。。");

                        //清卡
                        int result = ClearCard(ConvertHelper.HexString2Bytes("FF FF FF FF"));
                        Log.WriteLog(string.Format("StartNoLoginService - ClearCardReRf005: 返回：{0}", result));

                        // The 100 ms pause sits between the clear and the reporting of its result.
                        Thread.Sleep(100);

                        if (result != 0)
                        {
                            ShowMsg("InputError", "消卡失败ClearCard：");
                        }
                        else
                        {
                            this.ShowMsg("Clear", "清除RFID-CARD成功!");
                            this.ShowTip(string.Format("消卡成功!清卡 {0}", result));
                        }

                        Log.WriteLog("Ready?");
                        // DKyGs8h1B9JwOF gets the card's RFID whether the clear returned 0 or not.
                        DKyGs8h1B9JwOF(handCardInfo.RFID);
                    }
                }
                return true;
            });

            return true;
        }

        /// <summary>
        /// Copies the location, wo, mo and color entries of cardList, when present, onto the model
        /// inside the task. It then writes like ReadAndWriteCard but without the AS003 check, and
        /// returns true before the task runs.
        /// </summary>
        public bool ReadAndRewriteCard(IHandCardExecute dataExecute, Dictionary<string, string> cardList, bool writable = true)
        {

            // dataExecute must be non-null here; its model is read on the calling thread and
            // changed later on the task.
            HandCardInfoModel handCardInfo = dataExecute.ToHandCardModel();
            Task.Run(() =>
            {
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
                if (handCardInfo != null)
                {
                    this.ShowMsg("清卡", "清卡!");
                    //写卡
                    string handTypeSetting = this._BnService.GetSystemSetting(SystemSettingCodeEnum.HandType.ToString());
                    try
                    {
                        IHandCardExecute writeExecute = this._BnService.CreateHandCardExecute(handCardInfo.HandType, handCardInfo);

                        int result = SetCard(ConvertHelper.HexString2Bytes(writeExecute.ToHandCardModel().RFID));
                        if (result != 0)
                        {
                            this.ShowErrMsg("设置卡输入通道时发生错误-A!");
                        }
                        else
                        {
                            this.EnableInput();
                        }

                        return true;
                    }
                    catch (Exception ex)
                    {
                        this.ShowErrMsg(string.Format("设置卡输入通道时发生错误!{0}", ex.Message));
                    }

                    return false;
                }
                return true;
            });
            return true;
        }

        public void Start()
        {
            this.kmi9BBn1rh();
        }

        public void Stop()
        {
            // This makes the screen-read delegate return false, which ReadUntilHandled receives
            // from ReadAndWriteCard.
            this.ExitMode = 1;
        }

        public void Exit()
        {
            this.AjP99ud30W();
        }

        #region 私有函数

        private void ClearErrorMsg()
        {
            this.ShowMsg("Err", string.Empty);
        }

        /// <summary>
        /// Returns an empty string for null or empty input; otherwise each character becomes its
        /// hex code.
        /// </summary>
        private string ToAsciiString(string text)
        {
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(text))
            {
                foreach (char c in text)
                {
                    // X2 sets a minimum of two uppercase digits, so "A1" becomes "4131", while '中'
                    // gives the four digits "4E2D".
                    builder.Append(ChartoAscii(c).ToString("X2"));
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the UTF-16 code unit value; for example, 'A' gives 65 and '中' gives 20013.
        /// </summary>
        public int ChartoAscii(char i)
        {
            return (int)i;
        }

        /// <summary>
        /// 展示错误信息
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg)
        {
            // Requires bnService to be assigned; the same text also goes to ShowMsg under "Err".
            this.bnService.ShowSysErr(msg);
            this.ShowMsg("Err", msg);
        }

        private bool ShowTip(string msg)
        {
            this.ShowMsg("Tip", msg);
            // Always returns true, whatever ShowMsg did.
            return true;
        }

        private void EnableInput()
        {
            this.ShowMsg("开启输入", "开启输入!");
        }

        #endregion

    }
}
