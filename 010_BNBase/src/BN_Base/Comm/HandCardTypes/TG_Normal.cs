/*
 * Wraps a native card-reader library behind IHandCardService by calling its StdCall exports
 * directly. Each read method runs a do-while loop synchronously on the caller's thread. A pass
 * calls the reader's set-up exports, fetches a record through ReadOnLine, copies it into
 * IDCardDataType and turns that into a card id string. The string goes to an IHandCardExecute
 * callback, which returns a status code. The Boolean results of the native calls, together with
 * that status, decide whether a pass reports success, ends, or retries. The loops share the
 * IsStart flag with Start and Stop and repeat only while it is true, so without Start each method
 * makes a single pass.
 */
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BN_Base.Comm.HandCardTypes
{
    public partial class TG_Normal : IHandCardService
    {
        /// <summary>
        /// Each read method compares this constant with the library file name before running its
        /// loop.
        /// </summary>
        public const string dll = "port_dll.dll";
        /// <summary>
        /// Set by Start and cleared by Stop; the read loops test it only at the end of each pass,
        /// so clearing it never interrupts a pass already under way.
        /// </summary>
        private bool _IsStart;
        private bool _IsPauseRead;
        /// <summary>
        /// Every import uses StdCall, and the Boolean results are used directly as branch
        /// conditions in the read loops.
        /// </summary>
        [DllImport("port_dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern bool FindCk();
        [DllImport("port_dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void CloseCK();
        [DllImport("port_dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern bool RegistryDLL();
        [DllImport("port_dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ReadOnLine();
        [DllImport("port_dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndforRecv();
        [DllImport("port_dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern bool SetTMState(int st);
        [DllImport("port_dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern bool SetReaderVoice(int num, int len);

        private bool IsStart
        {
            get { return _IsStart; }
            set { _IsStart = value; }
        }

        private bool IsPauseRead
        {
            get { return _IsPauseRead; }
            set { _IsPauseRead = value; }
        }

        public TG_Normal()
        {
        }

        /// <summary>
        /// Returns true only when a pass gets a card id and then reaches the success step without
        /// taking an earlier break or continue.
        /// </summary>
        public bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true)
        {
            var success = false;
            Action action = () =>
            {
                do
                {
                    var readerVoice = TG_Normal.SetReaderVoice(1, 1);
                    var flag2 = TG_Normal.EndforRecv();
                    // flag2 keeps only the result of SetTMState(0), because the earlier
                    // assignments are overwritten.
                    flag2 = TG_Normal.SetTMState(1);
                    flag2 = TG_Normal.SetTMState(0);
                    // PtrToStructure copies the native memory into a managed struct; if it yields
                    // null, a default struct is used instead.
                    var source = Marshal.PtrToStructure(TG_Normal.ReadOnLine(), typeof(TG_Normal.IDCardDataType));
                    var iDCardDataType = (source != null) ? ((TG_Normal.IDCardDataType)source) : default(TG_Normal.IDCardDataType);
                    var cardid = iDCardDataType.ToString();

                    if (cardid != null)
                    {
                        string writeCardid = null;
                        var res = 0;
                        // With a null dataExecute, res stays 0 and is treated like a zero status
                        // from the callback.
                        if (dataExecute != null)
                        {
                            res = dataExecute.ReadAndWrite(cardid, out writeCardid);
                        }

                        // Example: with res 0 and flag2 false, and both readerVoice and
                        // RegistryDLL false, success becomes true. With res 0 and flag2 true, the
                        // loop breaks with success false. With res nonzero and flag2 true, this
                        // block is skipped and control goes to the tail calls below.
                        if (!((res != 0) && (flag2)))
                        {
                            if ((flag2))
                            {
                                break;
                            }

                            if ((readerVoice))
                            {
                                // In a do-while loop, continue jumps to the IsStart test, so once
                                // IsStart is false this ends the loop with success still false.
                                continue;
                            }

                            if ((TG_Normal.RegistryDLL()))
                            {
                                continue;
                            }

                            success = true;
                            break;
                        }
                    }

                    // Reached when the callback status is nonzero while flag2 is true, or when
                    // cardid is null.
                    TG_Normal.SetReaderVoice(3, 1);
                    readerVoice = TG_Normal.SetTMState(1);
                    readerVoice = TG_Normal.SetTMState(0);
                } while (IsStart);
            };

            if (TG_Normal.dll != "port_dll.dll")
            {
                this.ShowErrMsg("dll不承兑");
                return false;
            }
            else
            {
                // The action runs on the calling thread, so success, captured by the closure, is
                // final when it is returned.
                action();
                return success;
            }
        }

        /// <summary>
        /// Works like ReadAndWriteCard, except that isNeedClear adds a SetReaderVoice(5, 1) call
        /// whose true result makes the pass retry.
        /// </summary>
        public bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true)
        {
            var flag = false;
            Action action = () =>
            {
                do
                {
                    var readerVoice = TG_Normal.SetReaderVoice(1, 1);
                    var flag3 = TG_Normal.EndforRecv();
                    flag3 = TG_Normal.SetTMState(1);
                    flag3 = TG_Normal.SetTMState(0);

                    var datatype = Marshal.PtrToStructure(TG_Normal.ReadOnLine(), typeof(TG_Normal.IDCardDataType));
                    var idcardData = (datatype != null) ? ((TG_Normal.IDCardDataType)datatype) : default(TG_Normal.IDCardDataType);
                    var cardid = idcardData.ToString();
                    if (cardid != null)
                    {
                        var statusCode = 1;
                        string writeCardid;
                        // A null dataExecute yields status 1 here, whereas ReadAndWriteCard
                        // defaults to 0.
                        statusCode = dataExecute?.ReadAndWrite(cardid, out writeCardid) ?? 1;
                        // Because || and && short-circuit, SetReaderVoice(5, 1) is called only
                        // when isNeedClear is true and the first clause is false.
                        if (((statusCode != 0) && (flag3)) || ((isNeedClear) && (TG_Normal.SetReaderVoice(5, 1))))
                        {
                            continue;
                        }
                        if (flag3)
                        {
                            break;
                        }
                        if ((readerVoice))
                        {
                            continue;
                        }
                        if ((TG_Normal.RegistryDLL()))
                        {
                            continue;
                        }
                        flag = true;

                        break;
                    }
                    // When cardid is null, a true result skips both SetTMState calls and goes
                    // straight to the IsStart test.
                    if ((isNeedClear) && (TG_Normal.SetReaderVoice(5, 1)))
                    {
                        continue;
                    }
                    readerVoice = TG_Normal.SetTMState(1);
                    readerVoice = TG_Normal.SetTMState(0);
                } while (IsStart);
            };

            if (TG_Normal.dll != "port_dll.dll")
            {
                this.ShowErrMsg("dll不承兑");
                return false;
            }
            else
            {
                action();
                return flag;
            }
        }

        /// <summary>
        /// Follows the same decision chain as ReadAndClearCard, with writable in the role of
        /// isNeedClear, and logs the card id before and after the callback.
        /// </summary>
        public bool ReadAndRewriteCard(IHandCardExecute dataExecute, Dictionary<string, string> cardList, bool writable = true)
        {
            var success = false;
            var action = new Action(() =>
            {
                do
                {
                    var readerVoice = TG_Normal.SetReaderVoice(1, 1);
                    var flag1 = TG_Normal.EndforRecv();
                    flag1 = TG_Normal.SetTMState(1);
                    flag1 = TG_Normal.SetTMState(0);
                    var o = Marshal.PtrToStructure(TG_Normal.ReadOnLine(), typeof(TG_Normal.IDCardDataType));
                    var tryValue = (o != null) ? ((TG_Normal.IDCardDataType)o) : default(TG_Normal.IDCardDataType);
                    var cardid = tryValue.ToString();
                    if (cardid != null)
                    {
                        Logger.Info($"IC卡号:{cardid}");
                        var status = 0;
                        string writeCardid = null;
                        if (dataExecute != null)
                        {
                            status = dataExecute.ReadAndWrite(cardid, out writeCardid);
                        }
                        // writeCardid stays null in this message when dataExecute is null.
                        Logger.Info($"IC卡号:{cardid},改写的卡号为:{writeCardid}");
                        if ((status != 0 && flag1) || (writable && TG_Normal.SetReaderVoice(5, 1)))
                        {
                            continue;
                        }
                        if (flag1)
                        {
                            break;
                        }
                        if (readerVoice)
                        {
                            continue;
                        }
                        if (TG_Normal.RegistryDLL())
                        {
                            continue;
                        }
                        success = true;
                        break;
                    }
                    if (writable && TG_Normal.SetReaderVoice(5, 1))
                    {
                        continue;
                    }
                    readerVoice = TG_Normal.SetTMState(1);
                    readerVoice = TG_Normal.SetTMState(0);
                    // Unlike the other read methods, a pass that reaches the tail ends the loop
                    // here; only the continue paths can repeat it.
                    break;
                } while (IsStart);
            });
            if (TG_Normal.dll != "port_dll.dll")
            {
                this.ShowErrMsg("dll不承兑");
                return false;
            }
            else
            {
                action();
                return success;
            }
        }

        /// <summary>
        /// BeforeCheck runs before the flags are set, so IsStart is not yet true while it executes.
        /// </summary>
        public void Start()
        {
            BeforeCheck();
            IsStart = true;
            IsPauseRead = false;
        }

        public void Stop()
        {
            IsStart = false;
            // Clears IsStart first, then calls the native EndforRecv.
            TG_Normal.EndforRecv();
        }

        public void Exit()
        {
        }

        /// <summary>
        /// Writes to the console when dll equals the library file name, and otherwise shows an
        /// asynchronous error dialog.
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            if (TG_Normal.dll != "port_dll.dll")
            {
                MessageUtil.ShowErrorAsync(msg, "错误");
            }
            else
            {
                Console.WriteLine(msg);
            }
        }
    }
}
