using CommLib.Messages;

namespace UST100.Messages
{
    /// <summary>
    /// Modbus function 0x06: register address and value, each two bytes high byte first.
    /// </summary>
    public class WriteSingleRegisterRequest : ApplicationDataUnit
    {
        public WriteSingleRegisterRequest(byte _slaveAddress, ushort outputAddress, short outputValue)
        {
            slaveAddress = _slaveAddress;
            pdu.FunctionCode = 0x06;
            pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(outputAddress));
            pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(outputValue));
            errorCheck = ProtocolDefinitions.CalculateCrc(CheckFrame);
            messageLength = CheckFrame.Length + 2;
        }
    }
}
