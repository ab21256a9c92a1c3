using System.Windows.Forms;
using DevLib;

namespace UST100.DeviceInterface.RegisterControls
{
    /// <summary>
    /// Shows a register value times MulCoefficient with DecimalPoint decimals.
    /// </summary>
    public class RegisterLabel : Label
    {
        private decimal mulCoefficient = 1;
        private int decimalPoint = 0;

        public short RegisterAddress
        {
            get { return ((RegisterProperties)Tag).RegisterAddress; }
        }

        public Register ConnectedRegister
        {
            get { return ((RegisterProperties)Tag).ConnectedRegister; }
            set { ((RegisterProperties)Tag).ConnectedRegister = value; }
        }

        public decimal MulCoefficient
        {
            get { return mulCoefficient; }
            set { mulCoefficient = value; }
        }

        public int DecimalPoint
        {
            get { return decimalPoint; }
            set { decimalPoint = value; }
        }

        public short VisibleValue
        {
            set { Text = (value * mulCoefficient).ToString("F" + decimalPoint); }
        }
    }
}
