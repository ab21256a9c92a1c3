using System;

namespace CommLib
{
	/// <summary>
	/// Class for checking the target device is available or not.
	/// </summary>
	public static class DeviceConnector
	{
		#region Production Functions
		/// <summary>
		/// Responsible for getting device identity number
		/// </summary>
		/// <param name="comPort">COM port name</param>
		/// <param name="baudRate">Baud rate</param>
		/// <param name="parity">Parity</param>
		/// <param name="deviceAddress">Indicator for which device return identity</param>
		/// <param name="deviceSerialNumber">Serial number of the device</param>
		/// <returns>int. -1 on error</returns>
		public static int GetDeviceIdentity(string comPort, int baudRate, SerialCommunicationBase.Parity parity, byte deviceAddress, string deviceSerialNumber)
		{
			int retVal;
			ModbusRTU mRTU = null;
			try
			{
				mRTU = new ModbusRTU();
				// DeviceSerialNumber has to be set before OpenProtocol reads these settings.
				Settings.SerialConnectionSettings scs = new Settings.SerialConnectionSettings(comPort, baudRate, parity);
				scs.DeviceSerialNumber = deviceSerialNumber;
				// to see how much time it takes to open port
				HiPerfTimer t = new HiPerfTimer(true);
				mRTU.OpenProtocol(scs);
				Console.WriteLine("Süre:" + t.StopAndGetValue);

				retVal = mRTU.ReadDeviceModel(deviceAddress);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
				// Any failure, including an invalid model reply, becomes -1, and the finally block
				// still runs.
				return -1;
			}
			finally
			{// to avoid leaking, close port and dispose port even if there is an error 
				// mRTU is null here only when the ModbusRTU constructor threw.
				if (mRTU != null)
				{
					mRTU.CloseProtocol();
					mRTU.Dispose();
				}
			}
			return retVal;
		}
		#endregion


	}
}
