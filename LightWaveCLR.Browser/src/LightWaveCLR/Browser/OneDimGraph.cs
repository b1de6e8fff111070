/*
 * A Windows Forms window that plots a one-dimensional profile of float samples as a polyline
 * across a scrollable panel. A read-only spin box selects a pixel position, and a label shows that
 * position converted to millimetres from the centre. The owner sets PositionMax, PositionPitch,
 * Mode and the colours, then assigns Data, which sizes the point buffer and repaints. The Paint
 * handler maps each sample into the panel and overlays guide lines and axis labels chosen by Mode.
 * The close button raises PressCloseBtn to its subscribers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LightWaveCLR.Browser
{
    public class OneDimGraph : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel pnlControl;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        internal System.Windows.Forms.NumericUpDown numUpDownPixPos;
        private System.Windows.Forms.Label lblPhysPos;
        private Panel pnlMain;
        private Label lblPosAxis;
        private Panel panel1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Backing delegate for PressCloseBtn; btnClose_Click invokes it.
        /// </summary>
        private System.EventHandler pressCloseBtnHandler;
        public event System.EventHandler PressCloseBtn
        {
            add
            {
                pressCloseBtnHandler += value;
            }
            remove
            {
                pressCloseBtnHandler -= value;
            }
        }

        private Color backColor = Color.MintCream;
        private Color graphColor = Color.Black;

        private int position;
        /// <summary>
        /// The same spin box instance as numUpDownPixPos, assigned in the constructor, so callers
        /// can hook its events directly.
        /// </summary>
        public readonly NumericUpDown PositionControl;

        /// <summary>
        /// PositionMax + 1, used as the sample count. The millimetre readout measures from its
        /// half.
        /// </summary>
        private int nn;
        private double pitch;
        /// <summary>
        /// Reused between paints and refilled each time; its length tracks the last Data assigned.
        /// </summary>
        private PointF[] pts;

        public OneDimGraph()
        {
            InitializeComponent();
            // Starting empty lets a paint before any Data fill a zero-width area and skip the loop
            // that reads _Data, which is still null.
            this.pts = new PointF[0];
            this.position = -1;
            this.PositionControl = this.numUpDownPixPos;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            this.pnlControl = new System.Windows.Forms.Panel();
            this.lblPosAxis = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPhysPos = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numUpDownPixPos = new System.Windows.Forms.NumericUpDown();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownPixPos)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControl
            // 
            this.pnlControl.BackColor = System.Drawing.SystemColors.Control;
            this.pnlControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlControl.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblPosAxis,
            this.label3,
            this.lblPhysPos,
            this.label1,
            this.numUpDownPixPos});
            this.pnlControl.Location = new System.Drawing.Point(12, 21);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(476, 43);
            this.pnlControl.TabIndex = 0;
            // 
            // lblPosAxis
            // 
            this.lblPosAxis.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblPosAxis.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblPosAxis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPosAxis.Location = new System.Drawing.Point(12, 3);
            this.lblPosAxis.Name = "lblPosAxis";
            this.lblPosAxis.Size = new System.Drawing.Size(35, 32);
            this.lblPosAxis.TabIndex = 5;
            this.lblPosAxis.Text = "W";
            this.lblPosAxis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(264, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 37);
            this.label3.TabIndex = 4;
            this.label3.Text = "物理座標：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPhysPos
            // 
            this.lblPhysPos.BackColor = System.Drawing.SystemColors.Control;
            this.lblPhysPos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPhysPos.Location = new System.Drawing.Point(352, 7);
            this.lblPhysPos.Name = "lblPhysPos";
            this.lblPhysPos.Size = new System.Drawing.Size(106, 25);
            this.lblPhysPos.TabIndex = 3;
            this.lblPhysPos.Text = "00.0000mm";
            this.lblPhysPos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(56, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 37);
            this.label1.TabIndex = 2;
            this.label1.Text = "ピクセル座標：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numUpDownPixPos
            // 
            this.numUpDownPixPos.Location = new System.Drawing.Point(160, 8);
            this.numUpDownPixPos.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numUpDownPixPos.Name = "numUpDownPixPos";
            this.numUpDownPixPos.ReadOnly = true;
            this.numUpDownPixPos.Size = new System.Drawing.Size(94, 22);
            this.numUpDownPixPos.TabIndex = 1;
            this.numUpDownPixPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUpDownPixPos.ValueChanged += new System.EventHandler(this.numUpDownPixPos_ValueChanged);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(520, 24);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 38);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "閉じる";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(632, 209);
            this.pnlMain.TabIndex = 1;
            this.pnlMain.Resize += new System.EventHandler(this.pnlMain_Resize);
            this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
            // 
            // panel1
            // 
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pnlControl,
            this.btnClose});
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 209);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(632, 74);
            this.panel1.TabIndex = 0;
            // 
            // OneDimGraph
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.ClientSize = new System.Drawing.Size(632, 283);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pnlMain,
            this.panel1});
            this.MinimumSize = new System.Drawing.Size(640, 0);
            this.Name = "OneDimGraph";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "断面分布";
            this.pnlControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownPixPos)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private float[] _Data;
        public float[] Data
        {
            set
            {
                // Reallocates only when the sample count changes, since every paint recomputes all
                // points anyway.
                if (value.Length != pts.Length) pts = new PointF[value.Length];
                _Data = value;
                // One pixel of scroll width per sample, so data wider than the panel scrolls
                // horizontally.
                pnlMain.AutoScrollMinSize = new Size(_Data.Length, 0);
                pnlMain.Invalidate();
            }
        }

        public int Position
        {
            get { return position; }
            // Setting Value raises ValueChanged only when the value changes, so the handler is
            // also called here to update the stored position and the millimetre label when it
            // does not. A value outside Minimum..Maximum makes NumericUpDown throw. Until the
            // first assignment, position stays at -1.
            set
            {
                numUpDownPixPos.Value = value;
                numUpDownPixPos_ValueChanged(this, EventArgs.Empty);
            }
        }

        public int PositionMax
        {
            get { return (int)numUpDownPixPos.Maximum; }
            set
            {
                // Example: PositionMax 511 gives nn 512.
                nn = value + 1;  // データ長
                numUpDownPixPos.Maximum = value;
            }
        }

        public double PositionPitch
        {
            // Read as metres per pixel. The readout divides by 0.001 to get millimetres.
            set { this.pitch = value; }
        }

        public string PositionText
        {
            set { lblPosAxis.Text = value; }
        }

        public Color GraphBackColor
        {
            set { this.backColor = value; }
        }

        public Color GraphColor
        {
            set { this.graphColor = value; }
        }

        private MainForm.TabMode mode;
        public MainForm.TabMode Mode
        {
            set { this.mode = value; }
        }

        /// <summary>
        /// The plot rectangle is one pixel per sample wide, 5 pixels shorter than the panel, and
        /// shifted down 4. For example, with 400 samples in a 632-wide panel it is centred at X =
        /// (632 - 400) / 2 = 116. When wider, it takes the negative AutoScrollPosition so it moves
        /// with the scroll bar.
        /// </summary>
        private void pnlMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = pnlMain.ClientRectangle;
            r.Width = pts.Length;
            r.Height -= 5;
            r.Offset(0, 4);
            if (r.Width < pnlMain.ClientRectangle.Width)
            {
                r.X = (pnlMain.ClientRectangle.Width - r.Width) / 2;
            }
            else
            {
                r.Location = pnlMain.AutoScrollPosition;
            }
            SolidBrush brush = new SolidBrush(backColor);
            g.FillRectangle(brush, r);

            for (int i = 0; i < pts.Length; i++)
            {
                // Spreads indices 0..n-1 over the full width. With one sample this is 0/0, giving
                // NaN, but DrawLines is then skipped.
                pts[i].X = ((float)i) / (pts.Length - 1) * r.Width + r.X;
                // Expects samples in 0..1: 1 maps to the top and 0 to r.Height - 2 below it. For
                // example, a height of 200 and a sample of 0.25 give 0.75 * 198 = 148.5 pixels
                // down. Values outside that range leave the plot area.
                pts[i].Y = (float)(1-_Data[i]) * (r.Height-2) + r.Y;
            }

            Pen pen = new Pen(graphColor);
            if (pts.Length > 1)
            {
                g.DrawLines(pen, pts);
            }

            Color lgray = Color.FromArgb(0x80, Color.LightSlateGray);
            Pen xpen = new Pen(lgray, 2);
            Pen gpen = new Pen(lgray);
            gpen.DashStyle = DashStyle.Dash;
            SolidBrush size = new SolidBrush(lgray);
            // Centre and one-pixel-inset edges of the plot, shared by the guide lines and labels
            // below.
            int xx = r.Left + r.Width / 2;
            int yy = r.Top + r.Height / 2;
            int xl = r.Left + 1;
            int xr = r.Right - 1;
            int yt = r.Top + 1;
            int yb = r.Bottom - 1;
            // Solid centre line plus dashed lines at the quarter widths.
            g.DrawLine(xpen, xx, yb, xx, yt);
            g.DrawLine(gpen, (xl + xx) / 2, yb, (xl + xx) / 2, yt);
            g.DrawLine(gpen, (xr + xx) / 2, yb, (xr + xx) / 2, yt);
            // Amp and Inten get a solid zero line at the bottom and a dashed half line. Real and
            // Imag get a solid zero line in the middle. Phase adds dashed quarter-height lines and
            // then needs goto case, because C# forbids falling through from a non-empty case.
            switch (this.mode)
            {
                case MainForm.TabMode.Amp:
                case MainForm.TabMode.Inten:
                    g.DrawLine(xpen, xl, yb, xr, yb);
                    g.DrawLine(gpen, xl, yy, xr, yy);
                    break;
                case MainForm.TabMode.Phase:
                    g.DrawLine(gpen, xl, (yt + yy) / 2, xr, (yt + yy) / 2);
                    g.DrawLine(gpen, xl, (yb + yy) / 2, xr, (yb + yy) / 2);
                    goto case MainForm.TabMode.Real;
                case MainForm.TabMode.Real:
                case MainForm.TabMode.Imag:
                    g.DrawLine(xpen, xl, yy, xr, yy);
                    break;
            }

            StringFormat sft = new StringFormat();
            sft.Alignment = StringAlignment.Near;
            sft.LineAlignment = StringAlignment.Far;
            switch (this.mode)
            {
                case MainForm.TabMode.Amp:
                case MainForm.TabMode.Inten:
                    // The zero label sits just below the bottom line for Amp and Inten, and just
                    // below the midline otherwise.
                    g.DrawString("0", this.Font, size, xx, yb + 1, sft);
                    break;
                case MainForm.TabMode.Phase:
                case MainForm.TabMode.Real:
                case MainForm.TabMode.Imag:
                    sft.LineAlignment = StringAlignment.Near;
                    g.DrawString("0", this.Font, size, xx, yy + 1, sft);
                    break;
            }
            // The top and bottom labels match the Y mapping, where a sample of 1 is at the top: 1
            // for Amp and Inten, ±π for Phase, ±1 for Real and Imag.
            switch (this.mode)
            {
                case MainForm.TabMode.Amp:
                case MainForm.TabMode.Inten:
                    sft.LineAlignment = StringAlignment.Near;
                    g.DrawString("1", this.Font, size, xx, yt, sft);
                    break;
                case MainForm.TabMode.Phase:
                    sft.LineAlignment = StringAlignment.Near;
                    g.DrawString("π", this.Font, size, xx, yt, sft);
                    sft.LineAlignment = StringAlignment.Far;
                    g.DrawString("-π", this.Font, size, xx, yb + 1, sft);
                    break;
                case MainForm.TabMode.Real:
                case MainForm.TabMode.Imag:
                    sft.LineAlignment = StringAlignment.Near;
                    g.DrawString("1", this.Font, size, xx, yt, sft);
                    sft.LineAlignment = StringAlignment.Far;
                    g.DrawString("-1", this.Font, size, xx, yb + 1, sft);
                    break;
            }
            // All brushes, pens and the format are created per paint and released here.
            brush.Dispose();
            pen.Dispose();
            xpen.Dispose();
            gpen.Dispose();
            size.Dispose();
            sft.Dispose();
        }

        private void pnlMain_Resize(object sender, System.EventArgs e)
        {
            // Repaints so centring and point positions follow the new panel size.
            pnlMain.Invalidate();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            if (pressCloseBtnHandler != null)
            {
                pressCloseBtnHandler(this, new EventArgs());
            }
        }

        private void numUpDownPixPos_ValueChanged(object sender, System.EventArgs e)
        {
            this.position = (int)numUpDownPixPos.Value;
            // Offset from the centre index nn / 2, which uses integer division. For example, nn
            // 512, position 300 and pitch 1e-6 give 44 * 1e-6 / 0.001 = 0.0440 mm. With nn and
            // pitch still at 0, the result is the position times 0, so 0.
            this.lblPhysPos.Text = string.Format("{0,6:0.0000} mm", ((this.position - this.nn / 2) * this.pitch/0.001));
        }
    }
}
