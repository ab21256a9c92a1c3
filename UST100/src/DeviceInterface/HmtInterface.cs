using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevLib;
using UST100.Communication;

namespace UST100.DeviceInterface
{
    /// <summary>
    /// Window for CoNi01 v1.0: lists the device's registers by address with the values read once
    /// when the window loads. It does not poll and does not write.
    /// </summary>
    public class HmtInterface : Form
    {
        private ListView registerListView;
        private ColumnHeader nameColumn;
        private ColumnHeader valueColumn;
        private ColumnHeader descriptionColumn;
        private Panel panel1;
        private IContainer components = null;

        private Device device;
        /// <summary>
        /// The device's registers in address order; row i of the list shows register i.
        /// </summary>
        private List<Register> orderedRegisters;

        public HmtInterface(Device device)
        {
            InitializeComponent();
            this.device = device;
            Text = "CoNi 01" + (String.IsNullOrEmpty(device.Name) ? "" : " - " + device.Name);

            orderedRegisters = new List<Register>(device.Registers);
            orderedRegisters.Sort(delegate (Register x, Register y) { return x.Address.CompareTo(y.Address); });
            // Values stay empty until the read in Load succeeds.
            foreach (Register register in orderedRegisters)
            {
                ListViewItem item = new ListViewItem(register.Name);
                item.SubItems.Add("");
                item.SubItems.Add(register.TurkishDescription);
                registerListView.Items.Add(item);
            }
        }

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
            registerListView = new ListView();
            nameColumn = new ColumnHeader();
            valueColumn = new ColumnHeader();
            descriptionColumn = new ColumnHeader();
            panel1 = new Panel();
            SuspendLayout();
            // 
            // registerListView
            // 
            registerListView.Columns.AddRange(new ColumnHeader[] {
            nameColumn,
            valueColumn,
            descriptionColumn});
            registerListView.Dock = DockStyle.Fill;
            registerListView.FullRowSelect = true;
            registerListView.GridLines = true;
            registerListView.HideSelection = false;
            registerListView.Location = new Point(0, 3);
            registerListView.MultiSelect = false;
            registerListView.Name = "registerListView";
            registerListView.Size = new Size(584, 418);
            registerListView.TabIndex = 0;
            registerListView.UseCompatibleStateImageBehavior = false;
            registerListView.View = View.Details;
            // 
            // nameColumn
            // 
            nameColumn.Text = "Name";
            nameColumn.Width = 160;
            // 
            // valueColumn
            // 
            valueColumn.Text = "Value";
            valueColumn.TextAlign = HorizontalAlignment.Right;
            valueColumn.Width = 80;
            // 
            // descriptionColumn
            // 
            descriptionColumn.Text = "Description";
            descriptionColumn.Width = 320;
            // 
            // panel1
            // 
            panel1.BackColor = Color.Tomato;
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(584, 3);
            panel1.TabIndex = 1;
            // 
            // HmtInterface
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(584, 421);
            Controls.Add(registerListView);
            Controls.Add(panel1);
            Name = "HmtInterface";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CoNi 01";
            Load += new EventHandler(HmtInterface_Load);
            ResumeLayout(false);
        }

        /// <summary>
        /// Reads holding registers 0 to the highest register address of unit 1 once, on the port
        /// the picker stored in ProgramProperties.CommPort, and shows the values. On any failure
        /// the picker's connection message is shown and the values stay empty.
        /// </summary>
        private void HmtInterface_Load(object sender, EventArgs e)
        {
            if (orderedRegisters.Count == 0)
                return;
            int count = orderedRegisters[orderedRegisters.Count - 1].Address + 1;
            if (count <= 0)
                return;

            ModbusRTU rtu = null;
            short[] values = null;
            try
            {
                rtu = new ModbusRTU();
                rtu.OpenProtocol();
                values = rtu.ReadMultipleHoldingRegisters(1, 0, (ushort)count);
            }
            catch (Exception)
            {
                values = null;
            }
            finally
            {
                ClosePort(rtu);
            }

            if (values == null)
            {
                MessageBox.Show(this, "Can not establish connection", "CoNi01", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            registerListView.BeginUpdate();
            for (int i = 0; i < orderedRegisters.Count; i++)
            {
                Register register = orderedRegisters[i];
                if (register.Address >= 0 && register.Address < values.Length)
                {
                    register.Value = values[register.Address];
                    registerListView.Items[i].SubItems[1].Text = register.Value.ToString();
                }
            }
            registerListView.EndUpdate();
        }

        /// <summary>
        /// CloseProtocol throws when OpenProtocol never created the connection, and on a port whose
        /// open failed before the handle was created it would close an invalid handle (0). PortOpen
        /// is true from the moment the handle exists, also when OpenProtocol threw later while
        /// setting the port up, so the port is closed exactly when it is really open.
        /// </summary>
        private static void ClosePort(ModbusRTU rtu)
        {
            if (rtu == null)
                return;
            try
            {
                if (rtu.PortOpen)
                    rtu.CloseProtocol();
            }
            catch (Exception)
            {
                // Nothing was opened (PortOpen throws before OpenProtocol got as far as creating
                // the connection) or closing failed; there is nothing more to release.
            }
        }
    }
}
