/*
 * Parses a Modbus RTU read-input-registers reply. The address, function code, byte count and that
 * many data bytes go into the PDU, and the last two bytes of the frame are kept as the CRC.
 * IsValidForRequest reports an exception reply or a CRC mismatch through errorMessage. Data turns
 * the data bytes into 16-bit signed values, high byte first.
 */
using System;
using System.Collections.Generic;
using CommLib.Messages;

namespace UST100.Messages
{
    public class ReadInputRegistersResponse : ApplicationDataUnit
    {
        public ReadInputRegistersResponse(byte[] gelen)
        {
            // Example: a full reply with byte count 4 is 9 bytes: address, function, count, four
            // data bytes and two CRC bytes.
            if (gelen == null || gelen.Length < 3 || gelen.Length < gelen[2] + 3)
            {
                throw new ArgumentException("Response frame is shorter than its byte count.", "gelen");
            }
            slaveAddress = gelen[0]; ;
            this.pdu.FunctionCode = gelen[1];
            this.pdu.Frame.AddByte(gelen[2]);
            for (byte i = 0; i < gelen[2]; i++) { this.pdu.Frame.AddByte(gelen[i + 3]); }
            errorCheck = new byte[] { gelen[gelen.Length - 2], gelen[gelen.Length - 1] };
            // The two CRC bytes are counted on top of CheckFrame.
            messageLength = CheckFrame.Length + 2;
        }

        public bool IsValidForRequest(ApplicationDataUnit request)
        {
            // A frame of fewer than 6 counted bytes is rejected without setting errorMessage.
            if (this.messageLength < 6) { return false; }
            // An exception reply carries the request function code plus 0x80 (0x04 becomes 0x84),
            // and Data[0] then holds the exception code instead of a byte count. Codes 1 to 8 set
            // errorMessage and fail, and any other code falls through to the CRC check.
            if (this.pdu.FunctionCode == request.Packet[1] + 0x80)
            {
                if (this.pdu.Frame.Data[0] > 0x00 && this.pdu.Frame.Data[0] < 0x09)
                {
                    switch (this.pdu.Frame.Data[0])
                    {
                        case 0x01:
                            errorMessage = "ILLEGAL FUNCTION";
                            break;
                        case 0x02:
                            errorMessage = "ILLEGAL DATA ADDRESS";
                            break;
                        case 0x03:
                            errorMessage = "ILLEGAL DATA VALUE";
                            break;
                        case 0x04:
                            errorMessage = "SLAVE DEVICE FAILURE";
                            break;
                        case 0x05:
                            errorMessage = "ACKNOWLEDGE";
                            break;
                        case 0x06:
                            errorMessage = "SLAVE DEVICE BUSY";
                            break;
                        case 0x07:
                            errorMessage = "NEGATIVE ACKNOWLEDGE";
                            break;
                        case 0x08:
                            errorMessage = "MEMORY PARITY ERROR";
                            break;
                    }
                    return false;
                }
            }
            // The CRC is computed over CheckFrame and compared byte by byte with the two trailing
            // bytes of the frame.
            byte[] calculatedCRC = ProtocolDefinitions.CalculateCrc(this.CheckFrame);
            if (calculatedCRC[0] != this.errorCheck[0] || calculatedCRC[1] != this.errorCheck[1])
            { errorMessage = "CRC Error.."; return false; }
            return true;

        }

        public Int16[] Data
        {
            get
            {
                List<Int16> buf = new List<Int16>();
                // Data[0] is the byte count and the register bytes start at Data[1]. Each pair is
                // swapped before BitConverter, which makes the value big-endian on a little-endian
                // host. Example: count 4 with bytes 01 02 FF FE gives 258 and -2. With an odd
                // count, the last byte is dropped.
                for (int i = 0; i + 1 < this.pdu.Frame.Data[0]; i += 2)
                {
                    buf.Add(BitConverter.ToInt16(new byte[] { this.pdu.Frame.Data[i + 2], this.pdu.Frame.Data[i + 1] }, 0));

                }
                return buf.ToArray();
            }
        }
    }


}
