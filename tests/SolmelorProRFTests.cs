/*
 * These xUnit tests drive the SolmelorProRF encoder calls against one encoder on the Usb port.
 * Each test writes or reads a card, then checks the integer status, where 0 means success and
 * anything else means refusal. It also checks the text decoded from the zero-filled byte buffers
 * that the calls fill. The writer tests all go through AssertWritten, which reads the card back
 * and checks its type code and the hex form of each field. Guest puts a known guest card on the
 * encoder for the reader and parser tests.
 */
using System;
using System.Text;
using Xunit;

namespace OtelDoorLock
{
    // One class, so the tests share the stand-in's one card one at a time.
    public class SolmelorProRFTests
    {
        const byte Usb = 0x10;
        const int Dls = 5;
        /// <summary>
        /// These char arrays are passed as-is to every writer call, and Hex turns them into the
        /// strings expected on the read-back cards.
        /// </summary>
        static readonly char[] Begin = "20261215".ToCharArray(), End = "20261218".ToCharArray(), Time = "1808".ToCharArray(), Room = "0000000101".ToCharArray();

        public SolmelorProRFTests()
        {
            // xUnit builds a new instance for every test, so the link is reopened before each one;
            // the status here is not checked.
            SolmelorProRF.initializeUSB(Usb);
        }

        static string Text(byte[] buffer)
        {
            // The buffers start as all zeros, so trailing NULs are unused space; for example, a
            // 16-byte type buffer holding "2" becomes just "2".
            return Encoding.ASCII.GetString(buffer).TrimEnd('\0');
        }

        static string Hex(char[] field)
        {
            // This gives uppercase hex of the ASCII bytes, so Time becomes "31383038".
            return Convert.ToHexString(Encoding.ASCII.GetBytes(field));
        }

        static byte[] Guest()
        {
            // The write must succeed here, so every test built on Guest starts from a written
            // guest card.
            byte[] card = new byte[128];
            Assert.Equal(0, SolmelorProRF.GuestCard(Usb, Dls, 1, 0, 3, 0x4F, Begin, End, Room, card));
            return card;
        }

        // The card read back is the card written, of its kind and with the given fields.
        static void AssertWritten(Func<byte[], int> write, string type, params char[][] fields)
        {
            byte[] card = new byte[128], read = new byte[128], cardType = new byte[16];
            Assert.Equal(0, write(card));
            Assert.Equal(0, SolmelorProRF.ReadCard(Usb, read));
            Assert.Equal(Text(card), Text(read));
            // The status is ignored; only the type text decides.
            SolmelorProRF.GetCardTypeByCardDataStr(read, cardType);
            Assert.Equal(type, Text(cardType));
            foreach (char[] field in fields)
            {
                // The check is a case-sensitive substring match, so it passes only if the card
                // text holds each field as uppercase ASCII hex.
                Assert.Contains(Hex(field), Text(read));
            }
        }

        [Fact]
        public void InitializeUSBOpensTheLink()
        {
            Assert.Equal(0, SolmelorProRF.initializeUSB(Usb));
        }

        [Fact]
        public void BuzzerSoundsOverUsbOnly()
        {
            Assert.Equal(0, SolmelorProRF.Buzzer(Usb, 10));
            // The same call on port 0x00 must return a non-zero status.
            Assert.NotEqual(0, SolmelorProRF.Buzzer(0x00, 10));
        }

        [Fact]
        public void GetDLLVersionWritesTheVersion()
        {
            byte[] version = new byte[32];
            Assert.Equal(0, SolmelorProRF.GetDLLVersion(version));
            // The version must be "$" followed by three dot-separated numbers, such as "$1.2.3".
            Assert.Matches(@"^\$\d+\.\d+\.\d+$", Text(version));
        }

        [Fact]
        public void ReadCardReadsTheCardOnTheEncoder()
        {
            byte[] card = Guest(), read = new byte[128];
            Assert.Equal(0, SolmelorProRF.ReadCard(Usb, read));
            Assert.Equal(Text(card), Text(read));
        }

        [Fact]
        public void DirectReadUSBReadsTheCardOnTheEncoder()
        {
            byte[] card = Guest(), read = new byte[128];
            Assert.Equal(0, SolmelorProRF.DirectReadUSB(Usb, read));
            Assert.Equal(Text(card), Text(read));
        }

        [Fact]
        public void ReadRecordReadsARecordCardOnly()
        {
            byte[] card = new byte[128], read = new byte[128];
            Assert.Equal(0, SolmelorProRF.RecordCard(Usb, Dls, 1, 0, 1, Begin, card));
            Assert.Equal(0, SolmelorProRF.ReadRecord(Usb, read));
            Assert.Equal(Text(card), Text(read));
            // This overwrites the record card with a guest card, so ReadRecord must now refuse it.
            Guest();
            Assert.NotEqual(0, SolmelorProRF.ReadRecord(Usb, read));
        }

        [Fact]
        public void CardEraseBlanksACardOfTheSameHotel()
        {
            byte[] read = Guest(), type = new byte[16];
            // The wrong Dls is tried first, while the card is still a guest card; only then is the
            // matching Dls used.
            Assert.NotEqual(0, SolmelorProRF.CardErase(Usb, Dls + 1, read));
            Assert.Equal(0, SolmelorProRF.CardErase(Usb, Dls, read));
            SolmelorProRF.ReadCard(Usb, read);
            SolmelorProRF.GetCardTypeByCardDataStr(read, type);
            // "0" is the type that GetCardTypeByCardDataStr reports for a card after a successful
            // erase.
            Assert.Equal("0", Text(type));
        }

        [Fact]
        public void GetCardTypeByCardDataStrReadsTheType()
        {
            byte[] type = new byte[16];
            Assert.Equal(0, SolmelorProRF.GetCardTypeByCardDataStr(Guest(), type));
            Assert.Equal("2", Text(type));
        }

        [Fact]
        public void GetGuestLockNoByCardDataStrReadsTheLockNo()
        {
            byte[] lockNo = new byte[16];
            Assert.Equal(0, SolmelorProRF.GetGuestLockNoByCardDataStr(Dls, Guest(), lockNo));
            Assert.Equal("3", Text(lockNo));
        }

        [Fact]
        public void GetGuestETimeByCardDataStrReadsTheEndDate()
        {
            byte[] end = new byte[16];
            Assert.Equal(0, SolmelorProRF.GetGuestETimeByCardDataStr(Dls, Guest(), end));
            // The parser returns End in its original text form, not in the hex form stored on the
            // card.
            Assert.Equal("20261218", Text(end));
        }

        [Fact]
        public void AWrongDlsCodeComesBackAsAStatusNotAnException()
        {
            // A mismatched Dls must come back as a non-zero return, because a thrown exception
            // would fail the test.
            Assert.NotEqual(0, SolmelorProRF.GetGuestLockNoByCardDataStr(Dls + 1, Guest(), new byte[16]));
        }

        [Fact]
        public void LimitCardWritesALimitCard()
        {
            char[] guestNo = "12345678".ToCharArray();
            // guestNo goes to the call as ASCII bytes, but it is checked as chars; both give the
            // same hex.
            AssertWritten(card => SolmelorProRF.LimitCard(Usb, Dls, 1, 0, Begin, Encoding.ASCII.GetBytes(guestNo), card), "1", Begin, guestNo);
        }

        [Fact]
        public void GuestCardWritesAGuestCard()
        {
            // Each writer test expects its own type code, from "1" for LimitCard up to "11" for
            // FloorCard.
            AssertWritten(card => SolmelorProRF.GuestCard(Usb, Dls, 1, 0, 3, 0x4F, Begin, End, Room, card), "2", Begin, End, Room);
        }

        [Fact]
        public void MasterCardWritesAMasterCard()
        {
            AssertWritten(card => SolmelorProRF.MasterCard(Usb, Dls, 1, 0, 0, 0x5A, 0x0F, Begin, End, Time, card), "3", Begin, End, Time);
        }

        [Fact]
        public void ResetCardWritesAResetCard()
        {
            AssertWritten(card => SolmelorProRF.ResetCard(Usb, Dls, 1, 0, 1, 0, Begin, card), "4", Begin);
        }

        [Fact]
        public void RecordCardWritesARecordCard()
        {
            AssertWritten(card => SolmelorProRF.RecordCard(Usb, Dls, 1, 0, 1, Begin, card), "5", Begin);
        }

        [Fact]
        public void RoomSetCardWritesARoomSetCard()
        {
            AssertWritten(card => SolmelorProRF.RoomSetCard(Usb, Dls, 1, 0, 4, Begin, Room, card), "6", Begin, Room);
        }

        [Fact]
        public void TimeSetCardWritesATimeSetCard()
        {
            AssertWritten(card => SolmelorProRF.TimeSetCard(Usb, Dls, 1, 0, 0, Begin, card), "7", Begin);
        }

        [Fact]
        public void GroupSetCardWritesAGroupSetCard()
        {
            AssertWritten(card => SolmelorProRF.GroupSetCard(Usb, Dls, 1, 0, Begin, 7, 1, card), "8", Begin);
        }

        [Fact]
        public void EmergencyCardWritesAnEmergencyCard()
        {
            AssertWritten(card => SolmelorProRF.EmergencyCard(Usb, Dls, 1, 0, 3, 0x4F, 0x0F, Begin, Time, End, card), "9", Begin, Time, End);
        }

        [Fact]
        public void BuildingCardWritesABuildingCard()
        {
            // The code "10" has two digits, which still fits in AssertWritten's 16-byte type
            // buffer.
            AssertWritten(card => SolmelorProRF.BuildingCard(Usb, Dls, 1, 0, 3, 0x4F, 0x0F, Begin, Time, End, Room, card), "10", Begin, Time, End, Room);
        }

        [Fact]
        public void FloorCardWritesAFloorCard()
        {
            // Named, so each reaches its place in the native order BDate, EDate, STime.
            AssertWritten(card => SolmelorProRF.FloorCard(Usb, Dls, 1, 0, 3, 0x4F, 0x0F, BDate: Begin, STime: Time, EDate: End, RoomNo: Room, cardhexstr: card), "11", Begin, Time, End, Room);
        }
    }
}
