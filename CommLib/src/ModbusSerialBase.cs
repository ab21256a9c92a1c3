using System;
using System.IO.Ports;

using CommLib.Settings;
using CommLib.Messages;
using CommLib.Errors;
using System.Threading;

namespace CommLib
{
	/// <summary>
	/// Modbus master over one serial link. Each call sends a request, waits PollTime when it is
	/// positive, reads a fixed-length reply, and checks that reply against the request before
	/// counting it as received.
	/// </summary>
	public class ModbusSerialBase: ModbusBase, IDisposable
	{
		private FtdCommunication sc;
		private readonly CommunicationStatus commStatus = new CommunicationStatus();
		public static string[] AvailablePorts
		{
			get
			{
				return(SerialPort.GetPortNames());
			}
		}
		/// <summary>
		/// Exceptions from opening are written to the console and not rethrown, so check PortOpen
		/// afterwards instead of relying on an exception.
		/// </summary>
		public void OpenProtocol(SerialConnectionSettings scs)
		{
			try
			{
				// sc is assigned before Open, so CloseProtocol and Dispose still have an object
				// when Open throws.
				sc = new FtdCommunication();
				sc.commSettings = scs;
				sc.Open();
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
			}
		}
		public SerialConnectionSettings ConnectionSettings
		{
			get
			{
				return(sc.commSettings);
			}
		}
		public bool PortAvailable()
		{
			return sc.IsDeviceAvailable;
		}
		public SerialCommunicationBase.PortStatus PortAvailable(SerialConnectionSettings sett)
		{
			return(sc.IsPortAvailable(sett.PortName));
		}

		/// <summary>
		/// Clean Up
		/// </summary>
		public void CloseProtocol()
		{
			sc.Close();
			sc.Dispose();		
		}

		public bool PortOpen
		{
			get
			{
				return(sc.PortOpen);
			}
		}

		/// <summary>
		/// Reads the status of digital output (coil) bits in a remote device and returns the inputs states.
		/// </summary>
		/// <param name="deviceAddress"> Broadcast messages are not allowed for this function.</param>
		/// <param name="startingAddress">Address of the first coil status to be read.</param>
		/// <param name="numOfBits">Number of consecutive coil status bits to read.</param>
		/// <returns>bool[]: Coil status (0 = OFF, 1 = ON) for the requested coils.</returns>
		public  bool[] ReadCoils(byte deviceAddress,ushort startingAddress,ushort numOfBits)
		{
			ReadCoilStatusRequest rcr = new ReadCoilStatusRequest(deviceAddress,startingAddress,numOfBits);
			sc.Send(rcr.Packet);
			commStatus.LastSentMessage=rcr;
			commStatus.NumberOfMessagesSent++;
			if(sc.commSettings.PollTime>0)
			{
				Thread.Sleep(sc.commSettings.PollTime);
			}
			
			// Reply size is 5 framing bytes (address, function, byte count, two CRC bytes) plus
			// one byte per eight coils, rounded up. For example, 10 coils gives 5 + 2 = 7. The
			// byte cast keeps only the low eight bits.
			ReadCoilStatusResponse rcs = new ReadCoilStatusResponse(sc.Receive((byte) (5+(numOfBits+7)/8)));
			if(!rcs.IsValidForRequest(rcr))
			{
				Console.WriteLine("Giden:"+rcr+"\nGelen:"+rcs);
				throw new ModbusException(rcs.ErrorMessage);
			}
			commStatus.LastReceivedMessage=rcs;
			commStatus.NumberOfMessagesReceived++;
			return rcs.Data;
		}

		/// <summary>
		/// Reads the binary contents of holding registers (4X references) in a remote device. The holding registers are addressed starting at 0.
		/// </summary>
		/// <param name="deviceAddress">Address of the remote device. Broadcast messages are not allowed for this function.</param>
		/// <param name="startingAddress">Address of the first register to be read.</param>
		/// <param name="numOfRegisters">Number of registers to be read. Can be 1 to 125.</param>
		/// <returns>short[]: Contents of the holding registers.</returns>
		public  short[]	ReadMultipleHoldingRegisters(byte deviceAddress,ushort startingAddress,ushort numOfRegisters)
		{
			ReadHoldingRegistersRequest rhr = new ReadHoldingRegistersRequest(deviceAddress,startingAddress,numOfRegisters);
			sc.Send(rhr.Packet);
			commStatus.LastSentMessage=rhr;
			commStatus.NumberOfMessagesSent++;
			if(sc.commSettings.PollTime>0)
			{
				Thread.Sleep(sc.commSettings.PollTime);
			}
			
			// Reply size is 5 framing bytes plus two per register, so 3 registers gives 11 bytes.
			ReadHoldingRegistersResponse rhrr = new ReadHoldingRegistersResponse(sc.Receive((byte) (5+2*numOfRegisters)));
			if(!rhrr.IsValidForRequest(rhr))
			{
				Console.WriteLine("PORT"+sc.commSettings.PortName + " Giden:"+rhr+"\nGelen:"+rhrr);
				commStatus.NumberOfReceiveErrors++;
				throw new ModbusException(rhrr.ErrorMessage);
			}
			commStatus.LastReceivedMessage=rhrr;
			commStatus.NumberOfMessagesReceived++;
			return(rhrr.Data);
		}

		public  void WriteSingleRegister(byte deviceAddress,ushort outputAddress,short outputValue)
		{
			WriteSingleRegisterRequest wsrr = new WriteSingleRegisterRequest(deviceAddress,outputAddress,outputValue);
			sc.Send(wsrr.Packet);
			commStatus.LastSentMessage=wsrr;
			commStatus.NumberOfMessagesSent++;
			if(sc.commSettings.PollTime>0)
			{
				Thread.Sleep(sc.commSettings.PollTime);
			}

			// An echo reply is always 8 bytes: address, function, two address bytes, two value
			// bytes and two CRC bytes.
			WriteSingleRegisterResponse wsrs = new WriteSingleRegisterResponse(sc.Receive(8));
			if(!wsrs.IsValidForRequest(wsrr))
			{
				Console.WriteLine("Giden:"+wsrr+"\nGelen:"+wsrs);
				throw new ModbusException(wsrs.ErrorMessage);
			}
		}

		public	short ReadDeviceModel(byte deviceAddress)
		{
			ReadDeviceModelRequest rdmr =new ReadDeviceModelRequest(deviceAddress);
			sc.Send(rdmr.Packet);
			// This read uses a fixed 5 ms pause rather than PollTime.
			Thread.Sleep(5);
			ReadDeviceModelResponse rdmrs = new ReadDeviceModelResponse(sc.Receive(6));
			// This check looks only at the function code and the length.
			if(!rdmrs.IsValidForRequest())
			{
				Console.WriteLine("Giden:"+rdmr+"\nGelen:"+rdmrs);
				throw new ModbusException("cihaz modelini okumada hata");
			}
			return rdmrs.DataShort;
		}
		public CommunicationStatus CommStatus
		{
			get
			{
				return commStatus;
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Hides any Dispose in ModbusBase and releases sc without closing it first.
		/// </summary>
		public new void Dispose()
		{
			Dispose(true);
			// Take yourself off the Finalization queue 
			// to prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}

		new private void Dispose(bool disposing)
		{
			if (disposing) 
			{
				sc.Dispose();
			}
		}
		#endregion
	}
}
