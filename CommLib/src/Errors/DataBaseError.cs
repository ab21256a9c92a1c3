using System;

namespace CommLib.Errors
{
	/// <summary>
	/// Plain exception with a message; it is not derived from SerialCommunicationException.
	/// </summary>
	[Serializable]
	public class DataBaseError: Exception
	{
		public DataBaseError(string message):base(message)
		{
			
		}
	}
}
