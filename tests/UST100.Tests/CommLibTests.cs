using System;
using System.Collections.Generic;
using System.IO;
using CommLib;
using CommLib.Errors;
using CommLib.Messages;
using CommLib.Settings;
using Xunit;

namespace UST100.Tests
{
    /// <summary>The library's Modbus calls over the stand-in FTDI adapter.</summary>
    public class CommLibTests : IClassFixture<Transmitter>
    {
        private readonly Transmitter transmitter;

        public CommLibTests(Transmitter transmitter)
        {
            this.transmitter = transmitter;
        }

        private ModbusRTU Open()
        {
            ModbusRTU rtu = new ModbusRTU();
            SerialConnectionSettings settings = new SerialConnectionSettings("COM7", 38400, SerialCommunicationBase.Parity.NONE);
            settings.DeviceSerialNumber = Transmitter.Serial;
            rtu.OpenProtocol(settings);
            // Asserting here makes a port that did not open fail the test before its first read.
            Assert.True(rtu.PortOpen);
            return rtu;
        }

        [Fact]
        public void IdentityIsTheModelCode()
        {
            Assert.Equal(20, DeviceConnector.GetDeviceIdentity("COM7", 38400, SerialCommunicationBase.Parity.NONE, 1, Transmitter.Serial));
        }

        [Fact]
        public void IdentityIsMinusOneWhenTheAdapterIsAbsent()
        {
            Assert.Equal(-1, DeviceConnector.GetDeviceIdentity("COM7", 38400, SerialCommunicationBase.Parity.NONE, 1, "NOSUCH01"));
        }

        [Fact]
        public void OpenFailsWhenTheAdapterCannotBeConfigured()
        {
            // This adapter's port is no serial line: it opens, but its framing and baud rate cannot be set.
            string adapters = Environment.GetEnvironmentVariable("FTDI_ADAPTERS");
            string list = Path.Combine(transmitter.Folder, "not-a-tty.txt");
            // One tab-separated adapter entry whose device path is /dev/null, listed under the
            // serial number passed below.
            File.WriteAllText(list, "FTNULL01\tCA02 USB Interface\t/dev/null\tFTDI\t\n");
            Environment.SetEnvironmentVariable("FTDI_ADAPTERS", list);
            ModbusRTU rtu = new ModbusRTU();
            try
            {
                SerialConnectionSettings settings = new SerialConnectionSettings("COM7", 38400, SerialCommunicationBase.Parity.NONE);
                settings.DeviceSerialNumber = "FTNULL01";
                rtu.OpenProtocol(settings);
                Assert.False(rtu.PortOpen);
            }
            finally
            {
                // CloseProtocol must also be callable on a port that never opened.
                rtu.CloseProtocol();
                Environment.SetEnvironmentVariable("FTDI_ADAPTERS", adapters);
            }
        }

        [Fact]
        public void ReadsHoldingRegisters()
        {
            ModbusRTU rtu = Open();
            try
            {
                Assert.Equal(new short[] { 12000, 250, 2000 }, rtu.ReadMultipleHoldingRegisters(1, 2, 3));
            }
            finally
            {
                rtu.CloseProtocol();
            }
        }

        [Fact]
        public void WrittenRegisterReadsBack()
        {
            ModbusRTU rtu = Open();
            try
            {
                // The value is sent as a signed 16-bit register and read back as a short, so -2
                // survives the round trip.
                rtu.WriteSingleRegister(1, 60, -2);
                Assert.Equal(-2, rtu.ReadMultipleHoldingRegisters(1, 60, 1)[0]);
            }
            finally
            {
                rtu.CloseProtocol();
            }
        }

        [Fact]
        public void ReadsCoilsAsRegisterBits()
        {
            ModbusRTU rtu = Open();
            try
            {
                // Register 19 holds 2 (PT100), so coil 19 * 16 + 1 alone is on.
                bool[] coils = rtu.ReadCoils(1, 19 * 16, 16);
                Assert.Equal(new[] { false, true, false }, new[] { coils[0], coils[1], coils[2] });
            }
            finally
            {
                rtu.CloseProtocol();
            }
        }

        [Fact]
        public void CommStatusCountsAndReportsMessages()
        {
            ModbusRTU rtu = Open();
            List<ApplicationDataUnit> sent = new List<ApplicationDataUnit>(), received = new List<ApplicationDataUnit>();
            // Handlers are attached before the first request so that no message escapes the lists.
            rtu.CommStatus.MessageSended += (sender, e) => sent.Add(e.Message);
            rtu.CommStatus.MessageReceived += (sender, e) => received.Add(e.Message);
            try
            {
                rtu.ReadMultipleHoldingRegisters(1, 0, 2);
                // The exception reply counts as a receive error, not as a received message, so two
                // requests give 2 sent, 1 received and 1 error.
                Assert.Throws<ModbusException>(() => rtu.ReadMultipleHoldingRegisters(1, 69, 2));
                Assert.Equal(2, rtu.CommStatus.NumberOfMessagesSent);
                Assert.Equal(1, rtu.CommStatus.NumberOfMessagesReceived);
                Assert.Equal(1, rtu.CommStatus.NumberOfReceiveErrors);
                // Unit 1, function 03, start 0x0000, count 0x0002, then the CRC low byte first.
                Assert.Equal("01 03 00 00 00 02 C4 0B", sent[0].ToString());
                Assert.IsType<ReadHoldingRegistersResponse>(Assert.Single(received));
            }
            finally
            {
                rtu.CloseProtocol();
            }
        }

        [Fact]
        public void ErrorRepliesBecomeModbusExceptionsWithTheirMessage()
        {
            ModbusRTU rtu = Open();
            try
            {
                Assert.Equal("ILLEGAL DATA ADDRESS", Assert.Throws<ModbusException>(() => rtu.ReadMultipleHoldingRegisters(1, 69, 2)).Message);
                Assert.Equal("ILLEGAL DATA ADDRESS", Assert.Throws<ModbusException>(() => rtu.WriteSingleRegister(1, 70, 1)).Message);
                // Coil 70 * 16 is bit 0 of register 70, which the write above shows is refused.
                Assert.Equal("ILLEGAL DATA ADDRESS", Assert.Throws<ModbusException>(() => rtu.ReadCoils(1, 70 * 16, 8)).Message);
                // Unit 2 does not answer: the read times out.
                Assert.Equal("Read Holding Registers Timeout Error", Assert.Throws<ModbusException>(() => rtu.ReadMultipleHoldingRegisters(2, 0, 2)).Message);
                // A unit that does not answer also makes the model read throw; its message is not
                // checked here.
                Assert.Throws<ModbusException>(() => rtu.ReadDeviceModel(2));
            }
            finally
            {
                rtu.CloseProtocol();
            }
        }

        [Fact]
        public void CrcIsModbusCrc16LowByteFirst()
        {
            // The CRC value 0xCDC5 goes on the wire low byte first, as C5 CD.
            Assert.Equal(new byte[] { 0xC5, 0xCD }, ProtocolDefinitions.CalculateCrc(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A }));
        }

        [Fact]
        public void RequestFramesCarryAddressesAndCountsHighByteFirst()
        {
            Assert.Equal("01 03 00 00 00 0A C5 CD", new ReadHoldingRegistersRequest(1, 0, 10).ToString());
            // Address 300 is 0x012C, sent as 01 2C.
            Assert.Equal("01 04 01 2C 00 01 F1 FF", new ReadInputRegistersRequest(1, 300, 1).ToString());
            Assert.Equal("01 01 00 00 00 0A BC 0D", new ReadCoilStatusRequest(1, 0, 10).ToString());
            // Address 13 is 00 0D, and -2 goes out as its 16-bit form FF FE.
            Assert.Equal("01 06 00 0D FF FE D8 79", new WriteSingleRegisterRequest(1, 13, -2).ToString());
            // This request carries only the unit and function code before its CRC.
            Assert.Equal("01 42 80 11", new ReadDeviceModelRequest(1).ToString());
        }

        [Fact]
        public void ReplyWithABadCrcIsRefused()
        {
            ReadHoldingRegistersRequest request = new ReadHoldingRegistersRequest(1, 0, 1);
            // Unit, function, byte count 2, two data bytes, then a CRC of zeros that cannot match.
            ReadHoldingRegistersResponse response = new ReadHoldingRegistersResponse(new byte[] { 0x01, 0x03, 0x02, 0x00, 0x05, 0x00, 0x00 });
            Assert.False(response.IsValidForRequest(request));
            // Only the end of the message is fixed; text may come before it.
            Assert.EndsWith("CRC Hatası", response.ErrorMessage);
        }

        [Fact]
        public void ExceptionReplyToAOneRegisterReadGivesItsMessage()
        {
            // A one-register read receives 7 bytes; an exception reply fills the first 5.
            ReadHoldingRegistersResponse response = new ReadHoldingRegistersResponse(new byte[] { 0x01, 0x83, 0x05, 0x00, 0x00, 0x00, 0x00 });
            // 0x83 is function 03 with its high bit set, which marks an exception reply; code 05
            // is ACKNOWLEDGE, and the zero bytes after it do not change that.
            Assert.False(response.IsValidForRequest(new ReadHoldingRegistersRequest(1, 0, 1)));
            Assert.Equal("ACKNOWLEDGE", response.ErrorMessage);
        }
    }
}
