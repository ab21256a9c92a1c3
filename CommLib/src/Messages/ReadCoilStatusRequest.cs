namespace CommLib.Messages
{
	/// <summary>
	/// This function code is used to read from 1 to 2000 contiguous status of coils in a remote device. The Request PDU specifies the starting address, i.e. the address of the first coil specified, and the number of coils. Coils are addressed starting at zero. Therefore coils numbered 1-16 are addressed as 0-15.
	/// </summary>
	public sealed class ReadCoilStatusRequest:ApplicationDataUnit
	{
		/// <summary>
		/// Frame: address, 0x01, then start address and coil count, each two bytes big-endian, then
		/// the CRC. Start 0 with 10 coils gives data 00 00 00 0A.
		/// </summary>
		public ReadCoilStatusRequest(byte slaveAddress,ushort startingAddress, ushort numberOfCoils)
		{
			this.slaveAddress = slaveAddress;
			pdu.FunctionCode = 0x01;
			pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(startingAddress));
			pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(numberOfCoils));
			// The CRC has to be computed after every PDU byte has been added.
			errorCheck = ProtocolDefinitions.CalculateCrc(CheckFrame);
			messageLength=CheckFrame.Length+2;
		}

		
	}
}
