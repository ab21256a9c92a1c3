using System;

using CommLib.Settings;
using CommLib.Errors;

namespace CommLib {
	[Serializable()]
	public class SerialCommunicationBase 
	{
		public SerialCommunicationBase()
		{
			
		}
		public enum StopBit 
		{
			ONE,
			ONEPOINTFIVE,
			TWO
		} 
		public enum Parity 
		{
			NONE,
			ODD,
			EVEN,
			MARK,
			SPACE
		}
		/// <summary>
		/// Each value equals its bit count, and INVALID is zero.
		/// </summary>
		public enum DataBit
		{
			INVALID=0,
			SEVEN=7,
			EIGHT=8
		}
		public enum Handshake 
		{
			none,
			XonXoff,
			CtsRts,
			DsrDtr
		}

		public enum HSOutput
		{
			none,
			online,
			handshake,
			gate
		}
		/// <summary>
		/// absent is -1, so it stays apart from the 0 and 1 of the other two.
		/// </summary>
		public enum PortStatus
		{
			unavailable,
			available,
			absent=-1
		}
	}
}
