using System;

namespace CommLib.Errors
{
	//
	// Exception list 
	//
	#region Serialized Exceptions	

	[Serializable]
	public class ModbusException:SerialCommunicationException
	{
		
		/// <summary>
		/// The message is the ErrorMessage text of the failing response.
		/// </summary>
		public ModbusException(string message):base(message)
		{
			
		}
	}
	#endregion
}
