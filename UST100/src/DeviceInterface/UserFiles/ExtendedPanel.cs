/*
 * Draws a panel whose four border edges each have their own width, color and line style. OnPaint
 * lets the base Panel paint first, then draws all four edges inside the client rectangle with
 * ControlPaint.DrawBorder, using the twelve edge fields. Every property setter calls Invalidate,
 * and so does OnResize, so any change of setting or size leads to a fresh paint. The components
 * container is created in the constructor and released in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UST100.DeviceInterface.UserFiles
{
    public class ExtendedPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// By default each edge is one pixel wide, solid and black.
        /// </summary>
        private int leftWidth = 1;
        private int rightWidth = 1;
        private int topWidth = 1;
        private int bottomWidth = 1;
        private Color leftColor = Color.Black;
        private Color rightColor = Color.Black;
        private Color topColor = Color.Black;
        private Color bottomColor = Color.Black;
        private ButtonBorderStyle leftStyle = ButtonBorderStyle.Solid;
        private ButtonBorderStyle rightStyle = ButtonBorderStyle.Solid;
        private ButtonBorderStyle topStyle = ButtonBorderStyle.Solid;
        private ButtonBorderStyle bottomStyle = ButtonBorderStyle.Solid;
        /// <summary>
        /// Created by InitializeComponent and disposed only in Dispose(true).
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ExtendedPanel()
        {
            InitializeComponent();
        }

        
        /// <summary>
        /// The base paint runs first so the panel background lies beneath the borders. DrawBorder
        /// takes its edges in the order left, top, right, bottom, which differs from the field
        /// order, so keep each edge's color, width and style grouped when editing the call.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(
                e.Graphics, this.ClientRectangle,
                leftColor, leftWidth, leftStyle,
                topColor, topWidth, topStyle,
                rightColor, rightWidth, rightStyle,
                bottomColor, bottomWidth, bottomStyle
                );
        }

        /// <summary>
        /// The whole panel must repaint on resize, or borders painted at the old size stay on
        /// screen.
        /// </summary>
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            this.Invalidate();
        }


        #region Public properties
        /// <summary>
        /// The category names group each edge's width, color and style together in the designer's
        /// property grid.
        /// </summary>
        [CategoryAttribute("ZLeftBorder")]
        public int LeftWidth
        {
            get { return leftWidth; }
            // Invalidate only queues a repaint, so several setter calls in a row end up as one
            // OnPaint.
            set { leftWidth = value; this.Invalidate(); }
        }
        [CategoryAttribute("ZLeftBorder")]
        public Color LeftColor
        {
            get { return leftColor; }
            set { leftColor = value; this.Invalidate(); }
        }
        [CategoryAttribute("ZLeftBorder")]
        public ButtonBorderStyle LeftStyle
        {
            get { return leftStyle; }
            set { leftStyle = value; this.Invalidate(); }
        }

        [CategoryAttribute("ZRightBorder")]
        public int RightWidth
        {
            get { return rightWidth; }
            set { rightWidth = value; this.Invalidate(); }
        }
        [CategoryAttribute("ZRightBorder")]
        public Color RightColor
        {
            get { return rightColor; }
            set { rightColor = value; this.Invalidate(); }
        }

        [CategoryAttribute("ZRightBorder")]
        public ButtonBorderStyle RightStyle
        {
            get { return rightStyle; }
            set { rightStyle = value; this.Invalidate(); }
        }

        [CategoryAttribute("ZTopBorder")]
        public int TopWidth
        {
            get { return topWidth; }
            set { topWidth = value; this.Invalidate(); }
        }
        [CategoryAttribute("ZTopBorder")]
        public Color TopColor
        {
            get { return topColor; }
            set { topColor = value; this.Invalidate(); }
        }

        [CategoryAttribute("ZTopBorder")]
        public ButtonBorderStyle TopStyle
        {
            get { return topStyle; }
            set { topStyle = value; this.Invalidate(); }
        }

        [CategoryAttribute("ZBottomBorder")]
        public int BottomWidth
        {
            get { return bottomWidth; }
            set { bottomWidth = value; this.Invalidate(); }
        }

        [CategoryAttribute("ZBottomBorder")]
        public Color BottomColor
        {
            get { return bottomColor; }
            set { bottomColor = value; this.Invalidate(); }
        }

        [CategoryAttribute("ZBottomBorder")]
        public ButtonBorderStyle BottomStyle
        {
            get { return bottomStyle; }
            set { bottomStyle = value; this.Invalidate(); }
        }

        #endregion Public properties

        #region Destructor
        protected override void Dispose(bool disposing)
        {
            // The components are released only on an explicit Dispose, not on the finalizer path
            // where disposing is false; base.Dispose must still run in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Destructor

        #region Private methods
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion Private methods
    }
}
