/*
 * Builds a table of device definitions keyed by device code when it is constructed, by
 * deserializing each file that FileReader lists. Files that throw or deserialize to null are
 * skipped. A second table maps each code to the file it came from. GetCreatedDevice returns the
 * result of Clone on the stored definition.
 */
using System;
using System.Collections;
using DevLib;
using UST100.Utilities;
using UST100.FileIO;

namespace UST100.DeviceInterface
{
    public class DeviceFactory
    {
        readonly Hashtable supportedDevices = new Hashtable();
        readonly Hashtable supportedDeviceFileNames = new Hashtable();
        #region Constructors
        public DeviceFactory()
        {
            detectSupportedDevicesFromFiles();
        }
        #endregion

        private void detectSupportedDevicesFromFiles()
        {
            FileReader fileReader = new FileReader();
            // This local array hides the field of the same name; AddSupportedDevice still writes
            // to the field.
            string[] supportedDeviceFileNames = fileReader.GetDeviceFileNames();
            foreach (string deviceFileName in supportedDeviceFileNames)
            {
                Device d = null;
                try
                {
                    // A file that fails to load is skipped; the definitions listed after it still
                    // load.
                    d = (Device)IOHelper.DeSerializeFromFile(deviceFileName);
                    if (d != null)
                    {
                        AddSupportedDevice(deviceFileName, d);
                    }

                }
                catch (Exception ex)
                {
                    Console.WriteLine (ex.ToString());
                    continue;
                }
            }
        }
        
        void AddSupportedDevice(string fileName, Device device)
        {
            // Hashtable.Add throws on a duplicate key, so of two files sharing a device code the
            // second is skipped.
            supportedDevices.Add(device.Code, device);
            supportedDeviceFileNames.Add(device.Code, fileName);
        }

        public Device GetCreatedDevice(int deviceCode)
        {
           // An unknown code gives null from the Hashtable, the cast passes it through, and
           // calling Clone then throws NullReferenceException.
           return ((Device)supportedDevices[deviceCode]).Clone();
        }

        #region Accessors and Indexers
        public Hashtable SupportedDevices
        {
            get { return supportedDevices; }
        }

        #endregion
    }
}
