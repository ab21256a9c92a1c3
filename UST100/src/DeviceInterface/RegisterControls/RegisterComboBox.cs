using System.Windows.Forms;
using DevLib;

namespace UST100.DeviceInterface.RegisterControls
{
    /// <summary>
    /// Choice register: the selected index is the register value.
    /// </summary>
    public class RegisterComboBox : ComboBox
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
            set { SelectedIndex = value; }
        }
    }
}
