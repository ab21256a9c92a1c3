using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace UST100.Settings
{
    public static class ProgramProperties
    {
        /// <summary>
        /// The port name starts as null until it is set.
        /// </summary>
        private static string commPort;
        private static int baudRate = 38400;
        /// <summary>
        /// OpenProtocol maps 0 to none, 1 to odd and 2 to even; it does not map other values.
        /// </summary>
        private static int parity = 0;
        private static int mesajAraligi = 0;
        private static int beklemeSuresi = 50;
        private static int cihazAdresi   = 1;
        /// <summary>
        /// Folder under the start-up directory, with no trailing separator.
        /// </summary>
        private static string deviceDataFilePath = Application.StartupPath + "\\device";
        private static string userInterfaceLanguage = "English";
        /// <summary>
        /// Captured once when the class is first used, so later culture changes are not picked up;
        /// there is no setter.
        /// </summary>
        private static NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
        private static DataTable programDictionary = new DataTable();

        public static string changeLanguage(string sText)
        {
            return null;
        }


        public static string CommPort
        {
            get { return commPort; }
            set { commPort = value; }
        }

        /// <summary>
        /// get or set the Baudrate of the serial port communication to be used on the protocol
        /// </summary>
        public static int BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        /// <summary>
        /// get or set the Parity of the serial port communication to be used on the protocol
        /// </summary>
        public static int Parity
        {
            get { return parity; }
            set { parity = value; }
        }

        public static int MesajAraligi
        {
            get { return mesajAraligi; }
            set { mesajAraligi = value; }
        }

        public static int BeklemeSuresi
        {
            get { return beklemeSuresi; }
            set { beklemeSuresi = value; }
        }

        public static int CihazAdresi
        {
            get { return cihazAdresi; }
            set { cihazAdresi = value; }
        }

        /// <summary>
        /// get or set the Language of the user interface
        /// </summary>
        public static string UserInterfaceLanguage
        {
            get { return userInterfaceLanguage; }
            set { userInterfaceLanguage = value; }
        }

        /// <summary>
        /// get or set the custom multilanguage dictionary
        /// </summary>
        public static DataTable ProgramDictionary
        {
            get { return programDictionary; }
            set { programDictionary = value; }
        }

        public static NumberFormatInfo NumberFormat
        {
            get { return numberFormat; }
        }

        public static string DeviceDataFilePath
        {
            get { return deviceDataFilePath; }
            set { deviceDataFilePath = value; }
        }
    }
}
