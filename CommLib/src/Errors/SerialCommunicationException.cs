using System;

namespace CommLib.Errors
{
	/// <summary>
	/// Base of the serial link errors; carries a message only.
	/// </summary>
	[Serializable]
	public class SerialCommunicationException: Exception
	{
		public SerialCommunicationException(string message):base(message)
		{
			
		}
	}
}
