namespace CommLib
{
	/// <summary>
	/// Table driven CRC calculator; Init selects the CRC and builds its table.
	/// CRC16_MODBUS: polynomial 0xA001 (reflected 0x8005), start value 0xFFFF.
	/// </summary>
	public class CRCTool
	{
		public enum CRCCode
		{
			CRC16_MODBUS
		}

		private readonly ushort[] table = new ushort[256];
		private ushort polynomial;
		private ushort initialValue;

		public void Init(CRCCode code)
		{
			switch (code)
			{
				case CRCCode.CRC16_MODBUS:
					polynomial = 0xA001;
					initialValue = 0xFFFF;
					break;
			}
			for (int i = 0; i < 256; i++)
			{
				ushort crc = (ushort)i;
				for (int bit = 0; bit < 8; bit++)
				{
					crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ polynomial : crc >> 1);
				}
				table[i] = crc;
			}
		}

		public ushort Compute(byte[] data)
		{
			ushort crc = initialValue;
			foreach (byte b in data)
			{
				crc = (ushort)((crc >> 8) ^ table[(crc ^ b) & 0xFF]);
			}
			return crc;
		}
	}
}
