using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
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
        /// Shows the window, keeps it on screen for about 2 s and closes it before returning.
        /// </summary>
        /// <remarks>
        /// UST100Interface.OpenWaitScreen creates this form on a short-lived worker thread, calls
        /// Show(), sleeps 2 s and lets the thread end; that thread never pumps messages. On Windows
        /// the window is destroyed together with its thread. Under Mono it is not: the window is
        /// mapped but never painted (an empty black box, because its paint messages wait in the
        /// worker thread's queue) and it stays on screen after the thread has ended. A
        /// System.Windows.Forms.Timer cannot close it either, since its ticks also arrive through
        /// that unpumped queue, and Mono's Application.MessageLoop reports false even on the UI
        /// thread, so it cannot tell the two cases apart.
        /// So this method hides Form.Show (the caller's variable is typed WaitScreen) and pumps the
        /// calling thread's own messages with Application.DoEvents for the display time, which
        /// paints the window, then closes it on the same thread that created it. The caller's
        /// Sleep(2000) that follows only delays the end of its worker thread. Only windows owned by
        /// the calling thread are pumped, so the UI thread is not touched.
        /// </remarks>
        public new void Show()
        {
            base.Show();
            int start = Environment.TickCount;
            while (!IsDisposed && unchecked(Environment.TickCount - start) < displayTime)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            if (!IsDisposed)
            {
                Close();
            }
            Application.DoEvents();
        }
    }
}
