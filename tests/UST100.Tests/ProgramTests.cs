using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevLib;
using UST100.Communication;
using UST100.DeviceInterface;
using UST100.DeviceInterface.RegisterControls;
using UST100.DeviceInterface.UserFiles;
using UST100.Settings;
using Xunit;

namespace UST100.Tests
{
    /// <summary>The program's windows, as the port picker opens them, against the transmitter stand-in.</summary>
    public class ProgramTests : IClassFixture<Transmitter>
    {
        private readonly Transmitter transmitter;

        public ProgramTests(Transmitter transmitter)
        {
            this.transmitter = transmitter;
            // xunit builds a new instance for each test, so these static settings are reset here
            // after tests that change them.
            ProgramProperties.CommPort = transmitter.Port;
            ProgramProperties.DeviceDataFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device");
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        private static Control Control(UST100Interface form, int address)
        {
            // The table's keys are shorts; an int key would find nothing and return null.
            return (Control)((Hashtable)Field(form, "registerControlsWithAddressKey"))[(short)address];
        }

        /// <summary>Runs the window's message loop until the condition holds.</summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                // The 10 s limit makes a wait that never ends fail instead of hanging the run.
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
                // Pumping messages lets the window's timers and worker completions run on this
                // thread while it waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs a test's windows on the one thread that runs them all. xunit runs each test on a pool
        /// thread of its own, and Mono's X11 driver crashes now and then when several threads use windows.
        /// </summary>
        private static void OnUiThread(Action body)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                uiJobs.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { failure = e; }
                    finally { done.Set(); }
                });
                // The test's thread blocks here until the job has run on the window thread.
                done.Wait();
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// A static initializer runs once, so every test in this class shares one window thread.
        /// </summary>
        private static readonly BlockingCollection<Action> uiJobs = StartUiThread();

        private static BlockingCollection<Action> StartUiThread()
        {
            BlockingCollection<Action> jobs = new BlockingCollection<Action>();
            Thread thread = new Thread(() =>
            {
                // Blocks until a job arrives; jobs run one at a time in the order they were added.
                foreach (Action job in jobs.GetConsumingEnumerable())
                    job();
            });
            // A background thread does not keep the test process alive after the last test.
            thread.IsBackground = true;
            thread.Start();
            return jobs;
        }

        private static bool WaitScreenOpen()
        {
            lock (Application.OpenForms)
            {
                foreach (Form open in Application.OpenForms)
                    if (open is WaitScreen)
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the device window, reads the configuration as a user does, and closes the window after
        /// the job, once the wait screen has closed.
        /// </summary>
        private static void WithDeviceWindow(Action<UST100Interface> job)
        {
            OnUiThread(() =>
            {
                UST100Interface form = new UST100Interface(new DeviceFactory().GetCreatedDevice(20));
                try
                {
                    form.Show();
                    ((Button)Field(form, "readConfigurationButton")).PerformClick();
                    // The job starts only after the click has been taken up and the wait screen
                    // shows the read under way.
                    WaitFor(() => !(bool)Field(form, "configurationWillBeRead") && WaitScreenOpen());
                    job(form);
                }
                finally
                {
                    // The form is closed only after the wait screen has gone, so no read is left
                    // running against a disposed form.
                    WaitFor(() => !WaitScreenOpen());
                    form.Close();
                    form.Dispose();
                }
            });
        }

        [Fact]
        public void EveryShippedDefinitionLoads()
        {
            DeviceFactory factory = new DeviceFactory();
            foreach (int code in new[] { 20, 19, 10 })
                Assert.Equal(code, factory.GetCreatedDevice(code).Code);
            // Three shipped definitions, one for each code above.
            Assert.Equal(3, factory.SupportedDevices.Count);
        }

        [Fact]
        public void DefinitionThatFailsToLoadIsSkipped()
        {
            string folder = Path.Combine(transmitter.Folder, "device");
            Directory.CreateDirectory(folder);
            // The definitions are copied so that the shipped folder is left untouched.
            foreach (string file in Directory.GetFiles(ProgramProperties.DeviceDataFilePath))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
            // The definition the folder lists first does not load; the two listed after it do.
            File.WriteAllText(Directory.GetFiles(folder)[0], "not a device definition");
            ProgramProperties.DeviceDataFilePath = folder;
            // Two rather than an exception shows that the definition that fails to load is
            // skipped.
            Assert.Equal(2, new DeviceFactory().SupportedDevices.Count);
        }

        [Fact]
        public void RegisterControlsAreBoundToTheirRegisters()
        {
            OnUiThread(() =>
            {
                using (UST100Interface form = new UST100Interface(new DeviceFactory().GetCreatedDevice(20)))
                {
                    Hashtable controls = (Hashtable)Field(form, "registerControlsWithAddressKey");
                    // Model 20 binds 46 register controls, each under its register's address.
                    Assert.Equal(46, controls.Count);
                    foreach (DictionaryEntry entry in controls)
                        Assert.Equal((short)entry.Key, ((RegisterProperties)((Control)entry.Value).Tag).ConnectedRegister.Address);
                    Assert.Equal(11, ((ComboBox)controls[(short)10]).Items.Count);
                }
            });
        }

        [Fact]
        public void RegisterControlsScaleThroughMulCoefficient()
        {
            RegisterNumericUpDown numeric = new RegisterNumericUpDown();
            numeric.Maximum = 100;
            numeric.DecimalPoint = 3;
            numeric.MulCoefficient = 0.001M;
            numeric.VisibleValue = 4000;
            // 4000 x 0.001 = 4, and 12.5 / 0.001 = 12500 below.
            Assert.Equal(4M, numeric.Value);
            numeric.Value = 12.5M;
            Assert.Equal(12500, numeric.ReSendValue);
            RegisterLabel label = new RegisterLabel();
            label.MulCoefficient = 0.005M;
            label.DecimalPoint = 2;
            label.VisibleValue = 2000;
            // 2000 x 0.005 = 10, shown with 2 decimals.
            Assert.Equal("10.00", label.Text);
        }

        [Fact]
        public void ExtendedPanelRaisesResize()
        {
            using (ExtendedPanel panel = new ExtendedPanel())
            {
                bool resized = false;
                panel.Resize += delegate { resized = true; };
                panel.Width = 50;
                Assert.True(resized);
            }
        }

        [Fact]
        public void PortScanFindsTheAdaptersPort()
        {
            string registry = Path.Combine(transmitter.Folder, "registry");
            // WaitForExit makes sure the registry under the fixture folder is complete before the
            // picker reads it.
            ProcessStartInfo info = new ProcessStartInfo("bash", Path.Combine(Transmitter.Stubs, "ftdi-registry.sh") + " " + Environment.GetEnvironmentVariable("FTDI_ADAPTERS"));
            info.UseShellExecute = false;
            info.EnvironmentVariables["MONO_REGISTRY_ROOT"] = registry;
            Process.Start(info).WaitForExit();
            // This process then reads that registry; the variable stays set for later tests.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            OnUiThread(() =>
            {
                using (PreloadInterface picker = new PreloadInterface())
                {
                    // The picker scans once shown. A listed port without COM in its name (such as
                    // /dev/ttyS0) makes that scan throw; the buttons come back all the same.
                    picker.Show();
                    // The OK button is checked only after the scan's worker has finished.
                    WaitFor(() => !((System.ComponentModel.BackgroundWorker)Field(picker, "backgroundWorker1")).IsBusy);
                    Assert.True(((Button)Field(picker, "okButton")).Enabled);
                    // Scan again as setAvailablePorts does.
                    picker.GetType().GetField("deviceSerialNumberTable", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(picker, new Hashtable());
                    Assert.Equal(new[] { transmitter.Port }, (string[])Call(picker, "readUsbTreeForFTDIDevices"));
                    picker.Close();
                }
                // A connector that scans twice lists each adapter once.
                UsbConnector connector = new UsbConnector();
                // The first scan's result is ignored; the second must still list the adapter only
                // once.
                Call(connector, "GetAllDevices");
                Assert.Single((ICollection)Call(connector, "GetAllDevices"));
            });
        }

        [Fact]
        public void OnePollPutsScaledValuesIntoThePreview()
        {
            WithDeviceWindow(form =>
            {
                // Register 2 holds 12000 and shows as 12.000 (x 0.001); register 3 holds 250 and
                // shows as 25.0 (x 0.1).
                Assert.Equal("12.000", Control(form, 2).Text);
                Assert.Equal("mA", ((Label)Field(form, "previewInput1Unit")).Text);
                Assert.Equal("25.0", Control(form, 3).Text);
                Assert.Equal("°C", ((Label)Field(form, "previewInput2Unit")).Text);
                Assert.Equal("6.000", Control(form, 7).Text);
                Assert.Equal("V", ((Label)Field(form, "previewOutput2Unit")).Text);
                Assert.Equal("10.00", Control(form, 8).Text);
            });
        }
    
        [Fact]
        public void WrittenConfigurationReachesTheTransmitter()
        {
            WithDeviceWindow(form =>
            {
                ((RegisterNumericUpDown)Control(form, 14)).Value = 1.5M;
                ((ComboBox)Control(form, 33)).SelectedIndex = 1;
                // The wait screen this edit opens must close before the write is clicked.
                WaitFor(() => !WaitScreenOpen());
                ((Button)Field(form, "writeConfigurationButton")).PerformClick();
                // The job ends only once the priority write queue has drained.
                WaitFor(() => ((ICollection)Field(form, "oncelikliYazmaPaketKuyrugu")).Count == 0 && WaitScreenOpen());
            });
            // The check reads the registers back over a new connection after the window has
            // closed.
            ModbusRTU rtu = new ModbusRTU();
            rtu.OpenProtocol();
            try
            {
                // Offset 1.5 goes out as 15; unit V (1) with its default range 0..10 V (x0.0005).
                Assert.Equal(new short[] { 15 }, rtu.ReadMultipleHoldingRegisters(1, 14, 1));
                // 10 V / 0.0005 = 20000.
                Assert.Equal(new short[] { 1, 0, 20000 }, rtu.ReadMultipleHoldingRegisters(1, 33, 3));
            }
            finally
            {
                rtu.CloseProtocol();
            }
        }

        [Fact]
        public void PollingStartsOnceAListedPortOpens()
        {
            // A listed port that does not open (its name has no COM in it, such as /dev/ttyS0) is
            // tried every 500 ms until the program's port opens.
            ProgramProperties.CommPort = Array.Find(SerialPort.GetPortNames(), name => !name.Contains("COM"));
            OnUiThread(() =>
            {
                using (UST100Interface form = new UST100Interface(new DeviceFactory().GetCreatedDevice(20)))
                {
                    form.Show();
                    Stopwatch watch = Stopwatch.StartNew();
                    // 1.2 s covers more than two 500 ms tries on the port that does not open
                    // before CommPort is switched.
                    WaitFor(() => watch.ElapsedMilliseconds >= 1200);
                    ProgramProperties.CommPort = transmitter.Port;
                    // The preview fills only after the switched port has opened.
                    WaitFor(() => Control(form, 2).Text == "12.000");
                    form.Close();
                }
            });
        }

        /// <summary>Accepts the next dialog, a file dialog with this file name.</summary>
        private static void AnswerDialog(string fileName)
        {
            // A Windows Forms timer ticks on this thread inside the dialog's modal loop, so it can
            // reach a dialog that a blocking call opens.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms)
                {
                    // Only a form with an accept button is taken as the dialog.
                    if (!(dialog.AcceptButton is Button))
                        continue;
                    // Disposing on the first match answers one dialog only.
                    timer.Dispose();
                    foreach (Control control in dialog.Controls)
                        if (fileName != null && control is ComboBox && !control.Text.Contains("(*."))
                            control.Text = fileName;
                    ((Button)dialog.AcceptButton).PerformClick();
                    return;
                }
            };
            timer.Start();
        }

        [Fact]
        public void ConfigurationFileRestoresTheControls()
        {
            string file = Path.Combine(transmitter.Folder, "ust100.cfg");
            WithDeviceWindow(form =>
            {
                ((ComboBox)Control(form, 10)).SelectedIndex = 1;
                ((RegisterNumericUpDown)Control(form, 12)).Value = 40M;
                // The answer is armed before the call because the call blocks until its dialog
                // closes.
                AnswerDialog(file);
                Call(form, "konfigürasyonuDosyayaYazToolStripMenuItem_Click", null, EventArgs.Empty);
                ((ComboBox)Control(form, 10)).SelectedIndex = 0;
                ((RegisterNumericUpDown)Control(form, 12)).Value = 20M;
                AnswerDialog(file);
                Call(form, "dosyadaKonfigürasyonuOkuToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(1, ((ComboBox)Control(form, 10)).SelectedIndex);
                Assert.Equal(40M, ((RegisterNumericUpDown)Control(form, 12)).Value);
            });
        }
    
        [Fact]
        public void EditingTheInputTypeAndScaleChangesRangesAndUnits()
        {
            WithDeviceWindow(form =>
            {
                RegisterNumericUpDown low = (RegisterNumericUpDown)Control(form, 11), high = (RegisterNumericUpDown)Control(form, 12);
                ((ComboBox)Control(form, 10)).SelectedIndex = 3;
                Assert.Equal(new[] { -210M, 1200M, 0M, 100M }, new[] { low.Minimum, low.Maximum, low.Value, high.Value });
                Assert.Equal("°C", ((Label)Field(form, "input1TULabel2")).Text);
                ((ComboBox)Control(form, 15)).SelectedIndex = 1;
                // 0 °C is 32 °F and 100 °C is 212 °F (x 9/5 + 32).
                Assert.Equal(new[] { 32M, 212M }, new[] { low.Value, high.Value });
                Assert.Equal("°F", ((Label)Field(form, "input1TULabel2")).Text);
            });
        }

        [Fact]
        public void OutputCalibrationSelectsWritesAndSavesItsRegister()
        {
            WithDeviceWindow(form =>
            {
                AnswerDialog(null);
                // The handler is called directly with Ctrl+Alt+O; the dialog it opens is accepted
                // by the timer armed above.
                Call(form, "UST100Interface_KeyDown", form, new KeyEventArgs(Keys.O | Keys.Control | Keys.Alt));
                TabControl tabs = (TabControl)Field(form, "extendedTabControl1");
                tabs.SelectedIndex = 5;
                ((Button)Field(form, "out1LowButton")).PerformClick();
                ((NumericUpDown)Field(form, "outputCalibrationNumericUpDown")).Value = 123;
                ((Button)Field(form, "saveCalibrationButton")).PerformClick();
                WaitFor(() => Control(form, 48).Text == "123");
                // The poll that read 123 back may have sent register 1 before the new value; the next one sends it.
                Stopwatch watch = Stopwatch.StartNew();
                WaitFor(() => watch.ElapsedMilliseconds >= 500);
            });
            ModbusRTU rtu = new ModbusRTU();
            rtu.OpenProtocol();
            try
            {
                // Register 0 holds 48, the address of the control showing the value, and register
                // 1 holds the saved 123.
                Assert.Equal(new short[] { 48, 123 }, rtu.ReadMultipleHoldingRegisters(1, 0, 2));
            }
            finally
            {
                rtu.CloseProtocol();
            }
        }

        [Fact]
        public void PrintedPageListsTheRegisters()
        {
            WithDeviceWindow(form =>
            {
                using (System.Drawing.Bitmap page = new System.Drawing.Bitmap(850, 1100))
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(page))
                {
                    graphics.Clear(System.Drawing.Color.White);
                    System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, 850, 1100);
                    // The handler draws onto a bitmap, so no printer is needed.
                    Call(form, "pDoc_PrintPage", null, new System.Drawing.Printing.PrintPageEventArgs(graphics, bounds, bounds, null));
                    // The first register row (y 160) holds a name, a value and a description.
                    foreach (int x in new[] { 80, 180, 280 })
                    {
                        bool inked = false;
                        for (int dx = 0; dx < 60; dx++)
                            for (int y = 160; y < 175; y++)
                                inked |= page.GetPixel(x + dx, y).R < 128;
                        Assert.True(inked);
                    }
                }
            });
        }

        [Fact]
        public void CoNi01WindowListsTheRegisterValues()
        {
            OnUiThread(() =>
            {
                using (HmtInterface window = new HmtInterface(new DeviceFactory().GetCreatedDevice(10)))
                {
                    window.Show();
                    // One pass of the message loop fills the list before it is read.
                    Application.DoEvents();
                    ListView list = (ListView)Field(window, "registerListView");
                    Assert.Equal("IN1_VAL", list.Items[2].Text);
                    // The list shows register 2's raw value, 12000, without scaling.
                    Assert.Equal("12000", list.Items[2].SubItems[1].Text);
                    window.Close();
                }
            });
        }

        [Fact]
        public void AboutBoxNamesTheProductAndVersion()
        {
            OnUiThread(() =>
            {
                using (AboutBox box = new AboutBox())
                {
                    Assert.Equal("CoNi 01", ((Label)Field(box, "productNameLabel")).Text);
                    Assert.Equal("Version 1.0.0", ((Label)Field(box, "versionLabel")).Text);
                }
            });
        }
    }
}
