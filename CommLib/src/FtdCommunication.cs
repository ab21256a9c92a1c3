using System;
using FTD2XX_NET;
using CommLib.Errors;
using CommLib.Settings;
	
namespace CommLib
{
	/// <summary>
	/// Transport over an FTDI device, selected by serial number through FTD2XX_NET.
	/// </summary>
	class FtdCommunication: SerialCommunicationBase ,IDisposable
	{
		private bool disposed=false;
		public SerialConnectionSettings commSettings;

		private FTDI port = new FTDI();

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only drops references when disposing is true; the device is not closed here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if(!this.disposed) 
			{
				if(disposing) 
				{
					commSettings=null;
					port= null;
				}
				disposed = true;
			}
		}

		~FtdCommunication()
		{
			Dispose(false);
		}


		/// <summary>
		/// Baud rate and framing are fixed here and are not taken from commSettings. Every failure
		/// is rethrown as SerialCommunicationException.
		/// </summary>
		public void Open()
		{
			try
			{
				port = new FTDI();
				FTDI.FT_STATUS ftStatus = port.OpenBySerialNumber(commSettings.DeviceSerialNumber);
				ftStatus |= port.SetDataCharacteristics(8, 2, 2); 
				//8 bit We recommend using BITS_8 for new designs.
				//2 Stop Bit
				ftStatus |= port.SetBaudRate(38400);
				// FTD2XX_NET takes the read timeout first and the write timeout second, both in
				// milliseconds.
				ftStatus |= port.SetTimeouts(400,150);
				ftStatus |= port.SetLatency(64);
				if(ftStatus!=FTDI.FT_STATUS.FT_OK)
				{
					// A device that opened but could not be set up is closed again, so PortOpen
					// reads false.
					port.Close();
					throw(new SerialCommunicationException("Port Açma Hatası"));
				}
				Console.WriteLine(ftStatus);
			}
			catch(Exception er)
			{
				Console.WriteLine(er.ToString());
				throw(new SerialCommunicationException("Port Hatası"));
			}
		}
		/// <summary>
		/// Opens the device and closes it again right away. Any exception is reported as
		/// unavailable.
		/// </summary>
		public bool IsDeviceAvailable
		{
			get
			{
				try
				{
					FTDI.FT_STATUS ftStatus = port.OpenBySerialNumber(commSettings.DeviceSerialNumber);
					if(port == null)
					{
						return false;
					}
					if ( ftStatus== FTDI.FT_STATUS.FT_OK )
					{
						port.Close();
						return true;
					}
					port.Close();
					return false;
				}
				catch(Exception er)
				{
					Console.WriteLine(er.ToString());
					return false;				
				}
			}
		}
		/// <summary>
		/// Null entries in the list are skipped.
		/// </summary>
		private bool IsDeviceExistsInList(FTDI.FT_DEVICE_INFO_NODE[] deviceList, string deviceSerial)
		{
			for (int i = 0; i < deviceList.Length; i++)
			{
				FTDI.FT_DEVICE_INFO_NODE node = deviceList[i];
				if (node != null)
				{
					if (node.SerialNumber == deviceSerial)
					{
						return true;
					}
				}

			}
			return false;
		}

		public  void Close()
		{
			FTDI.FT_STATUS ftStatus = port.Close();
			if ( ftStatus!= FTDI.FT_STATUS.FT_OK )
			{
				throw(new Exception("Port Close Error"));
			}
		}
		public  void Send(byte[] giden)
		{	
			uint numberOfBytes=0;
			FTDI.FT_STATUS ftStatus = port.Write(giden, giden.Length, ref numberOfBytes);
			if ( ftStatus!= FTDI.FT_STATUS.FT_OK )
			{
				throw(new Exception("Port Write Error"));
			}
		}
		/// <summary>
		/// The returned buffer is always numOfBytes long. Bytes that do not arrive before the read
		/// timeout stay zero.
		/// </summary>
		public byte[] Receive(byte numOfBytes)
		{
			UInt32 numberOfBytes=0;
			byte [] incomingData = new byte[numOfBytes];
			FTDI.FT_STATUS ftStatus = port.Read(incomingData, (uint)incomingData.Length, ref numberOfBytes);
			if ( ftStatus!= FTDI.FT_STATUS.FT_OK )
			{
				throw(new Exception(ftStatus.ToString()));
			}
			return incomingData;
		}
		/// <summary>
		/// absent when the system lists no such port, else whether the adapter can be opened.
		/// </summary>
		public PortStatus IsPortAvailable(string portName)
		{
			if(Array.IndexOf(System.IO.Ports.SerialPort.GetPortNames(), portName) < 0)
			{
				return PortStatus.absent;
			}
			return IsDeviceAvailable ? PortStatus.available : PortStatus.unavailable;
		}
		public bool PortOpen 
		{
			get
			{
				return(port.IsOpen);
			}
		}
	}
}
