using System.Windows.Forms;
using DevLib;

namespace UST100.DeviceInterface.RegisterControls
{
    /// <summary>
    /// Shows a register value as it is.
    /// </summary>
    public class RegisterTextBox : TextBox
    {
        public short RegisterAddress
        {
            get { return ((RegisterProperties)Tag).RegisterAddress; }
        }

        public Register ConnectedRegister
        {
            get { return ((RegisterProperties)Tag).ConnectedRegister; }
            set { ((RegisterProperties)Tag).ConnectedRegister = value; }
        }

        public short VisibleValue
        {
            set { Text = value.ToString(); }
        }
    }
}
