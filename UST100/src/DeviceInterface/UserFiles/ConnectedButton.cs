using System.Windows.Forms;
using UST100.DeviceInterface.RegisterControls;

namespace UST100.DeviceInterface.UserFiles
{
    /// <summary>
    /// Calibration button tied to the text box of the register it calibrates; ButtonType 1 is an
    /// input calibration, 2 an output calibration.
    /// </summary>
    public class ConnectedButton : Button
    {
        private RegisterTextBox connectedRegisterUserControl;
        private int buttonType = 1;

        public RegisterTextBox ConnectedRegisterUserControl
        {
            get { return connectedRegisterUserControl; }
            set { connectedRegisterUserControl = value; }
        }

        public int ButtonType
        {
            get { return buttonType; }
            set { buttonType = value; }
        }
    }
}
