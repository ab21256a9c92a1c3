using System;

using CommLib.Errors;

namespace CommLib.Messages
{
	/// <summary>
	/// This function code is used to read the contents of a contiguous block of holding registers in a remote device. The Request PDU specifies the starting register address and the number of registers. In the PDU Registers are addressed starting at zero. Therefore registers numbered 1-16 are addressed as 0-15.
	/// </summary>
	public sealed class ReadHoldingRegistersResponse:ApplicationDataUnit
	{
		/// <summary>
		/// The loop index is a byte, so it can count through any byte count up to 255.
		/// </summary>
		public ReadHoldingRegistersResponse(byte[] gelen)
		{
			slaveAddress = gelen[0];
			pdu.FunctionCode = gelen[1];
			pdu.Frame.AddByte(gelen[2]);
			// In an exception reply gelen[2] is the exception code; the data stops before the CRC.
			for(byte i=0;i<gelen[2] && i+5<gelen.Length;i++)
			{
				pdu.Frame.AddByte(gelen[i+3]);
			}
			// The CRC is read from the end of the buffer, not from position 3 + count.
			errorCheck = new byte[]{gelen[gelen.Length-2],gelen[gelen.Length-1]};
			messageLength = CheckFrame.Length+2;
		}
		public bool IsValidForRequest(ApplicationDataUnit request)
		{
			if(messageLength<6)
			{
				// A five-byte frame that starts with zero is treated as no reply.
				if(messageLength==5 && Packet[0] == 0x00)
				{
					errorMessage = "Read Holding Registers Timeout Error"; 
					return false;
				}
				return false;
			}

			return CheckError(request);
		}

		public short[]Data
		{
			get
			{
				// Two bytes per register, high byte first, so a byte count of 6 yields three
				// shorts.
				short[] retVal = new short[(int)pdu.Frame.Data[0]/2];
				int j=0;
				for(int i=0;i<pdu.Frame.Data[0];i+=2)
				{
					retVal[j++] = BitConverter.ToInt16(new byte[]{pdu.Frame.Data[i+2],pdu.Frame.Data[i+1]},0);
				}
				return retVal;
			}
		}
	}
}
