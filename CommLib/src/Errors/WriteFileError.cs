using System;


namespace CommLib.Errors
{
	/// <summary>
	/// Serial communication error that carries a message only.
	/// </summary>
	[Serializable]
	public class WriteFileError:SerialCommunicationException 
	{
		public WriteFileError(string message):base(message)
		{
			
		}
	}
}
