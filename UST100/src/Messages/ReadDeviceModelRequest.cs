/*
 * Builds a request for one slave address with function code 0x42 and no data. The CRC covers the
 * two-byte CheckFrame, giving a length of 2 + 2 = 4.
 */
using UST100.Messages;
using CommLib.Messages;

namespace UST100.Messages
{
    public class ReadDeviceModelRequest : ApplicationDataUnit
    {
        public ReadDeviceModelRequest(byte _slaveAddress)
        {
            slaveAddress = _slaveAddress;
            pdu.FunctionCode = 0x42;
            errorCheck = ProtocolDefinitions.CalculateCrc(CheckFrame);
            messageLength = CheckFrame.Length + 2;
        }
    }
}
