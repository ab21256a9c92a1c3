using CommLib.Messages;

namespace UST100.Messages
{
    /// <summary>
    /// Reply to the device model query: address, 0x42, the model code high byte first, CRC.
    /// </summary>
    public class ReadDeviceModelResponse : ApplicationDataUnit
    {
        public ReadDeviceModelResponse(byte[] gelen)
        {
            slaveAddress = gelen[0];
            pdu.FunctionCode = gelen[1];
            pdu.Frame.AddByte(new byte[] { gelen[2], gelen[3] });
            errorCheck = new byte[] { gelen[4], gelen[5] };
            messageLength = CheckFrame.Length + 2;
        }

        /// <summary>
        /// Valid when it answers the request's unit with function 0x42 and its CRC matches.
        /// </summary>
        public bool IsValidForRequest(ApplicationDataUnit request)
        {
            if (slaveAddress != request.Packet[0] || pdu.FunctionCode != 0x42)
            {
                errorMessage = "Read device model error";
                return false;
            }
            byte[] crc = ProtocolDefinitions.CalculateCrc(CheckFrame);
            if ((crc[0] != errorCheck[0]) || (crc[1] != errorCheck[1]))
            {
                errorMessage = "Read device model CRC Error";
                return false;
            }
            return true;
        }

        public short DataShort
        {
            get { return GeneralFunctions.BitConversation.GetShort(pdu.Frame.Data); }
        }
    }
}
