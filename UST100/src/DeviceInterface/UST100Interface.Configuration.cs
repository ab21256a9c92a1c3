namespace UST100.DeviceInterface
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using DevLib;
    using WindowsApplication1.DeviceInterface.UserFiles;
    using UST100.DeviceInterface;
    using UST100.DeviceInterface.RegisterControls;
    using UST100.DeviceInterface.UserFiles;
    using UST100.Utilities;

    public partial class UST100Interface : Form
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sensor 1 reads its controls from register addresses 10, 0x10, 11, 12, 0x11 and 15, and
        /// any other sensor number reads those of sensor 2. The selected input type indexes a row
        /// of sicaklikDizisi, whose column 4 gives the decimal places.
        /// </summary>
        private void inputTypeChanged2(int sensorNumber, bool isDefault)
        {
            RegisterComboBox theInputTypes = null;
            RegisterNumericUpDown theInputLowValues = null;
            RegisterNumericUpDown theInputHighValues = null;
            RegisterNumericUpDown degiskenDegerLine = null;
            Label tuLabel = null;
            Label lowValueLabel = null;
            Label highValueLabel = null;
            RegisterComboBox theInputUnits = null;
            RegisterComboBox sensorFailAction = null;
            if (sensorNumber == 1)
            {
                theInputTypes = (RegisterComboBox)this.registerControlsWithAddressKey[(short)10];
                sensorFailAction = (RegisterComboBox)this.registerControlsWithAddressKey[(short)0x10];
                theInputLowValues = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)11];
                theInputHighValues = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)12];
                degiskenDegerLine = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)0x11];
                theInputUnits = (RegisterComboBox)this.registerControlsWithAddressKey[(short)15];
                tuLabel = this.input1TULabel1;
                lowValueLabel = this.input1TULabel2;
                highValueLabel = this.input1TULabel3;
                // Visibility is changed before the ranges are set, so the controls for the
                // selected type show up right away.
                this.changeInputTypeVisibility(1, (short)theInputTypes.SelectedIndex);
            }
            else
            {
                theInputTypes = (RegisterComboBox)this.registerControlsWithAddressKey[(short)0x13];
                sensorFailAction = (RegisterComboBox)this.registerControlsWithAddressKey[(short)0x19];
                theInputLowValues = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)20];
                theInputHighValues = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)0x15];
                degiskenDegerLine = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)0x1a];
                theInputUnits = (RegisterComboBox)this.registerControlsWithAddressKey[(short)0x18];
                tuLabel = this.input2TULabel1;
                lowValueLabel = this.input2TULabel2;
                highValueLabel = this.input2TULabel3;
                this.changeInputTypeVisibility(2, (short)theInputTypes.SelectedIndex);
            }
            decimal inputMinimum = (decimal)0;
            decimal inputMaximum = (decimal)0;
            decimal currentMinSet = (decimal)0;
            decimal currentMaxSet = (decimal)0;
            // Types 0 and 1 take their limits directly from their sicaklikDizisi row and ignore
            // the unit selection. Every other type is a temperature and goes through the °C/°F
            // branches.
            if (theInputTypes.SelectedIndex == 0)
            {
                inputMinimum = this.sicaklikDizisi[theInputTypes.SelectedIndex, 0];
                inputMaximum = this.sicaklikDizisi[theInputTypes.SelectedIndex, 1];
                currentMaxSet = this.sicaklikDizisi[theInputTypes.SelectedIndex, 2];
                // Column 2 goes into currentMaxSet and column 3 into currentMinSet. Later the low
                // control gets currentMaxSet and the high control gets currentMinSet, so column 2
                // is the low default and column 3 is the high default.
                currentMinSet = this.sicaklikDizisi[theInputTypes.SelectedIndex, 3];
                // new decimal(1, 0, 0, false, 3) is 0.001, so type 0 scales by 0.001. Type 1 below
                // uses 0.002.
                theInputHighValues.MulCoefficient = new decimal(1, 0, 0, false, 3);
                theInputLowValues.MulCoefficient = new decimal(1, 0, 0, false, 3);
                tuLabel.Text = "mA";
                lowValueLabel.Text = "mA";
                highValueLabel.Text = "mA";
            }
            else if (theInputTypes.SelectedIndex == 1)
            {
                inputMinimum = this.sicaklikDizisi[theInputTypes.SelectedIndex, 0];
                inputMaximum = this.sicaklikDizisi[theInputTypes.SelectedIndex, 1];
                currentMaxSet = this.sicaklikDizisi[theInputTypes.SelectedIndex, 2];
                currentMinSet = this.sicaklikDizisi[theInputTypes.SelectedIndex, 3];
                theInputHighValues.MulCoefficient = new decimal(2, 0, 0, false, 3);
                theInputLowValues.MulCoefficient = new decimal(2, 0, 0, false, 3);
                tuLabel.Text = "mV";
                lowValueLabel.Text = "mV";
                highValueLabel.Text = "mV";
            }
            else if (theInputUnits.SelectedIndex == 0)
            {
                theInputHighValues.MulCoefficient = new decimal(1, 0, 0, false, 1);
                theInputLowValues.MulCoefficient = new decimal(1, 0, 0, false, 1);
                if (!isDefault)
                {
                    inputMinimum = this.sicaklikDizisi[theInputTypes.SelectedIndex, 0];
                    inputMaximum = this.sicaklikDizisi[theInputTypes.SelectedIndex, 1];
                    currentMaxSet = this.sicaklikDizisi[theInputTypes.SelectedIndex, 2];
                    currentMinSet = this.sicaklikDizisi[theInputTypes.SelectedIndex, 3];
                }
                else
                {
                    // The limits are converted from the low control's current Minimum and Maximum.
                    // This relies on the low and high controls sharing one range, which the
                    // assignments at the end of this method keep true.
                    inputMinimum = GeneralFunctions.FahrenheitToCelcius(theInputLowValues.Minimum);
                    inputMaximum = GeneralFunctions.FahrenheitToCelcius(theInputLowValues.Maximum);
                    currentMaxSet = GeneralFunctions.FahrenheitToCelcius(theInputLowValues.Value);
                    currentMinSet = GeneralFunctions.FahrenheitToCelcius(theInputHighValues.Value);
                    // The value is saved before Minimum and Maximum change. A NumericUpDown clamps
                    // its Value to a new range, so reading it afterwards could return a clamped
                    // number.
                    decimal value = degiskenDegerLine.Value;
                    // For this register, -20..100 in °C corresponds to -4..212 in °F. That matches
                    // the range the °F branch sets.
                    degiskenDegerLine.Minimum = new decimal(-20);
                    degiskenDegerLine.Maximum = new decimal(100);
                    degiskenDegerLine.MulCoefficient = new decimal(1, 0, 0, false, 1);
                    degiskenDegerLine.Value = GeneralFunctions.FahrenheitToCelcius(value);
                }
                tuLabel.Text = "°C";
                lowValueLabel.Text = "°C";
                highValueLabel.Text = "°C";
            }
            else
            {
                theInputHighValues.MulCoefficient = new decimal(2, 0, 0, false, 1);
                theInputLowValues.MulCoefficient = new decimal(2, 0, 0, false, 1);
                if (!isDefault)
                {
                    // The table holds Celsius values, so in °F mode each entry is converted. For
                    // example, 100 becomes 212.
                    inputMinimum = GeneralFunctions.CelciusToFahrenheit(this.sicaklikDizisi[theInputTypes.SelectedIndex, 0]);
                    inputMaximum = GeneralFunctions.CelciusToFahrenheit(this.sicaklikDizisi[theInputTypes.SelectedIndex, 1]);
                    currentMaxSet = GeneralFunctions.CelciusToFahrenheit(this.sicaklikDizisi[theInputTypes.SelectedIndex, 2]);
                    currentMinSet = GeneralFunctions.CelciusToFahrenheit(this.sicaklikDizisi[theInputTypes.SelectedIndex, 3]);
                }
                else
                {
                    inputMinimum = GeneralFunctions.CelciusToFahrenheit(theInputLowValues.Minimum);
                    inputMaximum = GeneralFunctions.CelciusToFahrenheit(theInputLowValues.Maximum);
                    currentMaxSet = GeneralFunctions.CelciusToFahrenheit(theInputLowValues.Value);
                    currentMinSet = GeneralFunctions.CelciusToFahrenheit(theInputHighValues.Value);
                    decimal d2 = degiskenDegerLine.Value;
                    degiskenDegerLine.Minimum = new decimal(-4);
                    degiskenDegerLine.Maximum = new decimal(212);
                    degiskenDegerLine.MulCoefficient = new decimal(2, 0, 0, false, 1);
                    degiskenDegerLine.Value = GeneralFunctions.CelciusToFahrenheit(d2);
                }
                tuLabel.Text = "°F";
                lowValueLabel.Text = "°F";
                highValueLabel.Text = "°F";
            }
            // Minimum and Maximum are assigned before Value so the new value is not clamped
            // against the old range. If the new Minimum were above the current Value, the control
            // would clamp it rather than throw.
            theInputLowValues.Minimum = inputMinimum;
            theInputLowValues.Maximum = inputMaximum;
            theInputHighValues.Minimum = inputMinimum;
            theInputHighValues.Maximum = inputMaximum;
            // Column 4 of the table sets the decimal places for both controls.
            theInputLowValues.DecimalPlaces = Convert.ToInt16((decimal)this.sicaklikDizisi[theInputTypes.SelectedIndex, 4]);
            theInputHighValues.DecimalPlaces = Convert.ToInt16((decimal)this.sicaklikDizisi[theInputTypes.SelectedIndex, 4]);
            theInputLowValues.Value = currentMaxSet;
            theInputHighValues.Value = currentMinSet;
        }

        /// <summary>
        /// Nothing happens until the first device read has finished. This keeps the default
        /// coefficients from overwriting values loaded from the device while the form is filling.
        /// c1 to c4 are register addresses, and row "index" of katsayiDizisi supplies the four
        /// defaults.
        /// </summary>
        private void outputTypesChanged(int index, Panel coefGroup, Panel coef4Group, Label formula, short c1, short c2, short c3, short c4)
        {
            if (this.firstReadFinished)
            {
                this.changeOutputCoefVisibility(index, coefGroup, coef4Group, formula);
                ((RegisterNumericUpDown)this.registerControlsWithAddressKey[c1]).Value = this.katsayiDizisi[index, 0];
                ((RegisterNumericUpDown)this.registerControlsWithAddressKey[c2]).Value = this.katsayiDizisi[index, 1];
                ((RegisterNumericUpDown)this.registerControlsWithAddressKey[c3]).Value = this.katsayiDizisi[index, 2];
                ((RegisterNumericUpDown)this.registerControlsWithAddressKey[c4]).Value = this.katsayiDizisi[index, 3];
            }
        }

        /// <summary>
        /// Output type 0 hides every coefficient. Types 1 to 4 hide the fourth coefficient group.
        /// All other types show both groups. Index must be a valid index into outputFormulas.
        /// </summary>
        private void changeOutputCoefVisibility(int index, Panel coefGroup, Panel coef4Group, Label formula)
        {
            if (index == 0)
            {
                coefGroup.Visible = false;
            }
            else
            {
                coefGroup.Visible = true;
            }
            if ((index >= 1) && (index <= 4))
            {
                coef4Group.Visible = false;
            }
            else
            {
                coef4Group.Visible = true;
            }
            formula.Text = this.outputFormulas[index];
        }

        /// <summary>
        /// Index 0 is mA and index 1 is mV. For any other index, tempIndex 0 means °C and any other
        /// value means °F.
        /// </summary>
        private void setUnitText(int index, int tempIndex, Label lowValueLabel, Label highValueLabel)
        {
            switch (index)
            {
                case 0:
                    lowValueLabel.Text = "mA";
                    highValueLabel.Text = "mA";
                    return;

                case 1:
                    lowValueLabel.Text = "mV";
                    highValueLabel.Text = "mV";
                    return;
            }
            if (tempIndex == 0)
            {
                lowValueLabel.Text = "°C";
                highValueLabel.Text = "°C";
            }
            else
            {
                lowValueLabel.Text = "°F";
                highValueLabel.Text = "°F";
            }
        }

        /// <summary>
        /// Device code 0x13 has a single input and a single output, so only those two tabs are
        /// queued. Every other code writes both inputs and both outputs.
        /// </summary>
        private void saveCurrentConfiguration()
        {
            if (this.device.Code == 0x13)
            {
                this.writeConfigurationRegistersFromScreen(this.input1Tab);
                this.writeConfigurationRegistersFromScreen(this.output1Tab);
            }
            else
            {
                this.writeConfigurationRegistersFromScreen(this.input1Tab);
                this.writeConfigurationRegistersFromScreen(this.input2Tab);
                this.writeConfigurationRegistersFromScreen(this.output1Tab);
                this.writeConfigurationRegistersFromScreen(this.output2Tab);
            }
        }

        /// <summary>
        /// The registers are queued synchronously before the wait screen thread starts, so the
        /// queue is complete by the time that screen appears.
        /// </summary>
        private void writeConfigurationButton_Click(object sender, EventArgs e)
        {
            this.saveCurrentConfiguration();
            Thread thread = new Thread(new ThreadStart(this.OpenWaitScreen));
            thread.Start();
        }

        /// <summary>
        /// This walks the whole control tree of the tab. Only exact RegisterComboBox and
        /// RegisterNumericUpDown types are matched, because GetType() == typeof does not match
        /// subclasses. Combo boxes send their selected index and numeric controls send ReSendValue.
        /// </summary>
        private void writeConfigurationRegistersFromScreen(Control control)
        {
            if (control.GetType() == typeof(RegisterComboBox))
            {
                RegisterComboBox box = (RegisterComboBox)control;
                this.oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, (ushort)box.ConnectedRegister.Address, Convert.ToInt16(box.SelectedIndex)));
            }
            else if (control.GetType() == typeof(RegisterNumericUpDown))
            {
                RegisterNumericUpDown down = (RegisterNumericUpDown)control;
                this.oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, (ushort)down.ConnectedRegister.Address, down.ReSendValue));
            }
            foreach (Control control2 in control.Controls)
            {
                this.writeConfigurationRegistersFromScreen(control2);
            }
        }

        /// <summary>
        /// An empty entry is ignored. Only values in the Int16 range are queued, so Convert.ToInt16
        /// cannot overflow here.
        /// </summary>
        private void saveCalibrationButtonClick(object sender, EventArgs e)
        {
            short c1 = (short)this.lastClickedCalibrationButton.ConnectedRegisterUserControl.ConnectedRegister.Address;
            short value = 0;
            // If the text is not a number, Convert.ToInt32 throws a FormatException.
            if ((this.degiskenDeger.Text != "") && ((Convert.ToInt32(this.degiskenDeger.Text) <= 0x7fff) && (Convert.ToInt32(this.degiskenDeger.Text) >= -32768)))
            {
                value = Convert.ToInt16(this.degiskenDeger.Text);
                this.oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, (ushort)c1, value));
            }
        }

        private void çıkışToolStripMenuItem_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void yazdırToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.printInformation();
        }

        /// <summary>
        /// The preview window is 1024x768 with zoom set to fit.
        /// </summary>
        private void printInformation()
        {
            PrintDocument document = new PrintDocument();
            PrintPreviewDialog dialog = new PrintPreviewDialog
            {
                Document = document,
                Width = 0x400,
                Height = 0x300,
                PrintPreviewControl = { AutoZoom = true }
            };
            document.PrintPage += new PrintPageEventHandler(this.pDoc_PrintPage);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Rows are 20 units apart, starting at y = 120 for the header. The rule sits 5 below the
        /// second row, and registers start at the third row. Everything goes on a single page, and
        /// HasMorePages is never set.
        /// </summary>
        private void pDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Font font = new Font("Arial", 10f);
            Brush black = Brushes.Black;
            int num = 100;
            int x = 700;
            int num3 = 1;
            graphics.DrawString("REG. NAME", font, black, new PointF(80f, (float)(num + (num3 * 20))));
            graphics.DrawString("REG. VALUE", font, black, new PointF(180f, (float)(num + (num3 * 20))));
            graphics.DrawString("DESCRIPTION", font, black, new PointF(280f, (float)(num + (num3 * 20))));
            num3++;
            graphics.DrawLine(Pens.Black, new Point(0x50, (num + (num3 * 20)) + 5), new Point(x, (num + (num3 * 20)) + 5));
            num3++;
            // Addresses 9 through 0x2b are listed. Addresses with no control are skipped without
            // using up a row.
            for (int i = 9; i <= 0x2b; i++)
            {
                string s = "";
                Register connectedRegister = null;
                if (this.registerControlsWithAddressKey[(short)i] == null)
                {
                    continue;
                }
                if (this.registerControlsWithAddressKey[(short)i].GetType() == typeof(RegisterComboBox))
                {
                    // A combo box with no selection has a null SelectedItem, which would throw
                    // here.
                    s = ((RegisterComboBox)this.registerControlsWithAddressKey[(short)i]).SelectedItem.ToString();
                    connectedRegister = ((RegisterComboBox)this.registerControlsWithAddressKey[(short)i]).ConnectedRegister;
                }
                else if (this.registerControlsWithAddressKey[(short)i].GetType() == typeof(RegisterNumericUpDown))
                {
                    s = ((RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)i]).Value.ToString();
                    connectedRegister = ((RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)i]).ConnectedRegister;
                }
                if (connectedRegister != null)
                {
                    graphics.DrawString(connectedRegister.Name, font, black, new PointF(80f, (float)(num + (num3 * 20))));
                    graphics.DrawString(s, font, black, new PointF(180f, (float)(num + (num3 * 20))));
                    graphics.DrawString(connectedRegister.TurkishDescription, font, black, new PointF(280f, (float)(num + (num3 * 20))));
                    num3++;
                }
            }
            font.Dispose();
        }

        private void programHakkındaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox box = new AboutBox();
            box.ShowDialog(this);
        }

        private void almeNixWebSayfasıToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// File layout: the device code first, then for each address from 10 to 0x2b that has a
        /// control, an Int32 register address followed by a decimal value. Controls of any other
        /// type are written as -1 / -1.
        /// </summary>
        private void konfigürasyonuDosyayaYazToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.konfigurasyonKayitDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = this.konfigurasyonKayitDialog.FileName;
                // If an exception is thrown before Close, the writer is not closed.
                FileStream output = new FileStream(this.konfigurasyonKayitDialog.FileName, FileMode.Create, FileAccess.Write);
                BinaryWriter writer = new BinaryWriter(output);
                writer.Write(this.device.Code);
                for (int i = 10; i <= 0x2b; i++)
                {
                    Control control = (Control)this.registerControlsWithAddressKey[(short)i];
                    if (control != null)
                    {
                        int num2 = -1;
                        decimal num3 = new decimal(-1);
                        if (control.GetType() == typeof(RegisterComboBox))
                        {
                            num2 = ((RegisterComboBox)this.registerControlsWithAddressKey[(short)i]).ConnectedRegister.Address;
                            num3 = (decimal)((RegisterComboBox)this.registerControlsWithAddressKey[(short)i]).SelectedIndex;
                        }
                        else if (control.GetType() == typeof(RegisterNumericUpDown))
                        {
                            num2 = ((RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)i]).ConnectedRegister.Address;
                            num3 = ((RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)i]).Value;
                        }
                        writer.Write(num2);
                        writer.Write(num3);
                    }
                }
                writer.Close();
            }
        }

        /// <summary>
        /// The read order must match the save loop exactly. Entries are matched by position only,
        /// so the file has to come from the same device code and the same set of controls.
        /// </summary>
        private void dosyadaKonfigürasyonuOkuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.konfigurasyonYukleDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = this.konfigurasyonYukleDialog.FileName;
                FileStream input = new FileStream(this.konfigurasyonYukleDialog.FileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(input);
                // The file is closed even when a truncated file or a value outside a control's
                // range throws.
                try
                {
                    int index = reader.ReadInt32();
                    // The device code is compared first, so a file from a different device type is
                    // rejected before any control is changed.
                    if (index != this.device.Code)
                    {
                        MessageBox.Show("Configuration file does not belong to the device");
                    }
                    else
                    {
                        // 0x22 is 34 slots, one for each address from 10 to 0x2b. The slot index goes
                        // up even for addresses without a control, so each slot stays tied to its
                        // address.
                        decimal[] numArray = new decimal[0x22];
                        short[] numArray2 = new short[0x22];
                        int[] numArray3 = new int[0x22];
                        int num2 = 0;
                        for (int i = 10; i <= 0x2b; i++)
                        {
                            Control control = (Control)this.registerControlsWithAddressKey[Convert.ToInt16(i)];
                            if (control != null)
                            {
                                numArray2[num2] = Convert.ToInt16(reader.ReadInt32());
                                numArray[num2] = reader.ReadDecimal();
                                if (control.GetType() == typeof(RegisterComboBox))
                                {
                                    // Combo boxes are set immediately. Numeric values are only marked
                                    // with 1 here and applied in a second pass. A selection change can
                                    // reset ranges and values, as inputTypeChanged2 does, so setting
                                    // numbers in the same pass could have them overwritten or clamped.
                                    numArray3[num2] = 0;
                                    ((RegisterComboBox)control).SelectedIndex = Convert.ToInt32(numArray[num2]);
                                }
                                else if (control.GetType() == typeof(RegisterNumericUpDown))
                                {
                                    numArray3[num2] = 1;
                                }
                            }
                            num2++;
                        }
                        // The second pass looks up each numeric control by the address read from the
                        // file, not by the loop address. Setting Value throws if the number is outside
                        // the control's current range.
                        for (int j = 0; j < 0x22; j++)
                        {
                            if (numArray3[j] == 1)
                            {
                                ((RegisterNumericUpDown)this.registerControlsWithAddressKey[Convert.ToInt16(numArray2[j])]).Value = numArray[j];
                            }
                        }
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
        }

        private void UST100Interface_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Ctrl+Alt+O opens the calibration entry dialog. If it returns OK, the calibration tab is
        /// added to the tab control.
        /// </summary>
        private void UST100Interface_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.O) && (e.Modifiers == (Keys.Alt | Keys.Control)))
            {
                CalibrationEntrance entrance = new CalibrationEntrance();
                if (entrance.ShowDialog() == DialogResult.OK)
                {
                    this.extendedTabControl1.TabPages.Add(this.calibrationTab);
                }
            }
        }

        private void yardımToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AboutBox box = new AboutBox();
            box.ShowDialog(this);
        }
    }
}
