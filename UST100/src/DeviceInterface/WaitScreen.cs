using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UST100.DeviceInterface
{
    /// <summary>
    /// Small borderless "Please wait..." window shown for about 2 s while a configuration is read
    /// or written.
    /// </summary>
    public class WaitScreen : Form
    {
        private Label waitLabel;
        private Panel panel1;
        private IContainer components = null;

        /// <summary>
        /// How long Show keeps the window on screen, in milliseconds.
        /// </summary>
        private const int displayTime = 2000;

        public WaitScreen()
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
            waitLabel = new Label();
            panel1 = new Panel();
            SuspendLayout();
            // 
            // waitLabel
            // 
            waitLabel.Dock = DockStyle.Fill;
            waitLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            waitLabel.Location = new Point(0, 3);
            waitLabel.Name = "waitLabel";
            waitLabel.Size = new Size(220, 57);
            waitLabel.TabIndex = 0;
            waitLabel.Text = "Please wait...";
            waitLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            panel1.BackColor = Color.Tomato;
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(220, 3);
            panel1.TabIndex = 1;
            // 
            // WaitScreen
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(220, 60);
            Controls.Add(waitLabel);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.None;
            Name = "WaitScreen";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "WaitScreen";
            TopMost = true;
            ResumeLayout(false);
        }

        /// <summary>
        /// Shows the window on the thread of the program's first open form (the port picker) and closes
        /// it there after about 2 s.
        /// </summary>
        /// <remarks>
        /// UST100Interface.OpenWaitScreen creates this form on a short-lived worker thread, calls
        /// Show(), sleeps 2 s and lets the thread end; that thread never pumps messages. On Windows
        /// the window is destroyed together with its thread. Under Mono it is not: it stays on screen
        /// unpainted, and a window that its own thread pumps meanwhile makes Mono's X11 driver and
        /// libgdiplus work from two threads at once, which crashes them now and then. So this method
        /// hides Form.Show (the caller's variable is typed WaitScreen) and hands the window to the
        /// UI thread, whose timer closes it. The caller's Sleep(2000) that follows only delays the end
        /// of its worker thread.
        /// </remarks>
        public new void Show()
        {
            // Mono adds and removes open forms under a lock on the collection.
            Form uiForm = null;
            lock (Application.OpenForms)
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!(form is WaitScreen))
                    {
                        uiForm = form;
                        break;
                    }
                }
            }
            uiForm.BeginInvoke(new MethodInvoker(ShowForDisplayTime));
        }

        private void ShowForDisplayTime()
        {
            base.Show();
            Timer timer = new Timer();
            timer.Interval = displayTime;
            timer.Tick += delegate
            {
                timer.Dispose();
                Close();
            };
            timer.Start();
        }
    }
}
