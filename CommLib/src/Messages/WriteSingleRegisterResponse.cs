using System;

using CommLib.Errors;


namespace CommLib.Messages
{
	public sealed class WriteSingleRegisterResponse : ApplicationDataUnit 
	{
		public WriteSingleRegisterResponse(byte[] gelen)
		{
			slaveAddress = gelen[0];
			pdu.FunctionCode = gelen[1];
			pdu.Frame.AddByte(gelen[2]);
			pdu.Frame.AddByte(gelen[3]);
			pdu.Frame.AddByte(gelen[4]);
			pdu.Frame.AddByte(gelen[5]);
			// The CRC comes from the last two bytes, so gelen must hold at least 8 bytes.
			errorCheck[0] = gelen[gelen.Length-2];
			errorCheck[1] = gelen[gelen.Length-1];
			messageLength = CheckFrame.Length+2;
		}
		public bool IsValidForRequest(ApplicationDataUnit request)
		{
			// A zero first byte is reported as a timeout.
			if(Packet[0]==0x00 && Packet.Length!=0)
			{
				errorMessage = "Write Single Register Timeout Error"; 
				return false;
			}
			return CheckError(request);

		}
	}
}
