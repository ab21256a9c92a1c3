using System;
using System.Windows.Forms;
using DevLib;

namespace UST100.DeviceInterface.RegisterControls
{
    /// <summary>
    /// Edits a register in engineering units: Value is the register value times MulCoefficient,
    /// and ReSendValue turns Value back into the register value.
    /// </summary>
    public class RegisterNumericUpDown : NumericUpDown
    {
        private decimal mulCoefficient = 1;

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
            get { return DecimalPlaces; }
            set { DecimalPlaces = value; }
        }

        public short VisibleValue
        {
            set { Value = value * mulCoefficient; }
        }

        public short ReSendValue
        {
            get { return Convert.ToInt16(Math.Round(Value / mulCoefficient)); }
        }
    }
}
