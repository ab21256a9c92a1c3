using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UST100.DeviceInterface
{
    /// <summary>
    /// Asks before the calibration tab is added (Ctrl+Alt+O): OK gives DialogResult.OK, Cancel
    /// or Esc gives DialogResult.Cancel.
    /// </summary>
    public class CalibrationEntrance : Form
    {
        private Label questionLabel;
        private Button okButton;
        private Button cancelButton;
        private Panel panel1;
        private IContainer components = null;

        public CalibrationEntrance()
        {
            InitializeComponent();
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
            questionLabel = new Label();
            okButton = new Button();
            cancelButton = new Button();
            panel1 = new Panel();
            SuspendLayout();
            // 
            // questionLabel
            // 
            questionLabel.Location = new Point(12, 15);
            questionLabel.Name = "questionLabel";
            questionLabel.Size = new Size(236, 40);
            questionLabel.TabIndex = 0;
            questionLabel.Text = "Enter calibration mode?";
            questionLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(40, 68);
            okButton.Name = "okButton";
            okButton.Size = new Size(80, 24);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(140, 68);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(80, 24);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.BackColor = Color.Tomato;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(260, 3);
            panel1.TabIndex = 3;
            // 
            // CalibrationEntrance
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(260, 106);
            Controls.Add(panel1);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(questionLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CalibrationEntrance";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Calibration";
            ResumeLayout(false);
        }
    }
}
