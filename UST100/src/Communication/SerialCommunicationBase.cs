/*
 * Holds the serial enums shared by the port and connection code. SerialCommunication.Open casts
 * Parity and StopBits straight into DCB bytes, so their numeric values are passed to Win32
 * unchanged.
 */
namespace UST100.Communication
{
	public class SerialCommunicationBase : CommunicationBase
	{
		#region Enums
		public enum DataBits
		{
			SEVEN	= 7,
			EIGHT	= 8
		}

		public enum HSOutput
		{
			handshake	= 2,
			gate		= 3,
			online		= 1,
			none		= 0
		}

		public enum Handshake
		{
			none		= 0,
			XonXoff		= 1,
			CtsRts		= 2,
			DsrDtr		= 3
		}

		public enum Parity
		{
			NONE	= 0,
			ODD		= 1,
			EVEN	= 2,
			MARK	= 3,
			SPACE	= 4,
		}

		public enum PortStatus
		{
			unavailable	= 0,
			available	= 1,
			absent		= -1
		}

		public enum StopBits
		{ // Values of stop bits to indicate 1, 1.5 and 2
			ONE			= 0,
			ONEPOINTFIVE= 1,
			TWO			= 2
		}
		#endregion

        new public string toString()
        {
            return "Serial Communication Base";
        }

	}
}
