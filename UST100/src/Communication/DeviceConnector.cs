/*
 * Opens a Modbus RTU connection on the given serial port, asks the device at deviceAddress for its
 * model number and closes the connection again. Any exception is written to the console and gives
 * -1.
 */
using System;
using System.Windows.Forms;
using UST100.Communication.Errors;
using UST100.Communication.Settings;
using DevLib;


namespace UST100.Communication
{
    public class DeviceConnector
    {
        public static int GetDeviceIdentity(string comPort, Int32 baudRate, SerialCommunicationBase.Parity parity, byte deviceAddress)
        {          
            
            int retVal = -1;
            ModbusRTU comPrt = null;
            try
            {
                comPrt = new ModbusRTU();
                comPrt.OpenProtocol(new SerialConnectionSettings(comPort, baudRate, parity));
                retVal = comPrt.ReadDeviceModel(deviceAddress);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                retVal = -1;
            }
            finally
            {
                // Runs on success and on failure alike, so the protocol is closed before the
                // result is returned.
                comPrt.CloseProtocol();
            }
            return retVal; 
        }
       
    }
}
