/*
 * Lists device definition files. GetDeviceFileNames rescans the folder named by PathInformation on
 * every call and keeps the full paths of files whose extension matches DeviceDataFileExtension. It
 * returns null, not an empty array, when the folder is missing.
 */
using System.Collections.Generic;
using System.Collections;
using System.IO;
using UST100.DeviceInterface;
using UST100.Utilities;

namespace UST100.FileIO
{
    /// <summary>
    /// Lists device definition files.
    /// </summary>
    public class FileReader
    {
        private readonly List<string> deviceFileNames = new List<string>();

        public string[] GetDeviceFileNames()
        {
            if(!detectSupportedDevices())
                return null;

            return deviceFileNames.ToArray();
        }

        private bool detectSupportedDevices()
        {
            string path = PathInformation.DeviceDataFilePath;
            // The list is cleared before each scan so repeated calls don't pile up duplicate
            // paths.
            deviceFileNames.Clear();
            if (!Directory.Exists(path))
                return false;
            // Directory.GetFiles without a pattern lists only the folder's own files, not
            // subfolders.
            string[] files = Directory.GetFiles(path);
            foreach (string file in files)
            {
                FileInfo fi = new FileInfo(file);
                // FileInfo.Extension includes the leading dot, and == is a case-sensitive match.
                if (fi.Extension == PathInformation.DeviceDataFileExtension)
                    deviceFileNames.Add(file);
            }
            return true;
        }

        /// <summary>
        /// Does the same scan for any folder and extension, but adds to the caller's collection
        /// without clearing it.
        /// </summary>
        private static bool detectSupportedDevices(ICollection<string> spFileNames, string path, string ext)
        {
            if (!Directory.Exists(path))
                return false;
            string[] files = Directory.GetFiles(path);
            foreach (string file in files)
            {
                FileInfo fi = new FileInfo(file);
                if (fi.Extension == ext)
                    spFileNames.Add(file);
            }
            return true;
        }
    }
}
