using System.Windows.Forms;

namespace UST100.DeviceInterface.UserFiles
{
    /// <summary>
    /// Label that shows a whole number.
    /// </summary>
    public class NumericLabel : Label
    {
        private short value;

        public short Value
        {
            get { return value; }
            set { this.value = value; Text = value.ToString(); }
        }
    }
}
