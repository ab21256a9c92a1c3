namespace CommLib.Messages
{
	public static class ProtocolDefinitions
	{
		/// <summary>
		/// Modbus CRC-16 of the frame, as the two bytes go on the wire: low byte first.
		/// </summary>
		public static byte[] CalculateCrc(byte[] frame)
		{
			CRCTool crcTool = new CRCTool();
			crcTool.Init(CRCTool.CRCCode.CRC16_MODBUS);
			ushort crc = crcTool.Compute(frame);
			return new byte[] { (byte)(crc & 0xFF), (byte)(crc >> 8) };
		}
	}
}
