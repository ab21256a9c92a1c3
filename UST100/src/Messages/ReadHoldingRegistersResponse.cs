/*
 * Parses a received buffer into address, function code, frame data and trailing CRC, then checks
 * it against the request that prompted it. The constructor stores gelen[2] as the first frame byte
 * and copies up to that many further bytes. IsValidForRequest rejects short replies, exception
 * replies and CRC mismatches, setting ErrorMessage for most of them. Data decodes the byte pairs
 * that follow the count.
 */
using System;
using System.Collections.Generic;
using UST100.Messages;
using CommLib.Messages;

namespace UST100.Messages
{
    public class ReadHoldingRegistersResponse : ApplicationDataUnit
    {
        public ReadHoldingRegistersResponse(byte[] gelen)
        {
            // The buffer needs at least three bytes. For example, a 9-byte buffer with count 4
            // copies gelen[3..6], and its CRC is gelen[7..8].
            slaveAddress = gelen[0];
            pdu.FunctionCode = gelen[1];
            pdu.Frame.AddByte(gelen[2]);
            // The byte count sits in gelen[2] (the exception code in an exception reply); the data
            // stops before the two CRC bytes at the end of the buffer.
            for (byte i = 0; i < gelen[2] && i + 5 < gelen.Length; i++)
            {
                pdu.Frame.AddByte(gelen[i + 3]);
            }
            // The CRC is always read from the last two buffer bytes, whatever the count says.
            errorCheck = new byte[] {gelen[gelen.Length-2], gelen[gelen.Length - 1]};
            // This equals 3 + copied bytes + 2, so a reply with no data bytes has length 5.
            messageLength = CheckFrame.Length + 2;
        }

        public bool IsValidForRequest(ApplicationDataUnit request)
        {
            // Anything under 6 bytes fails. Only a 5-byte reply with slave address 0 gets the
            // timeout text; other short replies fail with ErrorMessage unchanged.
            if (messageLength < 6)
            {
                if (messageLength == 5 && Packet[0] == 0)
                {
                    errorMessage = "Read Timeout Error";
                    return false;
                }
                return false;
            }
            // The sum is done in int, so a request code of 0x03 matches a reply code of 0x83.
            // Exception codes outside 1 to 8 fall through to the CRC check.
            if (pdu.FunctionCode == request.Packet[1] + 0x80)
            {
                if ((pdu.Frame.Data[0] > 0) && (pdu.Frame.Data[0] < 9))
                {
                    switch (pdu.Frame.Data[0])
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
            // The CRC is recomputed over address, code and data, and both bytes must match in
            // order.
            byte[] crc = ProtocolDefinitions.CalculateCrc(CheckFrame);
            if ((crc[0] != errorCheck[0]) || (crc[1] != errorCheck[1]))
            {
                errorMessage = "Read Holding registers CRC Error";
                return false;
            }
            return true;
        }
        
        public Int16[] Data
        {
            get
            {
                List<Int16> temp = new List<Int16>();
                // Data[0] is the byte count, so a count of 4 gives two values.
                for (int i = 0; i < pdu.Frame.Data[0]; i += 2)
                {
                    // Reversing the pair makes BitConverter read the first byte as high on a
                    // little-endian machine, so 0x01, 0x02 gives 258.
                    temp.Add(BitConverter.ToInt16(new byte[] { pdu.Frame.Data[i+2], pdu.Frame.Data[i+1] }, 0));
                }
                return temp.ToArray();
            }
        }
    }
}
