using CommLib.Errors;

namespace CommLib.Messages
{
	public sealed class WriteSingleRegisterRequest:ApplicationDataUnit
	{
		public WriteSingleRegisterRequest(byte slaveAddress, ushort outputAddress, short outputValue)
		{
			this.slaveAddress = slaveAddress;
			
			pdu.FunctionCode = 0x06;
			pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(outputAddress));
			// The value goes out high byte first, so -2 is sent as FF FE.
			pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(outputValue));
			errorCheck = ProtocolDefinitions.CalculateCrc(CheckFrame);
			messageLength=CheckFrame.Length+2;
		}
	}
}
