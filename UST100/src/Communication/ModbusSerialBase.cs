using System;
using CommLib;

using UST100.Communication.Settings;
using System.Threading;
using System.IO.Ports;
using UST100.Messages;
using UST100.Settings;

namespace UST100.Communication
{
    /// <summary>
    /// MODBUS RTU Communication Class
    /// </summary>
    public abstract class ModbusSerialBase : ModbusBase
    {
        SerialCommunication sc;
        private CRCTool crc = new CRCTool();

        protected ModbusSerialBase() { }

        /// <summary>
        /// Integer division, so 9600 baud gives 3 and 38400 gives 0. A zero baud rate throws, and
        /// so does calling this before OpenProtocol.
        /// </summary>
        public int DelayTime()
        {
            return 28800 / sc.commSettings.BaudRate;
        }

        /// <summary>
        /// get Available Ports
        /// </summary>
        public static string[] AvailablePorts
        {
            get { return SerialPort.GetPortNames(); }
        }

        /// <summary>
        /// Serial Port connection is opened with given serial settings
        /// </summary>
        public void OpenProtocol(SerialConnectionSettings scs)
        {
            // Both overloads rebuild the CRC tool with the Modbus CRC-16 setting before opening
            // the port.
            crc = new CRCTool();
            crc.Init(CRCTool.CRCCode.CRC16_MODBUS);
            sc = new SerialCommunication();
            sc.commSettings = scs;
            sc.Open();
        }

        /// <summary>
        /// Opens with the stored program settings: eight data bits, one stop bit and no software or
        /// hardware flow control.
        /// </summary>
        public void OpenProtocol()
        {
            crc = new CRCTool();
            crc.Init(CRCTool.CRCCode.CRC16_MODBUS);
            sc = new SerialCommunication();
            SerialConnectionSettings serialParams = new SerialConnectionSettings();
            serialParams.BaudRate = ProgramProperties.BaudRate;
            serialParams.DataBits = SerialCommunicationBase.DataBits.EIGHT;
            // Parity values outside 0-2 leave the settings object's own default in place.
            switch (ProgramProperties.Parity)
            {
                case 0: { serialParams.Parity = SerialCommunicationBase.Parity.NONE; break; }
                case 1: { serialParams.Parity = SerialCommunicationBase.Parity.ODD; break; }
                case 2: { serialParams.Parity = SerialCommunicationBase.Parity.EVEN; break; }
            }
            serialParams.PortName = ProgramProperties.CommPort;
            serialParams.StopBits = SerialCommunicationBase.StopBits.ONE;
            serialParams.TxFlowCTS = false;
            serialParams.TxFlowDSR = false;
            serialParams.TxFlowX = false;
            serialParams.TxWhenRxXoff = false;
            serialParams.RxGateDSR = false;
            serialParams.RxFlowX = false;
            serialParams.RTS = SerialCommunicationBase.HSOutput.none;
            serialParams.DTR = SerialCommunicationBase.HSOutput.online;
            serialParams.RxQueue = 1024;
            serialParams.TxQueue = 1024;
            sc.commSettings = serialParams;
            sc.Open();
        }

        public SerialCommunicationBase.PortStatus PortAvailabilityStatus
        {
            get { return sc.IsPortAvailable(sc.commSettings.PortName); }
        }

        /// <summary>
        /// Exact, case-sensitive match against the port names the system reports at call time.
        /// OpenProtocol must have been called first.
        /// </summary>
        public bool PortAvailable()
        {
            string[] sPorts = SerialPort.GetPortNames();
            for (int i = 0; i < sPorts.Length; i++)
            {
                if (sPorts[i] == sc.commSettings.PortName)
                    return true;
            }
            return false;
        }

        public bool portExists()
        {
            return sc.IsPortAvailable(sc.commSettings.PortName) != SerialCommunicationBase.PortStatus.absent;
        }

        public void CloseProtocol()
        {
            // Throws if called before OpenProtocol, because the connection object is only created
            // there.
            sc.Close();
        }

        public bool PortOpen
        {
            get { return sc.PortOpen; }
        }
        public void Kes()
        {
            sc.iletisimiKes();
        }
        /// <summary>
        /// Reads adjacent group of Input Registers. Values are returned
        /// </summary>
        /// <param name="deviceAddress">0-255, if RTU=0 then TCPIP(MBAP)=255</param>        /// <param name="startingAddress">0-65535, first register address</param> 
		/// <param name="numOfRegisters">1-125, number of adjacenf registers</param>
        /// <exception cref="FormatException">if input parameter invalid</exception>
        /// <exception cref="ArgumentOutOfRangeException">if input parameter invalid</exception>
        /// <exception cref="InvalidOperationException">if port is not open</exception>
        /// <exception cref="Exception">if response is invalid</exception>
        public short[] ReadMultipleInputRegisters(byte deviceAddress, ushort startingAddress, ushort numOfRegisters)
        {
            // The expected reply length is cast to a byte. 10 registers need 25 bytes and 125 need
            // 255, but 126 would wrap to 1, so the count must stay within 1-125.
            ReadInputRegistersRequest mObjRequest = new ReadInputRegistersRequest(deviceAddress, startingAddress, numOfRegisters);
            // A fixed 5 ms pause follows every send, whatever the baud rate.
            sc.Send(mObjRequest.Packet);

            //      wait for response
            System.Threading.Thread.Sleep(5);

            //		set ExpectedLength; 5 = adr(1)+foncCode(1)+byte count(1)+CRC(2), numOfReg is all ushort
            ReadInputRegistersResponse mObjResponse = new ReadInputRegistersResponse(sc.Receive((byte)(5 + (numOfRegisters * 2))));

            //		validate Response
            if (!mObjResponse.IsValidForRequest(mObjRequest))
            {
                // Any invalid response reaches the caller as a plain Exception carrying the
                // response's message.
                throw new Exception(mObjResponse.ErrorMessage);
            }
            return mObjResponse.Data;
        }

        /// <summary>
        /// Reads adjacent group of Holding Registers. Values are returned
        /// </summary>
        /// <param name="deviceAddress">0-255, if RTU=0 then TCPIP(MBAP)=255</param>        /// <param name="startingAddress">0-65535, first register address</param> 
		/// <param name="numOfRegisters">1-125, number of adjacenf registers</param>
        /// <exception cref="FormatException">if input parameter invalid</exception>
        /// <exception cref="ArgumentOutOfRangeException">if input parameter invalid</exception>
        /// <exception cref="InvalidOperationException">if port is not open</exception>
        /// <exception cref="Exception">if response is invalid</exception>
        public short[] ReadMultipleHoldingRegisters(byte deviceAddress, ushort startingAddress, ushort numOfRegisters)
        {
            // Same length rule as the input read: at most 125 registers, or the byte cast wraps.
            ReadHoldingRegistersRequest mObjRequest = new ReadHoldingRegistersRequest(deviceAddress, startingAddress, numOfRegisters);
            sc.Send(mObjRequest.Packet);


            //      wait for response
            System.Threading.Thread.Sleep(5);

            //		set ExpectedLength; 5 = adr(1)+foncCode(1)+byte count(1)+CRC(2), numOfReg is all ushort
            ReadHoldingRegistersResponse mObjResponse = new ReadHoldingRegistersResponse(sc.Receive((byte)(5 + (numOfRegisters * 2))));

            //        validate Response
            if (!mObjResponse.IsValidForRequest(mObjRequest))
            {
                throw new Exception(mObjResponse.ErrorMessage);
            }
            return mObjResponse.Data;
        }

        public void WriteSingleRegister(byte deviceAddress, ushort outputAddress, short outputValue)
        {
            // The reply to a single-register write is a fixed 8 bytes: address, function code,
            // register address, value and CRC.
            WriteSingleRegisterRequest mObjRequest = new WriteSingleRegisterRequest(deviceAddress, outputAddress, outputValue);
            sc.Send(mObjRequest.Packet);
            
            //      wait for response
            System.Threading.Thread.Sleep(5);

            WriteSingleRegisterResponse mObjResponse = new WriteSingleRegisterResponse(sc.Receive(8));

            //        validate Response
            if (!mObjResponse.IsValidForRequest(mObjRequest))
            {
                throw new Exception(mObjResponse.ErrorMessage);
            }
        }
        
        public short ReadDeviceModel(byte deviceAddress)
        {
            // The expected response length is fixed at 6 bytes.
            ReadDeviceModelRequest mObjRequest = new ReadDeviceModelRequest(deviceAddress);
            sc.Send(mObjRequest.Packet);
            
            //      wait for response
            System.Threading.Thread.Sleep(5);

            ReadDeviceModelResponse mObjResponse = new ReadDeviceModelResponse(sc.Receive(6));

            //        validate Response
            if (!mObjResponse.IsValidForRequest(mObjRequest))
            {
                // Unlike the other calls, this throws a fixed message instead of the response's
                // error text.
                throw new Exception("cihaz modelini okumada hata");
            }
            return mObjResponse.DataShort;
        }
    }
}
