namespace CommLib
{
	public class ModbusRTU:ModbusSerialBase
	{
		/// <summary>
		/// Only sets the type to RTU; all sending and receiving is inherited.
		/// </summary>
		public ModbusRTU()
		{
			ComType=CommunicationType.RTU;	
		}

	}
}
