using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace DevLib
{
    /// <summary>
    /// Device definition: its code and its registers, looked up by address.
    /// </summary>
    public class Device
    {
        private int code;
        private string name = "";
        private List<Register> registers = new List<Register>();
        private Hashtable registerAddressTable;

        public int Code
        {
            get { return code; }
            set { code = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public List<Register> Registers
        {
            get { return registers; }
            set { registers = value; registerAddressTable = null; }
        }

        /// <summary>
        /// Registers keyed by their address (short).
        /// </summary>
        [XmlIgnore]
        public Hashtable RegisterAddressTable
        {
            get
            {
                if (registerAddressTable == null)
                {
                    registerAddressTable = new Hashtable();
                    foreach (Register register in registers)
                        registerAddressTable[register.Address] = register;
                }
                return registerAddressTable;
            }
        }

        /// <summary>
        /// null when the device has no register at this address.
        /// </summary>
        public Register GetRegisterByAddress(short address)
        {
            return (Register)RegisterAddressTable[address];
        }

        /// <summary>
        /// Deep copy, so register values set on the copy leave the definition unchanged.
        /// </summary>
        public Device Clone()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Device));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, this);
                stream.Position = 0;
                return (Device)serializer.Deserialize(stream);
            }
        }
    }
}
