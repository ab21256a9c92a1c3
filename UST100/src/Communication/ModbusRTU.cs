using CommLib;

namespace UST100.Communication
{
    /// <summary>
    /// Modbus RTU master over the program's own serial transport.
    /// </summary>
    public class ModbusRTU : ModbusSerialBase
    {
        public ModbusRTU()
        {
            ComType = ModbusBase.CommunicationType.RTU;
        }
    }
}
