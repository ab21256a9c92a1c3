namespace CommLib.Messages
{
	/// <summary>
	/// This function code is used to read from 1 to approx. 125 contiguous input registers in a remote device. 
	/// The Request PDU specifies the starting register address and the number of registers. In the PDU Registers are addressed starting at zero. 
	/// Therefore input registers numbered 1-16 are addressed as 0-15.
	/// </summary>
	public sealed class ReadInputRegistersRequest:ApplicationDataUnit
	{
		/// <summary>
		/// Same layout as the coil read but with function 0x04: start and count, each two bytes
		/// big-endian, followed by the CRC.
		/// </summary>
		public ReadInputRegistersRequest(byte slaveAddress, ushort startingAddress, ushort numberOfRegisters)
		{
			this.slaveAddress = slaveAddress;
			pdu.FunctionCode = 0x04;
			pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(startingAddress));
			pdu.Frame.AddByte(GeneralFunctions.BitConversation.GetBytes(numberOfRegisters));
			errorCheck = ProtocolDefinitions.CalculateCrc(CheckFrame);
			messageLength=CheckFrame.Length+2;
		}

		
	}
}
