/*
 * Builds a MODBUS read-holding-registers request (function code 0x03) carrying the start register
 * and register count, then stores its CRC and total message length.
 */
using System;
using System.Text;
using CommLib.Messages;


namespace UST100.Messages
{
    public class ReadHoldingRegistersRequest : ApplicationDataUnit
    {

        // ----> initilise constructor
        public ReadHoldingRegistersRequest(byte _slaveAddress,
                                          UInt16 startingAddress,
                                          UInt16 numberOfRegisters)
        {
            slaveAddress = _slaveAddress;
            pdu.FunctionCode = 0x03;
            pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(startingAddress));
            pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(numberOfRegisters));
            // Computed only after both fields are added to the frame.
            errorCheck = ProtocolDefinitions.CalculateCrc(CheckFrame);
            // The extra 2 counts the CRC bytes.
            messageLength = this.CheckFrame.Length + 2;
        }
    }
}
