/*
 * Checks the card-reading helpers as a screen sees them. A hand-card read is passed to the
 * screen's Execute as a parameter dictionary, and Execute's return value decides the result code.
 * A member-card action gives the card number only on success. The serial member reader's IsEmpty
 * reacts to a twenty-digit number, and the readers' hex conversions are checked.
 */
using System.Collections.Generic;
using BN_Base.Comm.HandCardTypes;
using BN_Utils.Api.MemberCard;
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.MemberCard;
using Xunit;
using MemberSerialPort = BN_Base.Comm.MemberCardTypes.SerialPort_Normal;

namespace BN_SAAS.Tests.P010
{
    public class CardReadTests
    {
        /// <summary>
        /// Test screen that keeps the last parameters and returns Handled, so the test controls
        /// what ReadAndWrite gets back.
        /// </summary>
        private class HandCardScreen : IHandCardExecute
        {
            public Dictionary<string, object> Read;
            public bool Handled = true;

            public bool Execute(Dictionary<string, object> parameters)
            {
                Read = parameters;
                return Handled;
            }
        }

        private class MemberCardScreen : IMemberCardExecute
        {
            /// <summary>
            /// Each MemberExecute call adds its value, so the order of calls can be asserted.
            /// </summary>
            public List<string> Read = new List<string>();

            public void MemberExecute(string cardUid) => Read.Add(cardUid);
        }

        [Fact]
        public void HandCardReadReachesTheScreensExecute()
        {
            var screen = new HandCardScreen();
            // When Execute returns true, ReadAndWrite gives 0, and the rfid appears as raw, as
            // rfid and inside the HandCard entry.
            Assert.Equal(0, screen.ReadAndWrite("0A1B2C3D", out string written));
            Assert.Equal("0A1B2C3D", screen.Read["raw"]);
            Assert.Equal("0A1B2C3D", screen.Read["rfid"]);
            Assert.Equal("0A1B2C3D", ((HandCard)screen.Read["HandCardInfo"]).rfid);

            screen.Handled = false;
            // When Execute returns false, ReadAndWrite gives 1.
            Assert.Equal(1, screen.ReadAndWrite("0A1B2C3D", out written));
        }

        [Fact]
        public void MemberCardReadGivesTheCardNoOnlyWhenRead()
        {
            var screen = new MemberCardScreen();
            // A failed action is expected to call MemberExecute with null instead of its card
            // number.
            screen.FillingData(new MemberCardActionModel { isSuccess = true, CardNo = "12345678901234567890" });
            screen.FillingData(new MemberCardActionModel { isSuccess = false, CardNo = "123" });
            Assert.Equal(new[] { "12345678901234567890", null }, screen.Read);
        }

        [Fact]
        public void SerialMemberCardNumberIsTwentyDigits()
        {
            var reader = new MemberSerialPort();
            // IsEmpty is true for the 20-digit number and false for a 10-digit one.
            Assert.True(reader.IsEmpty("12345678901234567890"));
            Assert.False(reader.IsEmpty("1234567890"));
        }

        [Fact]
        public void HexConversionsOfTheReaders()
        {
            // Input spaces are skipped and lower case is accepted, while output is upper case with
            // no separators. String2HexString writes each character's byte as two hex digits: W0#1
            // gives 57 30 23 31.
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, ConvertHelper.HexString2Bytes("FF FF FF FF"));
            Assert.Equal(new byte[] { 0x0A, 0x1B, 0x2C }, ConvertHelper.HexString2Bytes("0a1b2c"));
            Assert.Equal("0A1B2C", ConvertHelper.Bytes2HexString(new byte[] { 0x0A, 0x1B, 0x2C }));
            Assert.Equal("57302331", ConvertHelper.String2HexString("W0#1"));
        }
    }
}
