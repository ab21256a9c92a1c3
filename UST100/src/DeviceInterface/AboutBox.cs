using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace UST100.DeviceInterface
{
    /// <summary>
    /// About dialog: product name and version of this assembly, one line of text and OK.
    /// </summary>
    public class AboutBox : Form
    {
        private Label productNameLabel;
        private Label versionLabel;
        private Label descriptionLabel;
        private Button okButton;
        private Panel panel1;
        private IContainer components = null;

        public AboutBox()
        {
            InitializeComponent();
            productNameLabel.Text = AssemblyProduct;
            versionLabel.Text = "Version " + AssemblyVersion;
            Text = "About " + AssemblyProduct;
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
            productNameLabel = new Label();
            versionLabel = new Label();
            descriptionLabel = new Label();
            okButton = new Button();
            panel1 = new Panel();
            SuspendLayout();
            // 
            // productNameLabel
            // 
            productNameLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            productNameLabel.Location = new Point(20, 20);
            productNameLabel.Name = "productNameLabel";
            productNameLabel.Size = new Size(260, 20);
            productNameLabel.TabIndex = 0;
            productNameLabel.Text = "productName";
            // 
            // versionLabel
            // 
            versionLabel.Location = new Point(20, 46);
            versionLabel.Name = "versionLabel";
            versionLabel.Size = new Size(260, 17);
            versionLabel.TabIndex = 1;
            versionLabel.Text = "version";
            // 
            // descriptionLabel
            // 
            descriptionLabel.Location = new Point(20, 72);
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.Size = new Size(260, 32);
            descriptionLabel.TabIndex = 2;
            descriptionLabel.Text = "Configuration and monitoring of UST100 transmitters over Modbus RTU.";
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(200, 116);
            okButton.Name = "okButton";
            okButton.Size = new Size(80, 24);
            okButton.TabIndex = 3;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.BackColor = Color.Tomato;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(300, 3);
            panel1.TabIndex = 4;
            // 
            // AboutBox
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = okButton;
            ClientSize = new Size(300, 154);
            Controls.Add(panel1);
            Controls.Add(okButton);
            Controls.Add(descriptionLabel);
            Controls.Add(versionLabel);
            Controls.Add(productNameLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutBox";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
            ResumeLayout(false);
        }

        /// <summary>
        /// Product and version of this assembly, as the project file sets them.
        /// </summary>
        private static string AssemblyProduct
        {
            get { return ((AssemblyProductAttribute)Attribute.GetCustomAttribute(typeof(AboutBox).Assembly, typeof(AssemblyProductAttribute))).Product; }
        }

        private static string AssemblyVersion
        {
            get { return ((AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(typeof(AboutBox).Assembly, typeof(AssemblyInformationalVersionAttribute))).InformationalVersion; }
        }
    }
}
