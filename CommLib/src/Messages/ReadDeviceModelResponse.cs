using CommLib.Errors;

namespace CommLib.Messages
{
	public sealed class ReadDeviceModelResponse:ApplicationDataUnit
	{
		/// <summary>
		/// Always reads six bytes: address, function, two data bytes and two CRC bytes.
		/// </summary>
		public ReadDeviceModelResponse(byte[] gelen)
		{
			slaveAddress = gelen[0];
			pdu.FunctionCode = gelen[1];
			pdu.Frame.AddByte(new byte[]{gelen[2],gelen[3]});
			errorCheck = new byte[]{gelen[4],gelen[5]};
			messageLength=CheckFrame.Length+2;
		}
		public bool IsValidForRequest()
		{
			if(pdu.FunctionCode!=0x42)
			{
				return false;
			}
			if(messageLength < 6)
			{
				return false;
			}
			return true;
		}
		public short DataShort
		{
			get
			{
				// Two data bytes, high byte first, so 0x01 0x2C gives 300.
				return GeneralFunctions.BitConversation.GetShort(pdu.Frame.Data);
			}
		}

	}
}
