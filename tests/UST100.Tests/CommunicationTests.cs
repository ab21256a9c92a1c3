using System;
using UST100.Communication;
using UST100.Messages;
using UST100.Settings;
using Xunit;

namespace UST100.Tests
{
    /// <summary>The program's own Modbus calls over the Win32 serial API (kernel32 stand-in).</summary>
    public class CommunicationTests : IClassFixture<Transmitter>
    {
        private readonly Transmitter transmitter;

        public CommunicationTests(Transmitter transmitter)
        {
            this.transmitter = transmitter;
            // CommPort is static and OpenProtocol() without settings opens it, so every test sets
            // it before use.
            ProgramProperties.CommPort = transmitter.Port;
        }

        [Fact]
        public void IdentityIsTheModelCodeOrMinusOne()
        {
            Assert.Equal(20, DeviceConnector.GetDeviceIdentity(transmitter.Port, 38400, SerialCommunicationBase.Parity.NONE, 1));
            // A path in the fixture folder that does not exist gives -1 rather than an exception.
            Assert.Equal(-1, DeviceConnector.GetDeviceIdentity(transmitter.Folder + "/ttyUSBCOM8", 38400, SerialCommunicationBase.Parity.NONE, 1));
        }

        [Fact]
        public void ReadsAndWritesRegistersOnTheProgramsPort()
        {
            ModbusRTU rtu = new ModbusRTU();
            rtu.OpenProtocol();
            try
            {
                Assert.Equal(new short[] { 12000, 250, 2000 }, rtu.ReadMultipleHoldingRegisters(1, 2, 3));
                rtu.WriteSingleRegister(1, 61, 1234);
                Assert.Equal(1234, rtu.ReadMultipleHoldingRegisters(1, 61, 1)[0]);
                Assert.Equal(new short[] { 12000 }, rtu.ReadMultipleInputRegisters(1, 6, 1));
            }
            finally
            {
                rtu.CloseProtocol();
            }
        }

        [Fact]
        public void FailedRepliesThrowWithTheirMessage()
        {
            ModbusRTU rtu = new ModbusRTU();
            rtu.OpenProtocol();
            try
            {
                // This library throws a plain Exception, and its timeout message differs from
                // CommLib's "Read Holding Registers Timeout Error".
                Assert.Equal("Read Timeout Error", Assert.Throws<Exception>(() => rtu.ReadMultipleHoldingRegisters(2, 0, 2)).Message);
                Assert.Equal("ILLEGAL DATA ADDRESS", Assert.Throws<Exception>(() => rtu.ReadMultipleHoldingRegisters(1, 69, 2)).Message);
                Assert.Equal("ILLEGAL DATA ADDRESS", Assert.Throws<Exception>(() => rtu.ReadMultipleInputRegisters(1, 69, 2)).Message);
                Assert.Equal("ILLEGAL DATA ADDRESS", Assert.Throws<Exception>(() => rtu.WriteSingleRegister(1, 70, 1)).Message);
                Assert.Equal("cihaz modelini okumada hata", Assert.Throws<Exception>(() => rtu.ReadDeviceModel(2)).Message);
            }
            finally
            {
                rtu.CloseProtocol();
            }
        }

        [Fact]
        public void ReplyWithABadCrcIsRefused()
        {
            ReadHoldingRegistersRequest request = new ReadHoldingRegistersRequest(1, 0, 1);
            ReadHoldingRegistersResponse response = new ReadHoldingRegistersResponse(new byte[] { 0x01, 0x03, 0x02, 0x00, 0x05, 0x00, 0x00 });
            Assert.False(response.IsValidForRequest(request));
            // Here the whole CRC message is fixed, not just its end.
            Assert.Equal("Read Holding registers CRC Error", response.ErrorMessage);
        }

        [Fact]
        public void ExceptionReplyToAOneRegisterReadGivesItsMessage()
        {
            // A one-register read receives 7 bytes; an exception reply fills the first 5.
            ReadHoldingRegistersResponse response = new ReadHoldingRegistersResponse(new byte[] { 0x01, 0x83, 0x05, 0x00, 0x00, 0x00, 0x00 });
            Assert.False(response.IsValidForRequest(new ReadHoldingRegistersRequest(1, 0, 1)));
            // The exception code's name is reported although the bytes after it are zeros.
            Assert.Equal("ACKNOWLEDGE", response.ErrorMessage);
        }
    }
}
