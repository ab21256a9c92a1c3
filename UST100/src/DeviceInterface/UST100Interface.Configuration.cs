/*
 * Manages the device configuration screen of a Windows Forms form. When types change it adjusts
 * the ranges, scaling and unit labels of register-bound input and output controls. It queues
 * register writes into oncelikliYazmaPaketKuyrugu from whole tab pages, from single calibration
 * entries or from file contents. Controls are found through registerControlsWithAddressKey by
 * register address, and the same address walk drives printing, saving and loading. Saving to a
 * file and loading from it must see the same set of addresses with controls, because file entries
 * are matched to controls by their order.
 */
namespace UST100.DeviceInterface
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using DevLib;
    using UST100.DeviceInterface.RegisterControls;
    using UST100.DeviceInterface.UserFiles;
    using UST100.Utilities;

    public partial class UST100Interface : Form
    {
        /// <summary>
        /// Releases the designer's components container only when called with disposing true; when
        /// disposing is false only the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sensor 1 reads its controls from register addresses 10, 11, 12, 17 and 15, and any
        /// other sensor number reads those of sensor 2. The selected input type indexes a row
        /// of sicaklikDizisi, whose column 4 gives the decimal places.
        /// </summary>
        private void inputTypeChanged(int sensorNumber, bool isDefault)
        {
            // All eight locals are filled from one of two fixed address sets, so everything after
            // the branch works on them without knowing which sensor was chosen.
            RegisterComboBox theInputTypes = null;
            RegisterNumericUpDown theInputLowValues = null;
            RegisterNumericUpDown theInputHighValues = null;
            RegisterNumericUpDown cjcTemperature = null;
            Label tuLabel = null;
            Label lowValueLabel = null;
            Label highValueLabel = null;
            RegisterComboBox theInputUnits = null;
            if (sensorNumber == 1)
            {
                theInputTypes = (RegisterComboBox)this.registerControlsWithAddressKey[(short)10];
                theInputLowValues = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)11];
                theInputHighValues = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)12];
                cjcTemperature = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)17];
                theInputUnits = (RegisterComboBox)this.registerControlsWithAddressKey[(short)15];
                tuLabel = this.input1TULabel1;
                lowValueLabel = this.input1TULabel2;
                highValueLabel = this.input1TULabel3;
                // The visibility update runs with the new input type before any range or unit is
                // worked out below.
                this.changeInputTypeVisibility(1, (short)theInputTypes.SelectedIndex);
            }
            else
            {
                theInputTypes = (RegisterComboBox)this.registerControlsWithAddressKey[(short)19];
                theInputLowValues = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)20];
                theInputHighValues = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)21];
                cjcTemperature = (RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)26];
                theInputUnits = (RegisterComboBox)this.registerControlsWithAddressKey[(short)24];
                tuLabel = this.input2TULabel1;
                lowValueLabel = this.input2TULabel2;
                highValueLabel = this.input2TULabel3;
                this.changeInputTypeVisibility(2, (short)theInputTypes.SelectedIndex);
            }
            decimal inputMinimum = 0;
            decimal inputMaximum = 0;
            decimal lowValue = 0;
            decimal highValue = 0;
            // Input types 0 and 1 take their range straight from the table row and ignore both
            // isDefault and the unit selection. Any higher type is a temperature type whose unit
            // combo picks the branch: index 0 gives °C and any other index gives °F.
            if (theInputTypes.SelectedIndex == 0)
            {
                inputMinimum = this.sicaklikDizisi[theInputTypes.SelectedIndex, 0];
                inputMaximum = this.sicaklikDizisi[theInputTypes.SelectedIndex, 1];
                lowValue = this.sicaklikDizisi[theInputTypes.SelectedIndex, 2];
                highValue = this.sicaklikDizisi[theInputTypes.SelectedIndex, 3];
                // new decimal(1, 0, 0, false, 3) is 1 with scale 3, so both limit controls get a
                // MulCoefficient of 0.001; the mV branch uses 2 with scale 3, which is 0.002.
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
                lowValue = this.sicaklikDizisi[theInputTypes.SelectedIndex, 2];
                highValue = this.sicaklikDizisi[theInputTypes.SelectedIndex, 3];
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
                // When isDefault is false, the table row supplies the limits and values unchanged.
                // When it is true, the controls' current limits and values, plus the CJC
                // temperature, are passed through GeneralFunctions.FahrenheitToCelcius instead of
                // being reset from the table.
                if (!isDefault)
                {
                    inputMinimum = this.sicaklikDizisi[theInputTypes.SelectedIndex, 0];
                    inputMaximum = this.sicaklikDizisi[theInputTypes.SelectedIndex, 1];
                    lowValue = this.sicaklikDizisi[theInputTypes.SelectedIndex, 2];
                    highValue = this.sicaklikDizisi[theInputTypes.SelectedIndex, 3];
                }
                else
                {
                    // Both new limits come from theInputLowValues alone; the high control's
                    // current Minimum and Maximum are not read, so both controls end up sharing
                    // one range.
                    inputMinimum = GeneralFunctions.FahrenheitToCelcius(theInputLowValues.Minimum);
                    inputMaximum = GeneralFunctions.FahrenheitToCelcius(theInputLowValues.Maximum);
                    lowValue = GeneralFunctions.FahrenheitToCelcius(theInputLowValues.Value);
                    highValue = GeneralFunctions.FahrenheitToCelcius(theInputHighValues.Value);
                    // The CJC value is saved before its range changes so that it can be converted
                    // from its old reading; its new range comes from constants rather than from
                    // the table.
                    decimal value = cjcTemperature.Value;
                    // -20 to 100 here and -4 to 212 in the °F branch are the same span under the
                    // usual °C to °F relation (-20 × 1.8 + 32 = -4, 100 × 1.8 + 32 = 212). The
                    // scaling follows the same pattern: 0.1 here and 0.2 there.
                    cjcTemperature.Minimum = new decimal(-20);
                    cjcTemperature.Maximum = new decimal(100);
                    cjcTemperature.MulCoefficient = new decimal(1, 0, 0, false, 1);
                    cjcTemperature.Value = GeneralFunctions.FahrenheitToCelcius(value);
                }
                tuLabel.Text = "°C";
                lowValueLabel.Text = "°C";
                highValueLabel.Text = "°C";
            }
            else
            {
                theInputHighValues.MulCoefficient = new decimal(2, 0, 0, false, 1);
                theInputLowValues.MulCoefficient = new decimal(2, 0, 0, false, 1);
                // Mirrors the °C branch. From the table, each of the four values is converted with
                // GeneralFunctions.CelciusToFahrenheit. With isDefault, the controls' current
                // limits and values, and the CJC temperature, go through that same function.
                if (!isDefault)
                {
                    inputMinimum = GeneralFunctions.CelciusToFahrenheit(this.sicaklikDizisi[theInputTypes.SelectedIndex, 0]);
                    inputMaximum = GeneralFunctions.CelciusToFahrenheit(this.sicaklikDizisi[theInputTypes.SelectedIndex, 1]);
                    lowValue = GeneralFunctions.CelciusToFahrenheit(this.sicaklikDizisi[theInputTypes.SelectedIndex, 2]);
                    highValue = GeneralFunctions.CelciusToFahrenheit(this.sicaklikDizisi[theInputTypes.SelectedIndex, 3]);
                }
                else
                {
                    inputMinimum = GeneralFunctions.CelciusToFahrenheit(theInputLowValues.Minimum);
                    inputMaximum = GeneralFunctions.CelciusToFahrenheit(theInputLowValues.Maximum);
                    lowValue = GeneralFunctions.CelciusToFahrenheit(theInputLowValues.Value);
                    highValue = GeneralFunctions.CelciusToFahrenheit(theInputHighValues.Value);
                    decimal value = cjcTemperature.Value;
                    cjcTemperature.Minimum = new decimal(-4);
                    cjcTemperature.Maximum = new decimal(212);
                    cjcTemperature.MulCoefficient = new decimal(2, 0, 0, false, 1);
                    cjcTemperature.Value = GeneralFunctions.CelciusToFahrenheit(value);
                }
                tuLabel.Text = "°F";
                lowValueLabel.Text = "°F";
                highValueLabel.Text = "°F";
            }
            // Limits are applied before DecimalPlaces and Value so that lowValue and highValue are
            // set against the range they were worked out for, not against the previous input
            // type's range.
            theInputLowValues.Minimum = inputMinimum;
            theInputLowValues.Maximum = inputMaximum;
            theInputHighValues.Minimum = inputMinimum;
            theInputHighValues.Maximum = inputMaximum;
            theInputLowValues.DecimalPlaces = Convert.ToInt16(this.sicaklikDizisi[theInputTypes.SelectedIndex, 4]);
            theInputHighValues.DecimalPlaces = Convert.ToInt16(this.sicaklikDizisi[theInputTypes.SelectedIndex, 4]);
            theInputLowValues.Value = lowValue;
            theInputHighValues.Value = highValue;
        }

        /// <summary>
        /// Fills the four coefficient controls at addresses c1 to c4 from row index of
        /// katsayiDizisi, columns 0 to 3 in that order, after updating the coefficient panels.
        /// Until firstReadFinished is true a type change does nothing, so neither the panels nor
        /// the coefficient values are touched.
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
        /// Two independent visibility rules apply: coefGroup is hidden only for index 0, and
        /// coef4Group only for indices 1 to 4. For example, index 3 shows coefGroup and hides
        /// coef4Group, index 5 shows both, and index 0 hides coefGroup while coef4Group stays
        /// visible. outputFormulas must hold an entry for every index that reaches here.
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
        /// Sets only the low and high labels, using the same rule as inputTypeChanged. Type 0 is mA
        /// and type 1 is mV, and both return early. For any other type, tempIndex 0 gives °C and
        /// any other value gives °F; for example, index 4 with tempIndex 1 gives °F.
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
        /// Device code 19 has a single input and a single output, so only those two tabs are
        /// queued. Every other code writes both inputs and both outputs.
        /// </summary>
        private void saveCurrentConfiguration()
        {
            // Tabs are walked input before output, and their packets reach the queue in that same
            // order.
            if (this.device.Code == 19)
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
        /// Writes are queued on the UI thread before OpenWaitScreen starts on a separate thread, so
        /// all packets for the current screen are already in oncelikliYazmaPaketKuyrugu when it
        /// begins.
        /// </summary>
        private void writeConfigurationButton_Click(object sender, EventArgs e)
        {
            this.saveCurrentConfiguration();
            Thread thread = new Thread(new ThreadStart(this.OpenWaitScreen));
            thread.Start();
        }

        /// <summary>
        /// Walks the control tree depth first, parent before children, and enqueues one WritePacket
        /// per register control found. Matching uses the exact runtime type, so a type derived from
        /// RegisterComboBox or RegisterNumericUpDown is not written itself, though its children are
        /// still visited. A combo box writes its SelectedIndex as a short, and a numeric control
        /// writes ReSendValue.
        /// </summary>
        private void writeConfigurationRegistersFromScreen(Control control)
        {
            if (control.GetType() == typeof(RegisterComboBox))
            {
                RegisterComboBox comboBox = (RegisterComboBox)control;
                this.oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, (ushort)comboBox.ConnectedRegister.Address, Convert.ToInt16(comboBox.SelectedIndex)));
            }
            else if (control.GetType() == typeof(RegisterNumericUpDown))
            {
                RegisterNumericUpDown numericUpDown = (RegisterNumericUpDown)control;
                this.oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, (ushort)numericUpDown.ConnectedRegister.Address, numericUpDown.ReSendValue));
            }
            // Children are visited even when the control itself was a register control, in the
            // order of its Controls collection.
            foreach (Control child in control.Controls)
            {
                this.writeConfigurationRegistersFromScreen(child);
            }
        }

        private void saveCalibrationButtonClick(object sender, EventArgs e)
        {
            // lastClickedCalibrationButton has to be set by an earlier button click, since the
            // target address is taken from the register of its connected control.
            short address = this.lastClickedCalibrationButton.ConnectedRegisterUserControl.ConnectedRegister.Address;
            short value = 0;
            // Empty text writes nothing, and numbers outside -32768..32767 are dropped without any
            // message. For example, 40000 is rejected, while -5 is written as -5 to the address.
            if ((this.degiskenDeger.Text != "") && ((Convert.ToInt32(this.degiskenDeger.Text) <= short.MaxValue) && (Convert.ToInt32(this.degiskenDeger.Text) >= short.MinValue)))
            {
                value = Convert.ToInt16(this.degiskenDeger.Text);
                this.oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, (ushort)address, value));
            }
        }

        private void çıkışToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing through base.Close raises the form's closing events, as any other close
            // would.
            base.Close();
        }

        private void yazdırToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.printInformation();
        }

        private void printInformation()
        {
            PrintDocument document = new PrintDocument();
            PrintPreviewDialog dialog = new PrintPreviewDialog
            {
                Document = document,
                Width = 1024,
                Height = 768,
                PrintPreviewControl = { AutoZoom = true }
            };
            // The handler is attached before ShowDialog so that the preview can render its page
            // through pDoc_PrintPage.
            document.PrintPage += new PrintPageEventHandler(this.pDoc_PrintPage);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Draws one page: a header row at y = 120 (top 100 plus row 1 × 20), a rule at y = 145,
        /// and one 20-pixel row per listed register from y = 160, in columns at x = 80, 180 and
        /// 280. For example, the fifth register that has a control lands on row 7, at y = 240.
        /// HasMorePages is never set, so the output is a single page.
        /// </summary>
        private void pDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Font font = new Font("Arial", 10f);
            Brush black = Brushes.Black;
            int top = 100;
            int lineEnd = 700;
            int row = 1;
            graphics.DrawString("REG. NAME", font, black, new PointF(80f, top + (row * 20)));
            graphics.DrawString("REG. VALUE", font, black, new PointF(180f, top + (row * 20)));
            graphics.DrawString("DESCRIPTION", font, black, new PointF(280f, top + (row * 20)));
            row++;
            graphics.DrawLine(Pens.Black, new Point(80, (top + (row * 20)) + 5), new Point(lineEnd, (top + (row * 20)) + 5));
            row++;
            // Addresses 9 through 43 are listed. Addresses with no control are skipped without
            // using up a row.
            for (int i = 9; i <= 43; i++)
            {
                string value = "";
                Register connectedRegister = null;
                if (this.registerControlsWithAddressKey[(short)i] == null)
                {
                    continue;
                }
                // Combo boxes print their SelectedItem text and numeric controls their Value; a
                // control of any other type leaves connectedRegister null and so gets no row.
                if (this.registerControlsWithAddressKey[(short)i].GetType() == typeof(RegisterComboBox))
                {
                    value = ((RegisterComboBox)this.registerControlsWithAddressKey[(short)i]).SelectedItem.ToString();
                    connectedRegister = ((RegisterComboBox)this.registerControlsWithAddressKey[(short)i]).ConnectedRegister;
                }
                else if (this.registerControlsWithAddressKey[(short)i].GetType() == typeof(RegisterNumericUpDown))
                {
                    value = ((RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)i]).Value.ToString();
                    connectedRegister = ((RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)i]).ConnectedRegister;
                }
                if (connectedRegister != null)
                {
                    graphics.DrawString(connectedRegister.Name, font, black, new PointF(80f, top + (row * 20)));
                    graphics.DrawString(value, font, black, new PointF(180f, top + (row * 20)));
                    graphics.DrawString(connectedRegister.TurkishDescription, font, black, new PointF(280f, top + (row * 20)));
                    row++;
                }
            }
            // Only the font created here is disposed; Brushes.Black is a shared system brush and
            // is left alone.
            font.Dispose();
        }

        private void programHakkındaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally with this form as owner; yardımToolStripMenuItem1_Click opens the same
            // dialog.
            AboutBox box = new AboutBox();
            box.ShowDialog(this);
        }

        private void almeNixWebSayfasıToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// File layout: the device code first, then for each address from 10 to 43 that has a
        /// control, an Int32 register address followed by a decimal value. Controls of any other
        /// type are written as -1 / -1.
        /// </summary>
        private void konfigürasyonuDosyayaYazToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only addresses with a control are written, so the entry count depends on which
            // controls are registered at save time. Each entry takes 20 bytes: BinaryWriter writes
            // the Int32 address in 4 bytes and the decimal in 16. A combo box stores its
            // SelectedIndex as a decimal. Closing the writer also closes the FileStream.
            if (this.konfigurasyonKayitDialog.ShowDialog() == DialogResult.OK)
            {
                FileStream output = new FileStream(this.konfigurasyonKayitDialog.FileName, FileMode.Create, FileAccess.Write);
                BinaryWriter writer = new BinaryWriter(output);
                writer.Write(this.device.Code);
                for (int i = 10; i <= 43; i++)
                {
                    Control control = (Control)this.registerControlsWithAddressKey[(short)i];
                    if (control != null)
                    {
                        int address = -1;
                        decimal value = -1;
                        if (control.GetType() == typeof(RegisterComboBox))
                        {
                            address = ((RegisterComboBox)this.registerControlsWithAddressKey[(short)i]).ConnectedRegister.Address;
                            value = ((RegisterComboBox)this.registerControlsWithAddressKey[(short)i]).SelectedIndex;
                        }
                        else if (control.GetType() == typeof(RegisterNumericUpDown))
                        {
                            address = ((RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)i]).ConnectedRegister.Address;
                            value = ((RegisterNumericUpDown)this.registerControlsWithAddressKey[(short)i]).Value;
                        }
                        writer.Write(address);
                        writer.Write(value);
                    }
                }
                writer.Close();
            }
        }

        private void dosyadaKonfigürasyonuOkuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.konfigurasyonYukleDialog.ShowDialog() == DialogResult.OK)
            {
                FileStream input = new FileStream(this.konfigurasyonYukleDialog.FileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(input);
                // The file is closed even when a truncated file or a value outside a control's
                // range throws.
                try
                {
                    // The first Int32 must match device.Code; on a mismatch a message is shown and
                    // nothing more is read or changed.
                    int deviceCode = reader.ReadInt32();
                    if (deviceCode != this.device.Code)
                    {
                        MessageBox.Show("Configuration file does not belong to the device");
                    }
                    else
                    {
                        // 34 slots, one for each address from 10 to 43. The slot index goes
                        // up even for addresses without a control, so each slot stays tied to its
                        // address.
                        decimal[] values = new decimal[34];
                        short[] addresses = new short[34];
                        int[] controlKinds = new int[34];
                        int slot = 0;
                        for (int i = 10; i <= 43; i++)
                        {
                            Control control = (Control)this.registerControlsWithAddressKey[Convert.ToInt16(i)];
                            if (control != null)
                            {
                                // An entry is read for every address that has a control, even one
                                // of neither known type, so the reader stays in step with the
                                // file. The address read from the file is used only for numeric
                                // controls; combo boxes are set through the control at i.
                                addresses[slot] = Convert.ToInt16(reader.ReadInt32());
                                values[slot] = reader.ReadDecimal();
                                if (control.GetType() == typeof(RegisterComboBox))
                                {
                                    // Combo boxes are set immediately. Numeric values are only marked
                                    // with 1 here and applied in a second pass. A selection change can
                                    // reset ranges and values, as inputTypeChanged does, so setting
                                    // numbers in the same pass could have them overwritten or clamped.
                                    controlKinds[slot] = 0;
                                    ((RegisterComboBox)control).SelectedIndex = Convert.ToInt32(values[slot]);
                                }
                                else if (control.GetType() == typeof(RegisterNumericUpDown))
                                {
                                    controlKinds[slot] = 1;
                                }
                            }
                            slot++;
                        }
                        // The second pass looks numeric controls up by the address stored in the
                        // file, not by the loop index. Slots that held no control or a combo box
                        // keep kind 0 and are skipped.
                        for (int j = 0; j < 34; j++)
                        {
                            if (controlKinds[j] == 1)
                            {
                                ((RegisterNumericUpDown)this.registerControlsWithAddressKey[addresses[j]]).Value = values[j];
                            }
                        }
                    }
                }
                finally
                {
                    // Closing the reader also closes the FileStream opened above.
                    reader.Close();
                }
            }
        }

        private void UST100Interface_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void UST100Interface_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Ctrl+Alt exactly, so Ctrl+Alt+Shift+O does not match.
            if ((e.KeyCode == Keys.O) && (e.Modifiers == (Keys.Alt | Keys.Control)))
            {
                CalibrationEntrance entrance = new CalibrationEntrance();
                if (entrance.ShowDialog() == DialogResult.OK)
                {
                    // The calibration tab is added only after CalibrationEntrance closes with OK;
                    // any other result leaves the tabs unchanged.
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
