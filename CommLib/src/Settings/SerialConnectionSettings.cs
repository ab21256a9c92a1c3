namespace CommLib.Settings
{
	/// <summary>
	/// Port, line settings and the FTDI serial number of one link; PollTime is the pause in ms
	/// between a request and reading its reply (none when zero).
	/// </summary>
	public class SerialConnectionSettings: ConnectionSettings
	{
		private string portName;
		private int baudRate;
		private SerialCommunicationBase.Parity parity;
		private string deviceSerialNumber = "";
		private int pollTime = 0;

		public SerialConnectionSettings(string portName, int baudRate, SerialCommunicationBase.Parity parity)
		{
			this.portName = portName;
			this.baudRate = baudRate;
			this.parity = parity;
		}

		public string PortName
		{
			get
			{
				return portName;
			}
			set
			{
				portName = value;
			}
		}

		public string DeviceSerialNumber
		{
			get
			{
				return deviceSerialNumber;
			}
			set
			{
				deviceSerialNumber = value;
			}
		}

		public int PollTime
		{
			get
			{
				return pollTime;
			}
			set
			{
				pollTime = value;
			}
		}

		public override string ToString()
		{
			return portName + " " + baudRate + " " + parity + " " + deviceSerialNumber;
		}
	}
}
