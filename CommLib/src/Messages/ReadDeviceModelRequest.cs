namespace CommLib.Messages
{
	public sealed class ReadDeviceModelRequest:ApplicationDataUnit
	{
		public ReadDeviceModelRequest(byte slaveAddress)
		{
			this.slaveAddress=slaveAddress;
			// No data bytes, so the frame is the address, 0x42 and two CRC bytes.
			pdu.FunctionCode = 0x42;
			errorCheck = ProtocolDefinitions.CalculateCrc(CheckFrame);
			messageLength=CheckFrame.Length+2;

		}
	}
}
