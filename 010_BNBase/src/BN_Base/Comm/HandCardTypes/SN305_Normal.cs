/*
 * Drives a card reader through native calls in libInterfaceSN305.dll and hands each card id read
 * to an IHandCardExecute. ReadAndWriteCard polls ReadCardDetail on the port held in COM until it
 * gets an enabled card with an 8-character id. It passes the id to the handler and, when writable,
 * runs a fixed enable/read/beep/disable/enable/read sequence on the reader. The poll repeats while
 * the flag set by Start stays true and either the handler or the native sequence reports a
 * non-zero status. ReadAndClearCard takes the same path without the write sequence, and
 * ReadAndRewriteCard returns true without touching the reader.
 */
using BN_Utils.Utils.HandCard;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace BN_Base.Comm.HandCardTypes
{
    public class SN305_Normal : IHandCardService
    {
        /// <summary>
        /// Library file that every DllImport in this class binds to; each entry point is resolved
        /// from it on first call.
        /// </summary>
        public const string dll = "libInterfaceSN305.dll";

        /// <summary>
        /// Running flag tested at the end of each polling pass; only Start and Stop change it.
        /// </summary>
        private bool _IsStart = false;

        private string _Com = null;

        /// <summary>
        /// Port name passed as the first argument to every native call.
        /// </summary>
        private string COM
        {
            get { return _Com; }
            set { _Com = value; }
        }

        #region dll

        [DllImport(dll, CharSet = CharSet.Ansi)]
        public static extern int EnableCard(string portName, int enable);

        [DllImport(dll, CharSet = CharSet.Ansi)]
        public static extern int ReadCardDetail(string portName, StringBuilder cardid, int lenOfCardID, ref int enabled, ref int isCID);

        [DllImport(dll, CharSet = CharSet.Ansi)]
        public static extern int BeepOK(string portName);

        [DllImport(dll, CharSet = CharSet.Ansi)]
        public static extern void GetInterfaceVersion(ref int version, StringBuilder codeName);

        #endregion

        public bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true)
        {
            var success = true;
            Action action = () =>
            {
                var flag = true;
                do
                {
                    var statecode = -1;
                    var isEnable = 1;
                    var isCID = 0;
                    var cardidBuilder = new StringBuilder();
                    // The buffer length passed is 16; isEnable and isCID are passed by reference
                    // so the call can report the card's enabled and CID state.
                    statecode = ReadCardDetail(COM, cardidBuilder, 16, ref isEnable, ref isCID);

                    // A read counts only when the call returns 0, the card reports enabled (1) and
                    // exactly eight characters came back; any other result drops to the loop
                    // condition and polls again while running.
                    if (statecode == 0 && isEnable == 1 && cardidBuilder.Length == 8)
                    {
                        var cardid = cardidBuilder.ToString();
                        if (cardid != null && !cardid.Equals(""))
                        {
                            //读卡成功,退出循环,获取卡号
                            var status = 0;
                            string writeCardid = null;
                            // Without a handler status stays 0, so any valid id can end the poll,
                            // provided the write sequence (if run) also returns 0.
                            if (dataExecute != null)
                            {
                                //相应数据处理
                                status = dataExecute.ReadAndWrite(cardid, out writeCardid);
                            }

                            if (writable)
                            {
                                // Runs once: each continue inside a do/while(false) jumps to the
                                // false condition and leaves the block, so the first non-zero
                                // native status skips the remaining steps and stays in statecode.
                                do
                                {
                                    statecode = EnableCard(COM, 1);
                                    if (statecode != 0)
                                    {
                                        continue;
                                    }

                                    statecode = ReadCardDetail(COM, cardidBuilder, 16, ref isEnable, ref isCID);
                                    if (statecode != 0)
                                    {
                                        continue;
                                    }

                                    statecode = ReadCardDetail(COM, cardidBuilder, 16, ref isEnable, ref isCID);
                                    if (statecode != 0)
                                    {
                                        continue;
                                    }

                                    statecode = BeepOK(COM);
                                    if (statecode != 0)
                                    {
                                        continue;
                                    }

                                    statecode = EnableCard(COM, 0);
                                    if (statecode != 0)
                                    {
                                        continue;
                                    }

                                    statecode = EnableCard(COM, 1);
                                    if (statecode != 0)
                                    {
                                        continue;
                                    }

                                    statecode = ReadCardDetail(COM, cardidBuilder, 16, ref isEnable, ref isCID);
                                    if (statecode != 0)
                                    {
                                        continue;
                                    }
                                } while (false); 
                            }

                            // Success needs both the handler result and the last native status to
                            // be 0; e.g. handler 0 but BeepOK returning 2 leaves flag true and the
                            // card is polled again.
                            if (status == 0 && statecode == 0)
                            {
                                flag = false;
                                break;
                            }

                            continue;
                        }
                    }
                } while (flag && IsStart);

                // flag is cleared only on the success break, so a loop ended by Stop reports
                // false.
                success = !flag;
            };

            if (SN305_Normal.dll != "libInterfaceSN305.dll")
            {
                this.ShowErrMsg("dll不承兑");
                return false;
            }
            action();
            return success;
        }

        public bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true)
        {
            // Same read-and-handle path with writing turned off, so the enable/beep sequence is
            // skipped.
            return this.ReadAndWriteCard(dataExecute, false);
        }

        public bool ReadAndRewriteCard(IHandCardExecute dataExecute, Dictionary<string, string> cardList, bool writable = true)
        {
            return true;
        }

        private bool IsStart
        {
            get { return _IsStart; }
            set { _IsStart = value; }
        }

        /// <summary>
        /// Needed before ReadAndWriteCard for continuous polling; without it the do/while makes a
        /// single attempt and returns.
        /// </summary>
        public void Start()
        {
            IsStart = true;
        }

        public void Stop()
        {
            IsStart = false;
        }

        public void Exit()
        {

        }

        private void ShowErrMsg(string msg)
        {
            // Prints to the console when the dll constant matches the library name; otherwise does
            // nothing.
            if (SN305_Normal.dll != "libInterfaceSN305.dll")
            {
            }
            else
            {
                Console.WriteLine(msg);
            }
        }
    }
}
