namespace CommLib.Messages
{
	/// <summary>
	/// Function 0x03: start and count, each two bytes big-endian, followed by the CRC.
	/// </summary>
	public sealed class ReadHoldingRegistersRequest:ApplicationDataUnit
	{
		public ReadHoldingRegistersRequest(byte slaveAddress, ushort startingAddress, ushort numberOfRegisters)
		{
			this.slaveAddress = slaveAddress;
			pdu.FunctionCode = 0x03;
			pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(startingAddress));
			pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(numberOfRegisters));
			errorCheck = ProtocolDefinitions.CalculateCrc(CheckFrame);
			messageLength=CheckFrame.Length+2;
		}
	}
}
