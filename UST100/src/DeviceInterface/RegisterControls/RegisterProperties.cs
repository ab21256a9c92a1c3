using DevLib;

namespace UST100.DeviceInterface.RegisterControls
{
    public enum RegisterControlType
    {
        RegisterComboBox,
        RegisterLabel,
        RegisterNumericUpDown,
        RegisterTextBox,
        None
    }

    /// <summary>
    /// What binds a control to its register; it travels in the control's Tag.
    /// </summary>
    public class RegisterProperties
    {
        private short registerAddress;
        private RegisterControlType controlType;
        private Register connectedRegister;

        public RegisterProperties(short registerAddress, RegisterControlType controlType)
        {
            this.registerAddress = registerAddress;
            this.controlType = controlType;
        }

        public short RegisterAddress
        {
            get { return registerAddress; }
        }

        public RegisterControlType ControlType
        {
            get { return controlType; }
        }

        public Register ConnectedRegister
        {
            get { return connectedRegister; }
            set { connectedRegister = value; }
        }
    }
}
