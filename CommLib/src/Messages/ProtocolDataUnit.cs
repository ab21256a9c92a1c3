namespace CommLib.Messages
{
	/// <summary>
	/// Holds the function code and data bytes only; the address and CRC belong to
	/// ApplicationDataUnit.
	/// </summary>
	public class ProtocolDataUnit
	{
		byte functionCode;

		public byte FunctionCode
		{
			get
			{
				return functionCode;
			}
			set
			{
				functionCode = value;
			}
		}
		public DataFrame Frame
		{
			get
			{
				return frame;
			}
			set
			{
				frame = value;
			}
		}

		DataFrame frame = new DataFrame();
	}
}
