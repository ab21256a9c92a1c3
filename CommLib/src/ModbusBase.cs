namespace CommLib
{
	/// <summary>
	/// Common base of the Modbus masters; ComType tells which framing the master uses.
	/// </summary>
	public abstract class ModbusBase
	{
		public enum CommunicationType
		{
			RTU
		}

		private CommunicationType comType;

		public CommunicationType ComType
		{
			get
			{
				return comType;
			}
			set
			{
				comType = value;
			}
		}
	}
}
