/*
 * Checks how card readers are chosen and how their reads reach a screen. CardReaderFactory maps a
 * setting to a driver type, gives null for a blank setting or member type 0, and parses the COM
 * port list for the MW reader. The static StaffCardHandler, MemberCardHandler and ActDllHandler
 * each take a Reader and pass reads to the screen given to SetReadMode. The test readers answer at
 * once with a fixed card, and the shared Screen sets an event so the test can wait for the read.
 * The last test installs a counting SynchronizationContext to check that a resumed member read is
 * posted to it once.
 */
using System.Collections.Generic;
using System.Threading;
using BN_Base.Comm;
using BN_Base.Comm.HandCardTypes;
using BN_Base.Comm.MemberCardTypes;
using BN_Utils.Api.MemberCard;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.MemberCard;
using BN_Utils.Utils.StaffCard;
using Xunit;

namespace BN_SAAS.Tests.P010
{
    public class CardReaderFactoryTests
    {
        /// <summary>
        /// Each read delivers one fixed uid through DeliverMessage, which is expected to reach the
        /// screen's StaffExecute.
        /// </summary>
        private class StaffReader : IStaffCardService
        {
            public void Start() { }

            public void Stop() { }

            public bool ReadCardUid(IStaffCardExecute dataExecute)
            {
                dataExecute.DeliverMessage("0A1B2C3D4E");
                return true;
            }
        }

        private class MemberReader : IMemberCardService
        {
            /// <summary>
            /// Lets the test check that StopReadMode reached the reader.
            /// </summary>
            public bool Stopped;

            public void Start() { }

            public void Stop() => Stopped = true;

            public bool ReadCardUid(IMemberCardExecute dataExecute)
            {
                dataExecute.FillingData(new MemberCardActionModel { isSuccess = true, CardNo = "8801" });
                return true;
            }
        }

        private class HandReader : IHandCardService
        {
            public bool Stopped;

            /// <summary>
            /// Runs the screen's ReadAndWrite with a fixed rfid and reports success when it returns
            /// 0.
            /// </summary>
            public bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true) => dataExecute.ReadAndWrite("0A1B2C3D", out _) == 0;

            public bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true) => false;

            public bool ReadAndRewriteCard(IHandCardExecute dataExecute, Dictionary<string, string> cardList, bool writable = true) => false;

            public void Start() { }

            public void Stop() => Stopped = true;

            public void Exit() { }
        }

        private class Screen : IStaffCardExecute, IMemberCardExecute, IHandCardExecute
        {
            /// <summary>
            /// Set by whichever execute method runs. The test waits on it with a timeout because
            /// the card may arrive on another thread.
            /// </summary>
            public readonly ManualResetEventSlim Read = new ManualResetEventSlim();
            public string Card;

            public void StaffExecute(string rfid) { Card = rfid; Read.Set(); }

            public void MemberExecute(string cardUid) { Card = cardUid; Read.Set(); }

            public bool Execute(Dictionary<string, object> parameters) { Card = (string)parameters["rfid"]; Read.Set(); return true; }
        }

        /// <summary>
        /// Counts each Post, then lets the base class queue the callback to the thread pool, so the
        /// test can check the read was handed over exactly once.
        /// </summary>
        private class ScreenThread : SynchronizationContext
        {
            public int Posts;

            public override void Post(SendOrPostCallback d, object state)
            {
                Interlocked.Increment(ref Posts);
                base.Post(d, state);
            }
        }

        [Fact]
        public void SettingChoosesTheDriver()
        {
            // Driver names match regardless of case, and an empty setting gives no reader.
            Assert.IsType<TG_Normal>(CardReaderFactory.CreateHandCardService("tg_normal", null));
            Assert.IsType<AS_Normal>(CardReaderFactory.CreateHandCardService("AS_Normal", null));
            Assert.Null(CardReaderFactory.CreateHandCardService("", null));
            Assert.Null(CardReaderFactory.CreateStaffCardService(" "));
            // A COM port name as the staff setting gives the serial staff reader.
            Assert.IsType<BN_Base.Comm.StaffCardTypes.SerialPort_Normal>(CardReaderFactory.CreateStaffCardService("COM2"));
            Assert.IsType<SURF>(CardReaderFactory.CreateMemberCardService(4, null));
            // Member type 0 gives no reader even with a port.
            Assert.Null(CardReaderFactory.CreateMemberCardService(0, "COM1"));
            // For type 2 the port text is expected to be split on commas and semicolons and
            // trimmed, with non-COM entries such as USB dropped. Each name maps to its number:
            // COM3 → 3, COM12 → 12, two entries.
            var mw = Assert.IsType<MwRfCardReader>(CardReaderFactory.CreateMemberCardService(2, "COM3, COM12;USB"));
            Assert.Equal(3, mw.ComInfo["COM3"]);
            Assert.Equal(12, mw.ComInfo["COM12"]);
            Assert.Equal(2, mw.ComInfo.Count);
        }

        [Fact]
        public void ReadsReachTheScreenThatAsked()
        {
            var screen = new Screen();
            // Without a Reader, SetReadMode returns false. Each Reader is static, so every section
            // sets it back to null afterwards.
            StaffCardHandler.Reader = null;
            Assert.False(StaffCardHandler.SetReadMode(screen));

            StaffCardHandler.Reader = new StaffReader();
            Assert.True(StaffCardHandler.SetReadMode(screen));
            Assert.True(screen.Read.Wait(5000));
            Assert.Equal("0A1B2C3D4E", screen.Card);
            StaffCardHandler.Reader = null;

            // The event is reset before each section so an earlier read cannot satisfy the next
            // wait.
            screen.Read.Reset();
            var member = new MemberReader();
            MemberCardHandler.Reader = member;
            Assert.True(MemberCardHandler.SetReadMode(screen));
            Assert.True(screen.Read.Wait(5000));
            Assert.Equal("8801", screen.Card);
            // StopReadMode must reach the reader's Stop.
            MemberCardHandler.StopReadMode();
            Assert.True(member.Stopped);
            MemberCardHandler.Reader = null;

            screen.Read.Reset();
            var hand = new HandReader();
            ActDllHandler.Reader = hand;
            Assert.True(ActDllHandler.SetReadMode(screen));
            Assert.True(screen.Read.Wait(5000));
            Assert.Equal("0A1B2C3D", screen.Card);
            ActDllHandler.StopReadMode();
            Assert.True(hand.Stopped);
            ActDllHandler.Reader = null;
        }

        [Fact]
        public void MemberCardReadResumedAfterACardActionIsHandedToTheScreensThread()
        {
            var screen = new Screen();
            var screenThread = new ScreenThread();
            var before = SynchronizationContext.Current;
            MemberCardHandler.Reader = new MemberReader();
            // The screen is registered first, then the counting context is installed so
            // PostCardActionOpen captures it. The previous context is restored in finally so the
            // rest of this thread is unaffected.
            MemberCardOriginExcute.SetMemberCardExecuteDelegate(screen);
            SynchronizationContext.SetSynchronizationContext(screenThread);
            try
            {
                MemberCardOriginExcute.PostCardActionOpen().Wait();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(before);
            }
            Assert.True(screen.Read.Wait(5000));
            Assert.Equal("8801", screen.Card);
            // Exactly one Post shows the resumed read went through the captured context once.
            Assert.Equal(1, screenThread.Posts);
            MemberCardHandler.Reader = null;
        }
    }
}
