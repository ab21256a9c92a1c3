using System.Collections.Generic;

namespace CommLib.Messages
{
	public sealed class ReadCoilStatusResponse:ApplicationDataUnit
	{
		/// <summary>
		/// Address, function, byte count, the packed coil bytes, then the CRC from the end of the
		/// buffer.
		/// </summary>
		public ReadCoilStatusResponse(byte[] gelen)
		{
			slaveAddress = gelen[0];
			pdu.FunctionCode = gelen[1];
			pdu.Frame.AddByte(gelen[2]);
			// In an exception reply gelen[2] is the exception code; the data stops before the CRC.
			for(byte i=0;i<gelen[2] && i+5<gelen.Length;i++)
			{
				pdu.Frame.AddByte(gelen[i+3]);
			}
			errorCheck = new byte[]{gelen[gelen.Length-2],gelen[gelen.Length-1]};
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
		/// <summary>
		/// Eight coils per data byte, lowest bit first.
		/// </summary>
		public bool[] Data
		{
			get
			{
				List<bool> retVal = new List<bool>();
				byte[] data = pdu.Frame.Data;
				for(int i=1;i<=data[0];i++)
				{
					for(int bit=0;bit<8;bit++)
					{
						retVal.Add((data[i] & (1<<bit)) != 0);
					}
				}
				return retVal.ToArray();
			}
		}
	}
}
