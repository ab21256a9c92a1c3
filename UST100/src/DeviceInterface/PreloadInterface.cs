/*
 * Finds the serial ports that belong to connected USB devices, lets the user pick one and opens
 * the matching device window. On load, and when Update is pressed, a background worker reads two
 * registry trees to pair chip serials with COM port names. It keeps only ports whose device the
 * UsbConnector reports as available and hands each list entry to the UI thread through
 * AddNewPortName. OK probes the selected port for a device identity and builds a device from it.
 * It then stores the port name in ProgramProperties and shows HmtInterface or UST100Interface
 * modally while this form is hidden.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using UST100.Communication;
using UST100.Settings;
using DevLib;

namespace UST100.DeviceInterface
{
    public class PreloadInterface : Form
    {
        private Button cancelButton;
        private Button okButton;
        private Panel panel1;
        private ListBox availablePortsCombo;
        private Button button1;
        private ProgressBar progressBar1;
        private BackgroundWorker backgroundWorker1;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PreloadInterface));
            cancelButton = new Button();
            okButton = new Button();
            panel1 = new Panel();
            availablePortsCombo = new ListBox();
            button1 = new Button();
            progressBar1 = new ProgressBar();
            backgroundWorker1 = new BackgroundWorker();
            SuspendLayout();
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(24, 203);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(80, 24);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new EventHandler(cancelButton_Click);
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(216, 203);
            okButton.Name = "okButton";
            okButton.Size = new Size(80, 24);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);
            // 
            // panel1
            // 
            panel1.BackColor = Color.Tomato;
            panel1.Location = new Point(1, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(322, 3);
            panel1.TabIndex = 5;
            // 
            // availablePortsCombo
            // 
            availablePortsCombo.BackColor = Color.Gainsboro;
            availablePortsCombo.FormattingEnabled = true;
            availablePortsCombo.Location = new Point(24, 121);
            availablePortsCombo.Name = "availablePortsCombo";
            availablePortsCombo.Size = new Size(272, 69);
            availablePortsCombo.Sorted = true;
            availablePortsCombo.TabIndex = 2;
            // 
            // button1
            // 
            button1.DialogResult = DialogResult.OK;
            button1.Location = new Point(121, 203);
            button1.Name = "button1";
            button1.Size = new Size(80, 24);
            button1.TabIndex = 2;
            button1.Text = "Update";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(reloadPorts);
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(24, 177);
            progressBar1.MarqueeAnimationSpeed = 10;
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(272, 12);
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.TabIndex = 6;
            progressBar1.Visible = false;
            // 
            // backgroundWorker1
            // 
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            // 
            // PreloadInterface
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            BackgroundImageLayout = ImageLayout.Stretch;
            CancelButton = cancelButton;
            ClientSize = new Size(319, 239);
            Controls.Add(progressBar1);
            Controls.Add(availablePortsCombo);
            Controls.Add(panel1);
            Controls.Add(button1);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PreloadInterface";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CoNi 01";
            Load += new EventHandler(PreloadInterface_Load);
            ResumeLayout(false);
        }

        /// <summary>
        /// Set from the selected port each time OK is pressed; -1 means no identity came back, and
        /// DeviceIdentity exposes this value.
        /// </summary>
        int deviceIdentity = -1;
        /// <summary>
        /// Maps chip serial to port name; setAvailablePorts replaces it before each scan and
        /// readUsbTreeForFTDIDevices fills it.
        /// </summary>
        Hashtable deviceSerialNumberTable = null;
        public PreloadInterface()
        {
            InitializeComponent();
            Initialize();
        }
        /// <summary>
        /// Maps port name to chip serial, the reverse of deviceSerialNumberTable; the list labels
        /// take their serial from here.
        /// </summary>
        Hashtable crossSerialTable = new Hashtable();
        /// <summary>
        /// Linear search for an exact, case-sensitive match of str; a null array, which the
        /// registry reader returns when a key is missing, counts as no match.
        /// </summary>
        private bool OrdelPortuMu(string[] strArr, String str)
        {
            if (strArr == null)
                return false;

            for (int i = 0; i < strArr.Length; i++)
            {
                if (strArr[i] == str)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lets a call from the worker thread run on the UI thread with the same arguments.
        /// </summary>
        delegate void AddNewPortNameCallBack(String str, int type);

        /// <summary>
        /// Target of the Invoke below; on the UI thread InvokeRequired is false, so the forwarded
        /// call takes the direct branch.
        /// </summary>
        private void AddNewPortNameStart(String str, int type)
        {
            // ComboBoxa ekleme yap.

            AddNewPortName(str, type);
        }
        /// <summary>
        /// All UI updates from the scan pass through here. A null str sets the busy state: type 1
        /// shows the progress bar and disables Cancel and OK, and type 0 reverses that. A non-null
        /// str is appended to the list for type 0 and selected for type 1. Off the UI thread the
        /// method re-enters itself through Invoke, which waits until the UI thread has run it.
        /// </summary>
        private void AddNewPortName(String str, int type)
        {


            if (availablePortsCombo.InvokeRequired)
            {
                AddNewPortNameCallBack myDelegate = new AddNewPortNameCallBack(AddNewPortNameStart);
                availablePortsCombo.Invoke(myDelegate, str, type);
            }
            else
            {
                if (str == null)
                {

                    if (type == 0)
                    {
                        progressBar1.Visible = false;

                        cancelButton.Enabled = true;
                        okButton.Enabled = true;
                    }
                    else
                    {
                        progressBar1.Visible = true;
                        cancelButton.Enabled = false;
                        okButton.Enabled = false;
                    }
                }
                else
                {
                    if (type == 0)
                    {
                        // The list is Sorted, so entries appear in string order of their labels,
                        // not in scan order: "COM10 …" sorts before "COM2 …".
                        availablePortsCombo.Items.Add(str);
                    }
                    else
                    {
                        // A string that matches no item exactly selects nothing.
                        availablePortsCombo.SelectedItem = str;
                    }


                }
            }
        }
        /// <summary>
        /// Empties the list before a scan; called from the constructor and from Update.
        /// </summary>
        private void Initialize()
        {
            progressBar1.Value = 0;
            availablePortsCombo.Items.Clear();
        }



        /// <summary>
        /// Runs on the worker thread, so every UI change goes through AddNewPortName. It marks the
        /// form busy and gets the device port names. It then walks the ports known to
        /// ModbusSerialBase and lists those in that set, labelled with their chip serial. Finally
        /// it selects the highest-numbered listed port and marks the form idle.
        /// </summary>
        private void setAvailablePorts()
        {
            AddNewPortName(null, 1);
            // Must be new before readUsbTreeForFTDIDevices adds to it; a key left over from an
            // earlier scan would make Hashtable.Add throw.
            deviceSerialNumberTable = new Hashtable();
            string[] totalDevices = readUsbTreeForFTDIDevices();
            // max tracks the highest number over all ports; maxIn and maxInPort track it over
            // listed ports only.
            int max = -1;
            int maxIn = -1;
            string maxInPort = null;
            for (int i = 0; i < ModbusSerialBase.AvailablePorts.Length; i++)
            {
                /* comparing usb chip enumerated com ports and serial 
                 * known ports in order to obstract non device comports!
                 * */
                string str = ModbusSerialBase.AvailablePorts[i];
                // The number is the text after "COM": "COM12" splits into "" and "12", giving 12.
                // A name without "COM" or with a non-numeric rest throws, and the worker's catch
                // then ends the scan.
                Int32 portNumber = Convert.ToInt16(str.Split(new string[] { "COM" }, StringSplitOptions.None)[1]);
                if (portNumber > max)
                {
                    max = portNumber;
                }
                // A port is listed only if its exact name came back from the registry and device
                // check.
                if (OrdelPortuMu(totalDevices, ModbusSerialBase.AvailablePorts[i]))
                {
                    if (portNumber > maxIn)
                    {
                        maxIn = portNumber;
                        maxInPort = ModbusSerialBase.AvailablePorts[i];
                    }
                    // Every name in totalDevices was added to crossSerialTable as a key in the
                    // same step, so this lookup finds an entry.
                    string serial = crossSerialTable[ModbusSerialBase.AvailablePorts[i]].ToString();
                    // The label looks like "COM5 ( CA02   1234 ) "; the port name comes first, so
                    // OK recovers it as the first space-separated token.
                    AddNewPortName(
                         ModbusSerialBase.AvailablePorts[i] + " ( CA02   " + serial + " ) "
                         , 0);
                }
                else
                {
                }




            }
            if (maxInPort == null)
            {

            }
            else
            {
                // Preselects the list entry of the highest numbered matched port.
                AddNewPortName(maxInPort + " ( CA02   " + crossSerialTable[maxInPort] + " ) ", 1);
            }

            // Back to idle: hides the progress bar and re-enables Cancel and OK, even when nothing
            // was listed.
            AddNewPortName(null, 0);
        }

        /// <summary>
        /// reads the ENUM table for registered ftDI devices and saves its serial numbers
        /// </summary>
        /// <returns></returns>
        private string[] readUsbTreeForFTDIDevices()
        {
            // Both tables are filled together in the loop below, so each port name here has a
            // matching entry in deviceSerialNumberTable.
            crossSerialTable = new Hashtable();

            // reads allocated serial numbers in order to obtract it
            RegistryKey rkInEnum = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\FTDIBUS\\Enum");
            // Without the FTDI service key the result is null, OrdelPortuMu then returns false for
            // every port, and the list stays empty.
            if (rkInEnum == null)
                return null;

            int total = (int)rkInEnum.GetValue("Count");

            List<string> allowedFtdiDevicesUsb = new List<string>();
            for (int i = 0; i < total; i++)
            {
                string val = (string)rkInEnum.GetValue(i.ToString());
                // Keeps only the segment after the last backslash: a value "A\B\C" yields "C".
                string[] values = val.Split(new char[] { '\\' });
                allowedFtdiDevicesUsb.Add(values[values.Length - 1]);
            }
            rkInEnum.Close();
            /* finish reading usb device serials allocated for FTDI chip*/

            /*  comparing these severials with enum  services usb-device serial*/

            RegistryKey rk = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\FTDIBUS");
            if (rk == null)
                return null;
            string[] subTree = rk.GetSubKeyNames();
            for (int i = 0; i < allowedFtdiDevicesUsb.Count; i++)
            {
                foreach (string subKeyName in subTree)
                {
                    string[] values = subKeyName.Split(new char[] { '+' });
                    // The chip serial is the last '+'-separated part with its final character
                    // dropped: "X+Y+ABC1A" gives "ABC1".
                    string chipSerial = values[values.Length - 1].Remove(values[values.Length - 1].Length - 1);
                    if (allowedFtdiDevicesUsb[i] == chipSerial)
                    {
                        // The port name comes from the instance key 0000; a matching subkey
                        // without Device Parameters is skipped.
                        RegistryKey Device = rk.OpenSubKey(subKeyName + "\\0000\\Device Parameters");
                        if (Device != null)
                        {
                            string portName = (string)Device.GetValue("PortName");
                            Device.Close();
                            // Hashtable.Add throws on a key that is already present, so a repeated
                            // chip serial or port name ends the scan in the worker's catch.
                            deviceSerialNumberTable.Add(chipSerial, portName);
                            crossSerialTable.Add(portName, chipSerial);
                        }
                    }
                }
            }
            rk.Close();
            /* end of registry query*/



            /*finish reading all officially available Devices as (ca-02v1.5, ca-02v2.0, ca-01v3.0 etc*/
            UsbConnector connector = new UsbConnector();
            System.Collections.Generic.List<DeviceStructure> totalDevices = new List<DeviceStructure>();
            List<string> availablePortNames = new List<string>();

            // Final filter: a device gives a port name only if it is Available and its chip serial
            // was paired with a port above. The result is empty, not null, when nothing matches.
            totalDevices = connector.GetAllDevices();
            for (int i = 0; i < totalDevices.Count; i++)
            {
                if (totalDevices[i].Available)
                {
                    // The Hashtable indexer returns null for a missing key, so unpaired chips are
                    // skipped.
                    if ((deviceSerialNumberTable[totalDevices[i].ChipSerialNumber]) != null)
                    {
                        availablePortNames.Add((string)deviceSerialNumberTable[totalDevices[i].ChipSerialNumber]);
                    }
                }
            }
            return availablePortNames.ToArray();
        }

        /// <summary>
        /// Returns without action when the list is empty. With no selection it falls back to index
        /// 0, the first entry in sorted order.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {

            if (availablePortsCombo.Items.Count == 0)
            {
                return;
            }
            if (availablePortsCombo.Items.Count > 0 && availablePortsCombo.SelectedItem == null)
            {
                availablePortsCombo.SelectedIndex = 0;
            }

            // Probes the port named by the label's first token at 38400 baud with no parity; a
            // result of -1 means no device answered.
            deviceIdentity = DeviceConnector.GetDeviceIdentity(availablePortsCombo.SelectedItem.ToString().Split(new char[] { ' ' })[0], 38400, SerialCommunicationBase.Parity.NONE, 1);
            if (deviceIdentity == -1)
            {

                MessageBox.Show(this, "Can not establish connection", "CoNi01", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            else
            {
                DevLib.Device device = null;
                try
                {
                    DeviceFactory deviceFactory = new DeviceFactory();
                    // If the device cannot be built, deviceIdentity keeps its value, but no port
                    // is stored and no window opens.
                    device = deviceFactory.GetCreatedDevice(deviceIdentity);
                }
                catch (Exception)
                {
                    MessageBox.Show(this, "An error occured while reading the device parameters"
                        , "CoNi01", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Stored only after the device object exists.
                ProgramProperties.CommPort = availablePortsCombo.SelectedItem.ToString().Split(new char[] { ' ' })[0];
                // Hidden while the device window runs modally with this form as owner, and shown
                // again when it closes, so another port can be chosen.
                Visible = false;
                // CoNi01v1_0 opens HmtInterface; any other identity opens UST100Interface.
                if (deviceIdentity == (Int16)DeviceIds.CoNi01v1_0)
                {
                    HmtInterface hmt = new HmtInterface(device);
                    hmt.ShowDialog(this);
                    Visible = true;
                }
                else
                {
                    UST100Interface ust = new UST100Interface(device);
                    ust.ShowDialog(this);
                    Visible = true;
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }


        public int DeviceIdentity
        {
            get
            {
                return deviceIdentity;
            }
        }

        /// <summary>
        /// Clears the list and starts a scan unless one is running; a running scan keeps adding to
        /// the cleared list.
        /// </summary>
        private void reloadPorts(object sender, EventArgs e)
        {
            Initialize();
            if (!backgroundWorker1.IsBusy)
            {
                backgroundWorker1.RunWorkerAsync();
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Completion is signalled by setAvailablePorts itself, or by the catch below,
                // through AddNewPortName(null, 0).
                setAvailablePorts();
            }
            catch (Exception ex)
            {
                // A scan that throws still hides the progress bar and enables the buttons.
                Console.WriteLine(ex.ToString());
                AddNewPortName(null, 0);
            }
        }

        /// <summary>
        /// Adds the assembly product version to the title. Port scanning starts here, on a
        /// background thread, once the window has its handle for the scan's Invoke calls; the list
        /// fills after the window appears.
        /// </summary>
        private void PreloadInterface_Load(object sender, EventArgs e)
        {
            Text += " " + ProductVersion;
            if (!backgroundWorker1.IsBusy)
            {
                backgroundWorker1.RunWorkerAsync();
            }
        }
    }
}
