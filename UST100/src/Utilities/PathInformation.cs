using UST100.Settings;

namespace UST100.Utilities
{
    /// <summary>
    /// Where the device definition files are and how they are named.
    /// </summary>
    public static class PathInformation
    {
        public static string DeviceDataFilePath
        {
            get { return ProgramProperties.DeviceDataFilePath; }
        }

        public static string DeviceDataFileExtension
        {
            get { return ".dev"; }
        }
    }
}
