using System;
using CommLib;
using CommLib.Settings;

namespace CommLibExample
{
	/// <summary>
	/// Talks to unit 1 behind the FTDI adapter with the serial number given:
	/// CommLibExample.exe [serial number] [port name]
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			string serial = args.Length > 0 ? args[0] : "FTB6SPL3";
			string port = args.Length > 1 ? args[1] : "COM3";

			Console.WriteLine("Device identity: " + DeviceConnector.GetDeviceIdentity(port, 38400, SerialCommunicationBase.Parity.NONE, 1, serial));

			ModbusRTU rtu = new ModbusRTU();
			SerialConnectionSettings settings = new SerialConnectionSettings(port, 38400, SerialCommunicationBase.Parity.NONE);
			settings.DeviceSerialNumber = serial;
			rtu.OpenProtocol(settings);
			try
			{
				short[] registers = rtu.ReadMultipleHoldingRegisters(1, 0, 10);
				Console.WriteLine("Holding registers 0-9: " + string.Join(" ", registers));
				rtu.WriteSingleRegister(1, 13, 1234);
				Console.WriteLine("Register 13 after writing 1234: " + rtu.ReadMultipleHoldingRegisters(1, 13, 1)[0]);
				bool[] coils = rtu.ReadCoils(1, 19 * 16, 16);
				Console.Write("Coils 304-319 (bits of register 19): ");
				for (int i = 0; i < 16; i++)
				{
					Console.Write(coils[i] ? "1" : "0");
				}
				Console.WriteLine();
			}
			finally
			{
				CommunicationStatus status = rtu.CommStatus;
				Console.WriteLine("Sent: " + status.NumberOfMessagesSent + ", received: " + status.NumberOfMessagesReceived
					+ ", receive errors: " + status.NumberOfReceiveErrors);
				rtu.CloseProtocol();
				rtu.Dispose();
			}
		}
	}
}
