using System;
using System.Windows.Forms;
using UST100.DeviceInterface;

namespace UST100
{
    static class Program
    {
        /// <summary>
        /// Starts with the port picker; the device window is opened from there.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new PreloadInterface());
        }
    }
}
