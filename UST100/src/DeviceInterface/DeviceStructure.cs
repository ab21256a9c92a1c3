/*
 * Holds one device's values as plain fields behind get/set properties, with no checks or logic
 * tying them together. Available starts false. CihazIndex and ChipId start at 0, and
 * ChipSerialNumber starts empty. CihazSeriNo, ProgramKodu and LisansKodu start at their type
 * defaults.
 */
using UST100.Messages;

namespace UST100.DeviceInterface
{
    public class DeviceStructure
    {
        private bool available = false;
        private uint cihazIndex = 0;
        private uint cihazSeriNo;
        private ushort programKodu;
        private uint lisansKodu;
        /// <summary>
        /// Uretici starts from a fixed non-empty value that ends in a space, and the setter
        /// replaces it whole.
        /// </summary>
        private string uretici = "DALNELOR ";
        private uint chipId = 0;
        private string chipSerialNumber = "";

        public uint CihazIndex
        {
            get { return cihazIndex; }
            set { cihazIndex = value; }
        }
        public string Uretici
        {
            get { return uretici; }
            set { uretici = value; }
        }
        public uint CihazSeriNo
        {
            get { return cihazSeriNo; }
            set { cihazSeriNo = value; }
        }
        public ushort ProgramKodu
        {
            get { return programKodu; }
            set { programKodu = value; }
        }
        public uint LisansKodu
        {
            get { return lisansKodu; }
            set { lisansKodu = value; }
        }
        public uint ChipId
        {
            get { return chipId; }
            set { chipId = value; }
        }
        public string ChipSerialNumber
        {
            get { return chipSerialNumber; }
            set { chipSerialNumber = value; }
        }
        public bool Available
        {
            get { return available; }
            set { available = value; }
        }
    }
}
