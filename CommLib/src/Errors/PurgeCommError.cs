using System;

namespace CommLib.Errors
{
	/// <summary>
	/// Serial communication error that carries a message only.
	/// </summary>
	[Serializable]
	public class PurgeCommError: SerialCommunicationException
	{
		public PurgeCommError(string message):base(message)
		{
			
		}
	}
}
