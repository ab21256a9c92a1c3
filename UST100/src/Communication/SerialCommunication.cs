/*
 * Drives a Win32 serial port handle. Open builds the device path from commSettings, opens the
 * handle and applies queue sizes, line settings and fixed 150 ms read and write timeouts. Send and
 * Receive each make one synchronous WriteFile or ReadFile call on that handle, and Close cancels
 * pending I/O and releases it. commSettings must be set before Open, and Open must succeed before
 * Send, Receive, PurgeCommunication or iletisimiKes are used. When a transfer fails, the port
 * error state is cleared, the configured port is probed, the buffers are purged and a
 * SerialCommunicationError is raised.
 */
using System;
using System.Runtime.InteropServices;
using UST100.Communication.Errors;
using UST100.Communication.Settings;
using CommLib.Errors;

namespace UST100.Communication
{
    internal class SerialCommunication : SerialCommunicationBase, IDisposable
	{
		#region SerialCommunication Fields
		private IntPtr hPort;
		public SerialConnectionSettings commSettings;
		private bool portOpen = false;
		#endregion

		#region Dispose Instance
		private bool disposed = false;
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this); 
		}

		/// <summary>
		/// Releasing only drops the commSettings reference; the port handle is closed by Close, not
		/// here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					commSettings = null;
				}
				disposed = true;
			}
		}

		~SerialCommunication()
		{
			Dispose(false);
		}
		#endregion
        #region Helpers
        /// <summary>
        /// Turns a port name into a Win32 device path: a trailing colon is dropped and, unless the
        /// name already starts with a backslash, the \\.\ prefix is added. Example: "COM12:"
        /// becomes \\.\COM12.
        /// </summary>
        private static string AltName(string s)
		{
            if (s.EndsWith(":")) s = s.Substring(0, s.Length - 1);
            if (s.StartsWith(@"\")) return s;
            else return @"\\.\" + s;
		}



		/// <summary>
		/// Determines if port is available or not.
		/// </summary>
		/// <param name="s">Port name</param>
		/// <returns>Indicates status of port name.</returns>
		public PortStatus IsPortAvailable(string s)
		{
			// The name is tried as given, then in its AltName form. Access denied on either try
			// means another handle holds the port (unavailable), any other failure on both tries
			// means absent, and a successful open is closed at once.
			IntPtr port;
			port = NativeMethods.CreateFile(
				s,
				NativeMethods.GENERIC_READ | NativeMethods.GENERIC_WRITE,
				0,
				IntPtr.Zero,
				NativeMethods.OPEN_EXISTING,
				0x40000000,
				IntPtr.Zero);

			if (port == (IntPtr) NativeMethods.INVALID_HANDLE_VALUE)
			{
				if (Marshal.GetLastWin32Error() == NativeMethods.ERROR_ACCESS_DENIED)
				{
                    return PortStatus.unavailable;
				}

				port = NativeMethods.CreateFile(
					AltName( s ),
					NativeMethods.GENERIC_READ | NativeMethods.GENERIC_WRITE,
					0,
					IntPtr.Zero,
					NativeMethods.OPEN_EXISTING,
					0x40000000,
					IntPtr.Zero);

				if (port == (IntPtr) NativeMethods.INVALID_HANDLE_VALUE)
				{
					if (Marshal.GetLastWin32Error() == NativeMethods.ERROR_ACCESS_DENIED)
					{
						return PortStatus.unavailable;
					}
					return PortStatus.absent;
				}
			}
            
			NativeMethods.CloseHandle(port);
			return PortStatus.available;

		}
		#endregion
        #region Communication Related Methods
        public void Open()
        {
            if (portOpen) { throw new SerialCommunicationError("Port is already open"); }
            NativeMethods.DCB dcb = new NativeMethods.DCB();
            NativeMethods.COMMTIMEOUTS timeouts = new NativeMethods.COMMTIMEOUTS();
            SerialConnectionSettings settings = commSettings;
            string portName = settings.PortName;
            Int16 portNumber;
            // Takes the text after "COM" as the port number. Example: "COM12" splits into "" and
            // "12", 12 is above 9, so the path becomes \\.\COM12. A name without "COM" leaves one
            // split element and the index throws, and a non-numeric suffix makes ToInt16 throw.
            portNumber = System.Convert.ToInt16(portName.Split(new string[] {"COM"},StringSplitOptions.None)[1]);
            if (portNumber > 9)
            {
                portName = @"\\.\" + portName;
            }

            // Share mode 0 opens the port exclusively, so access denied here means another handle
            // already has it.
            hPort = NativeMethods.CreateFile(portName, 
                                   NativeMethods.GENERIC_READ | NativeMethods.GENERIC_WRITE,
                                   0,
                                   IntPtr.Zero,
                                   NativeMethods.OPEN_EXISTING,
                                   0,
                                   IntPtr.Zero);
            
            if (hPort.ToInt32() == NativeMethods.INVALID_HANDLE_VALUE)
            {
                if (Marshal.GetLastWin32Error() == NativeMethods.ERROR_ACCESS_DENIED)
                {
                    throw new SerialCommunicationError(string.Format ("Port could not be opened."));
                } throw new SerialCommunicationError( "Port error");
            }
            // Set as soon as the handle is valid, so even if a later setup step throws, a second
            // Open is refused until Close runs.
            portOpen = true;
            // Queue sizes are applied only when at least one is nonzero; with both zero, SetupComm
            // is not called and the driver keeps its current sizes.
            if (settings.RxQueue != 0 || settings.TxQueue != 0)
                if (!NativeMethods.SetupComm(hPort, (uint)settings.RxQueue, (uint)settings.TxQueue))
                    throw new SerialCommunicationError(@"Yanlış Kuyruk Ayarı");
            // The current DCB is read first so the fields not assigned below keep their present
            // values.
            if (!NativeMethods.GetCommState(hPort, ref dcb))
                throw new SerialCommunicationError("Communication state could not be retreived.");
            dcb.BaudRate = settings.BaudRate;
            dcb.ByteSize = (byte)settings.DataBits;
            dcb.Parity = (byte)settings.Parity;
            dcb.StopBits = (byte)settings.StopBits;
            dcb.init((settings.Parity == Parity.ODD || settings.Parity == Parity.EVEN), settings.TxFlowCTS, settings.TxFlowDSR, (int)settings.DTR, settings.RxGateDSR,
                        !settings.TxWhenRxXoff, settings.TxFlowX, settings.RxFlowX, (int)settings.RTS);
            if (!NativeMethods.SetCommState(hPort, ref dcb))
                throw new SerialCommunicationError(@"Yanlış kuyruk ayarı");
            if (!NativeMethods.GetCommTimeouts(hPort, out timeouts))
                throw new SerialCommunicationError("Timeout error");
            // With the interval and both multipliers at zero, each ReadFile or WriteFile call is
            // bounded by a flat 150 ms whatever the byte count, and a read that times out still
            // returns success with fewer bytes.
            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 150;
            timeouts.ReadTotalTimeoutMultiplier = 0;
            timeouts.WriteTotalTimeoutConstant = 150;
            timeouts.WriteTotalTimeoutMultiplier = 0;
            if (!NativeMethods.SetCommTimeouts(hPort, ref timeouts))
            {
                throw new SerialCommunicationError("Invalid timeout error.");
            }
            dcb.XoffChar = (byte)settings.XoffChar;
            dcb.XonChar = (byte)settings.XonChar;
        }

        public void Close()
		{
            // Both branches cancel pending I/O, close the handle and clear the flag, so Close acts
            // the same whether or not PortOpen is set.
            if (this.PortOpen)	
			{
				NativeMethods.CancelIo(hPort);
				NativeMethods.CloseHandle(hPort);
				portOpen = false;
			}
			else
			{
				NativeMethods.CancelIo(hPort);
				NativeMethods.CloseHandle(hPort);
				portOpen = false;
			}

		}
		#endregion

		#region Data Handling

        public unsafe void Send(byte[] giden)
        {
            // Every failure in this block, including the WriteFileError thrown inside it, lands in
            // the catch below, so callers see a SerialCommunicationError raised after the purge.
            try
            {
                    uint written;
                    bool retVal = false;
                    retVal = NativeMethods.WriteFile(hPort, giden, (uint)giden.Length, out written, null);

                    if (!retVal)
                    {
                        uint iError = 0;
                        // The error state is cleared and the program's configured port is probed,
                        // which only changes the message text; the catch below replaces that
                        // message in any case.
                        NativeMethods.ClearCommError(hPort, out iError, IntPtr.Zero);
                        if (IsPortAvailable(UST100.Settings.ProgramProperties.CommPort) != PortStatus.available)
                        {
                            throw new WriteFileError("Port error"); 
                        }
                        throw new WriteFileError("Send error");
                    }
            }
            catch
            {
                PurgeCommunication();
                throw new SerialCommunicationError("Write error");
            }   
         
        }


         public void PurgeCommunication()
        {
            // Called from the catch blocks of Send and Receive, so if the purge fails its own
            // error replaces theirs.
            if (!NativeMethods.PurgeComm(hPort, 0x0F))
                { throw new SerialCommunicationError("purge error"); }
        }

         public void iletisimiKes()
         {
             // SetCommBreak suspends transmission and holds the line in the break state.
             if (!NativeMethods.SetCommBreak(hPort)) { throw new SerialCommunicationError("comm break error"); }
         }
        /// <summary>
        /// Receives bytes from the port.
        /// </summary>
        /// <param name="numOfBytes">Number of bytes to be read from port.</param>
        /// <returns>Buffer read from port.</returns>
        public unsafe byte[] Receive(byte numOfBytes)
        {
            try
            {
                // numOfBytes is a byte, so one call reads at most 255 bytes.
                byte[] buffer = new byte[numOfBytes];
                uint read_count = 0;
                bool retVal = false;
                retVal = NativeMethods.ReadFile(hPort, buffer, numOfBytes, out read_count, null);

                if (!retVal)
                {
                    buffer = null;
                    uint iError = 0;
                    NativeMethods.ClearCommError(hPort, out iError, IntPtr.Zero);
                    if (IsPortAvailable(UST100.Settings.ProgramProperties.CommPort) != PortStatus.available)
                    {
                        throw new ReadFileError("Port error");
                    }
                    throw new ReadFileError("read error"); 
                }
                // The array always has numOfBytes elements; read_count is not checked, so bytes
                // that did not arrive before the timeout stay zero.
                return buffer;
            }
            catch 
            {
                PurgeCommunication();
                throw new SerialCommunicationError("read error");
            }
        }
		#endregion

        #region Accessors and Indexers
        public bool PortOpen
        {
            get { return portOpen; }
        }
        #endregion
	}
}
