using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace UST100.DeviceInterface
{
    public class UsbConnector
    {
        /// <summary>
        /// Members rely on implicit numbering from zero, which must stay in step with the D2XX
        /// return codes.
        /// </summary>
        private enum FT_STATUS : int
        {
            FT_OK = 0,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
            FT_INSUFFICIENT_RESOURCES,
            FT_INVALID_PARAMETER,
            FT_INVALID_BAUD_RATE,
            FT_DEVICE_NOT_OPENED_FOR_ERASE,
            FT_DEVICE_NOT_OPENED_FOR_WRITE,
            FT_FAILED_TO_WRITE_DEVICE,
            FT_EEPROM_READ_FAILED,
            FT_EEPROM_WRITE_FAILED,
            FT_EEPROM_ERASE_FAILED,
            FT_EEPROM_NOT_PRESENT,
            FT_EEPROM_NOT_PROGRAMMED,
            FT_INVALID_ARGS,
            FT_OTHER_ERROR
        };

        private enum FTID_STATUS : int
        {
            FTID_SUCCESS = 0x0,
            FTID_INVALID_HANDLE,
            FTID_DEVICE_NOT_FOUND,
            FTID_DEVICE_NOT_OPENED,
            FTID_IO_ERROR,
            FTID_INSUFFICIENT_RESOURCES,
            FT_INVALID_PARAMETER,
            FTID_INVALID_PARAMETER,
            /// <summary>
            /// Values jump to 0x14 here, so later members continue from 0x15.
            /// </summary>
            FTID_BUFFER_SIZE_TOO_SMALL = 0x14,
            FTID_PASSED_NULL_POINTER,
            FTID_INVALID_LANGUAGE_CODE,
            FTID_INVALID_RHANDLE,
            FTID_INVALID_STATUS_CODE = 0xFF
        };

        // Baud rates
        public const UInt32 FT_BAUD_300 = 300;
        public const UInt32 FT_BAUD_600 = 600;
        public const UInt32 FT_BAUD_1200 = 1200;
        public const UInt32 FT_BAUD_2400 = 2400;
        public const UInt32 FT_BAUD_4800 = 4800;
        public const UInt32 FT_BAUD_9600 = 9600;
        public const UInt32 FT_BAUD_14400 = 14400;
        public const UInt32 FT_BAUD_19200 = 19200;
        public const UInt32 FT_BAUD_38400 = 38400;
        public const UInt32 FT_BAUD_57600 = 57600;
        public const UInt32 FT_BAUD_115200 = 115200;
        public const UInt32 FT_BAUD_230400 = 230400;
        public const UInt32 FT_BAUD_460800 = 460800;
        public const UInt32 FT_BAUD_921600 = 921600;
        // Need for FT_ListDevices
        public const UInt32 FT_LIST_NUMBER_ONLY = 0x80000000;
        public const UInt32 FT_LIST_BY_INDEX = 0x40000000;
        public const UInt32 FT_LIST_ALL = 0x20000000;
        // Need for FT_OpenEx
        public const UInt32 FT_OPEN_BY_SERIAL_NUMBER = 0x00000001;
        public const UInt32 FT_OPEN_BY_DESCRIPTION = 0x00000002;
        // Word Lengths
        public const byte FT_BITS_8 = 8;
        public const byte FT_BITS_7 = 7;
        public const byte FT_BITS_6 = 6;
        public const byte FT_BITS_5 = 5;
        // Stop Bits
        public const byte FT_STOP_BITS_1 = 0x00;
        public const byte FT_STOP_BITS_1_5 = 0x01;
        public const byte FT_STOP_BITS_2 = 0x02;
        // Parity
        public const byte FT_PARITY_NONE = 0x00;
        public const byte FT_PARITY_ODD = 0x01;
        public const byte FT_PARITY_EVEN = 0x02;
        public const byte FT_PARITY_MARK = 0x03;
        public const byte FT_PARITY_SPACE = 0x04;
        // Flow control
        public const ushort FT_FLOW_NONE = 0x0000;
        public const ushort FT_FLOW_RTS_CTS = 0x0100;
        public const ushort FT_FLOW_DTR_DSR = 0x0200;
        public const ushort FT_FLOW_XON_XOFF = 0x0400;
        // Purge RX and TX buffers
        public const byte FT_PURGE_RX = 1;
        public const byte FT_PURGE_TX = 2;
        // Events
        public const UInt32 FT_EVENT_RXCHAR = 1;
        public const UInt32 FT_EVENT_MODEM_STATUS = 2;

    //
    /***********************************************************************************/
    //
        [DllImport("FTD2XX.dll", EntryPoint = "FT_ListDevices")]
        unsafe static private extern FT_STATUS FT_ListDevices( 
                                        ref UInt32 pvArg1, 
                                        void* pvArg2, 
                                        UInt32 dwFlags );

        [DllImport("FTD2XX.dll", EntryPoint = "FT_Open")]
        static private extern FT_STATUS FT_Open( 
                                        UInt32 uiPort, 
                                        ref UInt32 ftHandle );

        [DllImport("FTD2XX.dll", EntryPoint = "FT_Close")]
        static private extern FT_STATUS FT_Close( 
                                        UInt32 ftHandle ); 

        [DllImport("FTD2XX.dll", EntryPoint = "FT_EE_UASize")]
        static private extern FT_STATUS FT_EE_UASize( 
                                        UInt32 ftHandle, 
                                        ref UInt32 size );

        [DllImport("FTD2XX.dll", EntryPoint = "FT_EE_UARead")]
        unsafe static private extern FT_STATUS FT_EE_UARead( 
                                        UInt32 ftHandle, 
                                        byte* readBuffer,
                                        UInt32 bufferSize, 
                                        ref UInt32 readSize );

        [DllImport("FTD2XX.dll", EntryPoint = "FT_EE_ReadEx")]
        unsafe static private extern FT_STATUS FT_EE_ReadEx(
                                        UInt32 ftHandle,
                                        ft_program_data* prData,
                                        byte* man,
                                        byte* manId,
                                        byte* desc,
                                        byte* serialNum);

        [DllImport("FTChipId.dll", EntryPoint = "FTID_GetNumDevices")]
        static private extern FTID_STATUS FTID_GetNumDevices(ref UInt32 numOfDev);

        [DllImport("FTChipId.dll", EntryPoint = "FTID_GetDeviceChipID")]
        static private extern FTID_STATUS FTID_GetDeviceChipID(UInt32 devIndex, ref UInt32 buffer);

        [DllImport("FTChipId.dll", EntryPoint = "FTID_GetChipIDFromHandle")]
        static private extern FTID_STATUS FTID_GetChipIDFromHandle(UInt32 ftHandle, ref UInt32 buffer);

    //
    /***********************************************************************************/
    //
        List<DeviceStructure> deviceList = new List<DeviceStructure>();

        /// <summary>
        /// Sequential layout is passed by pointer to FT_EE_ReadEx, so field order and sizes must
        /// match the native structure exactly.
        /// </summary>
        private struct ft_program_data
        {            
            public uint Signature1;
            public uint Signature2;
            public uint Version;	// EEPROM structure version
            public short VendorId;	// 0x0403
            public short ProductId;	// 0x6001
            /// <summary>
            /// These pointers are left unset here; the strings arrive through the separate buffer
            /// arguments of FT_EE_ReadEx.
            /// </summary>
            unsafe public byte* Manufacturer;
            unsafe public byte* ManufacturerId;
            unsafe public byte* Description;
            unsafe public byte* SerialNumber;
            public short MaxPower;
            public short PnP;
            public short SelfPowered;
            public short RemoteWakeup;
            // Rev4 extensions
            public byte Rev4;               // non-zero if Rev4 chip, zero otherwise
            public byte IsoIn;              // non-zero if in endpoint is isochronous
            public byte IsoOut;             // non-zero if out endpoint is isochronous
            public byte PullDownEnable;     // non-zero if pull down enabled
            public byte SerNumEnable;       // non-zero if serial number to be used
            public byte USBVersionEnable;   // non-zero if chip uses USBVersion
            public short  USBVersion;        // BCD (0x0200 => USB2)
                                            // Rev 5 (FT2232) extensions
            public byte Rev5;               // non-zero if Rev5 chip, zero otherwise
            public byte IsoInA;             // non-zero if in endpoint is isochronous
            public byte IsoInB;             // non-zero if in endpoint is isochronous
            public byte IsoOutA;            // non-zero if out endpoint is isochronous
            public byte IsoOutB;            // non-zero if out endpoint is isochronous
            public byte PullDownEnable5;    // non-zero if pull down enabled
            public byte SerNumEnable5;      // non-zero if serial number to be used
            public byte USBVersionEnable5;  // non-zero if chip uses USBVersion
            public short USBVersion5;       // BCD (0x0200 => USB2)
            public byte AIsHighCurrent;     // non-zero if interface is high current
            public byte BIsHighCurrent;     // non-zero if interface is high current
            public byte IFAIsFifo;          // non-zero if interface is 245 FIFO
            public byte IFAIsFifoTar;       // non-zero if interface is 245 FIFO CPU target
            public byte IFAIsFastSer;       // non-zero if interface is Fast serial
            public byte AIsVCP;             // non-zero if interface is to use VCP drivers
            public byte IFBIsFifo;          // non-zero if interface is 245 FIFO
            public byte IFBIsFifoTar;       // non-zero if interface is 245 FIFO CPU target
            public byte IFBIsFastSer;       // non-zero if interface is Fast serial
            public byte BIsVCP;             // non-zero if interface is to use VCP drivers
                                            // Rev 6 (FT232R) extensions
            public byte UseExtOsc;          // Non-zero if using external oscillator
            public byte HighDriveIOs;       // Non-zero if using high drive IOs
            public byte EndpointSize;       // Endpoint size
            public byte PullDownEnableR;    // non-zero if pull down enabled
            public byte SerNumEnableR;      // non-zero if serial number to be used
            public byte InvertTXD;          // non-zero if invert TXD
            public byte InvertRXD;          // non-zero if invert RXD
            public byte InvertRTS;          // non-zero if invert RTS
            public byte InvertCTS;          // non-zero if invert CTS
            public byte InvertDTR;          // non-zero if invert DTR
            public byte InvertDSR;          // non-zero if invert DSR
            public byte InvertDCD;          // non-zero if invert DCD
            public byte InvertRI;           // non-zero if invert RI
            public byte Cbus0;              // Cbus Mux control
            public byte Cbus1;              // Cbus Mux control
            public byte Cbus2;              // Cbus Mux control
            public byte Cbus3;              // Cbus Mux control
            public byte Cbus4;              // Cbus Mux control
            public byte RIsVCP;             // non-zero if using VCP drivers
        }   
        
    //
    /***********************************************************************************/
    //
      
        unsafe internal List<DeviceStructure> GetAllDevices()
        {
            
            FT_STATUS ftStatus;
            
            UInt32 numDevs = 0;
            // Each scan lists the devices found now, not those of earlier scans.
            deviceList.Clear();
                                               
                // A failing count call yields an empty list instead of an exception.
                ftStatus = FT_ListDevices(ref numDevs, null, UsbConnector.FT_LIST_NUMBER_ONLY);            
                if (ftStatus != FT_STATUS.FT_OK)
                    Console.WriteLine("number of devices error occured");
                else
                {
                    for (uint i = 0; i < numDevs; i++)
                    {
                        DeviceStructure device = new DeviceStructure();
                        UInt32 ftHandle = 0;
                        ftStatus = FT_Open(i, ref ftHandle);
                        if (ftStatus != FT_STATUS.FT_OK)
                        {
                            Console.WriteLine("FT open failed");
                            // Devices that cannot be opened stay listed as unavailable with no
                            // data, so list positions do not match driver indices.
                            device.Available = false;
                            deviceList.Add(device);
                            continue;
                        }
                        
                    
                        ft_program_data ftData = new ft_program_data();
                        ft_program_data* pftd = &ftData;
                        // Each string buffer is 32 bytes; the driver must not write longer strings
                        // into them.
                        byte[] manu = new byte[32], manuID = new byte[32], desc = new byte[32], sern = new byte[32];

                        fixed (byte* pman = manu, pmanId = manuID, pdes = desc, psern = sern)
                        {
                            ftStatus = FT_EE_ReadEx(ftHandle, pftd, pman, pmanId, pdes, psern);
                        }
                        if (ftStatus != FT_STATUS.FT_OK)
                        {
                            Console.WriteLine("read data failed");
                            FT_Close(ftHandle);
                            continue;
                        }
                        string address = System.Text.Encoding.ASCII.GetString(desc);
                        // Only descriptions beginning with CA02, matched case-insensitively, are
                        // listed; other adapters are closed and skipped silently.
                        if (!address.StartsWith("CA02",true,new System.Globalization.CultureInfo("tr-TR")))
                        {
                            FT_Close(ftHandle);
                            continue;
                        }


                        device.ChipSerialNumber = System.Text.Encoding.ASCII.GetString(sern).TrimEnd(new char[] { '\0' });

                        // The size is checked for success but not used; the read below always asks
                        // for 10 bytes.
                        UInt32 size = 0;
                        ftStatus = FT_EE_UASize(ftHandle, ref size);
                        if (ftStatus != FT_STATUS.FT_OK)
                        {
                            FT_Close(ftHandle);
                            continue;//read user area size error
                        }

                        UInt32 bytesRead=0;
                        // User area layout: serial number in bytes 0–3, program code in 4–5,
                        // licence number in 6–9, each little-endian as read by BitConverter.
                        byte[] buff= new byte[10];
                        
                        fixed (byte* pbuff = buff)
                        {
                            ftStatus = FT_EE_UARead(ftHandle, pbuff, 10, ref bytesRead);
                            
                        }

                        // A failed user-area read drops the device from the list without a
                        // message, yet the handle is still closed below.
                        if (ftStatus == FT_STATUS.FT_OK)
                        {
                            byte[] t_SerialNo = new byte[4],
                                t_LisansNo = new byte[4],                            
                                t_ProgramCdMc=new byte[2];

                            Array.Copy(buff, 0, t_SerialNo, 0, 4);
                            Array.Copy(buff, 4, t_ProgramCdMc, 0, 2);
                            Array.Copy(buff, 6, t_LisansNo, 0, 4);                        
                            device.Uretici = System.Text.Encoding.ASCII.GetString(manu);
                            device.Uretici = device.Uretici.TrimEnd(new char[] { '\0' });            
                            device.CihazSeriNo = BitConverter.ToUInt32(t_SerialNo, 0);
                            device.ProgramKodu = BitConverter.ToUInt16(t_ProgramCdMc, 0);
                            device.LisansKodu = BitConverter.ToUInt32(t_LisansNo, 0);                        
                            device.CihazIndex = i;
                            device.Available = true;
                            deviceList.Add(device);
                        }

                        ftStatus = FT_Close(ftHandle);
                        if (ftStatus != FT_STATUS.FT_OK)
                            Console.WriteLine("close status error occured");
                        
                    }
                    
                }
            
                

                return deviceList;
        }
    }        
}
