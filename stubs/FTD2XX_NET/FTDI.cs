// Stand-in for FTDI's managed wrapper FTD2XX_NET (not served by any package registry): the
// members CommLib calls, passed on to the D2XX driver (FTD2XX.dll; here the libFTD2XX.so
// stand-in, which opens the adapter's serial port from the stand-in adapter list).
using System.Runtime.InteropServices;

namespace FTD2XX_NET
{
	public class FTDI
	{
		public enum FT_STATUS
		{
			FT_OK = 0,
			FT_INVALID_HANDLE,
			FT_DEVICE_NOT_FOUND,
			FT_DEVICE_NOT_OPENED,
			FT_IO_ERROR,
			FT_INSUFFICIENT_RESOURCES,
			FT_INVALID_PARAMETER,
			FT_INVALID_BAUD_RATE,
			FT_OTHER_ERROR = 17
		}

		public class FT_DEVICE_INFO_NODE
		{
			public string SerialNumber;
			public string Description;
		}

		private const uint FT_OPEN_BY_SERIAL_NUMBER = 1;
		private uint handle;

		[DllImport("FTD2XX.dll")]
		private static extern FT_STATUS FT_OpenEx(string serialNumber, uint flags, ref uint handle);
		[DllImport("FTD2XX.dll")]
		private static extern FT_STATUS FT_Close(uint handle);
		[DllImport("FTD2XX.dll")]
		private static extern FT_STATUS FT_SetDataCharacteristics(uint handle, byte wordLength, byte stopBits, byte parity);
		[DllImport("FTD2XX.dll")]
		private static extern FT_STATUS FT_SetBaudRate(uint handle, uint baudRate);
		[DllImport("FTD2XX.dll")]
		private static extern FT_STATUS FT_SetTimeouts(uint handle, uint readTimeout, uint writeTimeout);
		[DllImport("FTD2XX.dll")]
		private static extern FT_STATUS FT_SetLatencyTimer(uint handle, byte latency);
		[DllImport("FTD2XX.dll")]
		private static extern FT_STATUS FT_Write(uint handle, byte[] buffer, uint count, ref uint written);
		[DllImport("FTD2XX.dll")]
		private static extern FT_STATUS FT_Read(uint handle, [Out] byte[] buffer, uint count, ref uint read);

		public bool IsOpen
		{
			get { return handle != 0; }
		}

		public FT_STATUS OpenBySerialNumber(string serialNumber)
		{
			FT_STATUS status = FT_OpenEx(serialNumber, FT_OPEN_BY_SERIAL_NUMBER, ref handle);
			if (status != FT_STATUS.FT_OK)
				handle = 0;
			return status;
		}

		public FT_STATUS SetDataCharacteristics(byte wordLength, byte stopBits, byte parity)
		{
			return FT_SetDataCharacteristics(handle, wordLength, stopBits, parity);
		}

		public FT_STATUS SetBaudRate(uint baudRate)
		{
			return FT_SetBaudRate(handle, baudRate);
		}

		public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout)
		{
			return FT_SetTimeouts(handle, readTimeout, writeTimeout);
		}

		public FT_STATUS SetLatency(byte latency)
		{
			return FT_SetLatencyTimer(handle, latency);
		}

		public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
		{
			return FT_Write(handle, dataBuffer, (uint)numBytesToWrite, ref numBytesWritten);
		}

		/// <summary>Reads until the count arrived or the read timeout passed; the rest stays zero.</summary>
		public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
		{
			return FT_Read(handle, dataBuffer, numBytesToRead, ref numBytesRead);
		}

		/// <summary>Closing an adapter that is not open does nothing.</summary>
		public FT_STATUS Close()
		{
			if (handle == 0)
				return FT_STATUS.FT_OK;
			FT_STATUS status = FT_Close(handle);
			handle = 0;
			return status;
		}
	}
}
