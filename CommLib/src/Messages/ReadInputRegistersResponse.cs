using System;
using CommLib.Errors;

namespace CommLib.Messages
{
	public sealed class ReadInputRegistersResponse : ApplicationDataUnit
	{
		public ReadInputRegistersResponse(byte[] gelen)
		{
			slaveAddress = gelen[0];
			pdu.FunctionCode = gelen[1];
			pdu.Frame.AddByte(gelen[2]);
			// gelen[2] is the byte count, so gelen needs 3 + count + 2 bytes.
			for(byte i=0;i<gelen[2];i++)
			{
				pdu.Frame.AddByte(gelen[i+3]);
			}
			errorCheck[0] = gelen[gelen.Length-2];
			errorCheck[1] = gelen[gelen.Length-1];
			messageLength = CheckFrame.Length+2;
		}
		public bool IsValidForRequest(ApplicationDataUnit request)
		{
			if(messageLength<6)
			{
				return false;
			}

			return CheckError(request);
		}
		public short[]GetData()
		{
			System.Collections.Generic.List <short> retVal = new System.Collections.Generic.List<short>();

			for(int i=0;i<pdu.Frame.Data[0];i+=2)
			{
				// Registers arrive high byte first. The bytes are swapped for BitConverter on a
				// little-endian host, so 0x01 0x2C gives 300.
				retVal.Add(BitConverter.ToInt16(new byte[]{pdu.Frame.Data[i+2],pdu.Frame.Data[i+1]},0));
			}
			return retVal.ToArray();
		}
	}

}
