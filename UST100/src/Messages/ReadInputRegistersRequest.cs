/*
 * Builds a Modbus request with function 0x04: the frame holds the starting address and then the
 * register count. The CRC is computed over the check frame, and the length adds two bytes for it.
 */
using System.Text;
using CommLib.Messages;

namespace UST100.Messages
{
    public class ReadInputRegistersRequest : ApplicationDataUnit
    {
        public ReadInputRegistersRequest(byte _slaveAddress, ushort startingAddress, ushort numberOfRegisters)
        {
            slaveAddress = _slaveAddress;
            pdu.FunctionCode = 0x04;
            pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(startingAddress));
            pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(numberOfRegisters));
            errorCheck = ProtocolDefinitions.CalculateCrc(CheckFrame);
            messageLength = CheckFrame.Length + 2;
        }
    }
}
