/*
 * Base for framed messages. A packet is the slave address, the PDU function code and the PDU frame
 * data, followed by the two errorCheck bytes. Subclasses fill slaveAddress, pdu and errorCheck.
 * CheckFrame is the span the CRC covers, and ErrorMessage carries text a subclass sets on failure.
 */
using System.Collections.Generic;
using UST100.Messages;
using CommLib.Messages;

namespace UST100.Messages
{
    public abstract class ApplicationDataUnit : CommunicationPacket
    {
        protected byte slaveAddress;
        protected ProtocolDataUnit pdu = new ProtocolDataUnit();
        protected byte[] errorCheck = new byte[2];
        protected string errorMessage = "";

        /// <summary>
        /// Each read builds a new array, so callers can't alter the stored fields through it.
        /// </summary>
        protected byte[] CheckFrame
        {
            get { 
                List<byte> bytes = new List<byte>();
                bytes.Add(slaveAddress);
                bytes.Add(pdu.FunctionCode);
                if (pdu.Frame.Data.Length != 0)
                {
                    bytes.AddRange(pdu.Frame.Data);
                }
                return bytes.ToArray();
            }
        }

        public byte[] Packet
        {
            get 
            {
                List<byte> bytes = new List<byte>();
                bytes.AddRange(CheckFrame);
                bytes.AddRange(errorCheck);
                return bytes.ToArray();
            }
        }

        public string ErrorMessage 
        {
            get { return errorMessage; } 
        }
    }
}
