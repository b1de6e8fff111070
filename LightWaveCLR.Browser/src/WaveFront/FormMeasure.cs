/*
 * A measurement dialog that only displays values and computes nothing: callers push numbers and
 * strings into write-only properties, each of which formats its value into a fixed label.
 * SelectedRect shows or hides the whole selected-rectangle group. The OK button closes the dialog
 * with DialogResult.OK.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WaveFront
{
    /// <summary>
    /// 計測ウィンドウ.
    /// </summary>
    public class FormMeasure : Form
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private GroupBox grpSelectedRect;
        private Label label6;
        private Label label5;
        private Label lblAmpMax;
        private Label lblAmpAvr;
        private Label lblSelectedRectPhys;
        private Label lblSelectedRectInt;
        private Label lblAmpSum;
        private ToolTip toolTip1;
        private Label lblIntSum;
        private Button buttonOK;

        public FormMeasure()
        {
            InitializeComponent();
        }
 
        // ---------------------------
        //  プロパティ
        // ---------------------------
        /// <summary>
        /// 振幅最大値.
        /// </summary>
        public double AmplitudeMax
        {
            // F3 gives three decimals, e.g. 1.23456 shows as "1.235".
            set { lblAmpMax.Text = string.Format("{0:F3}", value); }
        }

        /// <summary>
        /// 振幅平均値.
        /// </summary>
        public double AmplitudeAverage
        {
            set { lblAmpAvr.Text = string.Format("{0:F3}", value); }
        }

        /// <summary>
        /// 振幅の総和.
        /// </summary>
        public double AmplitudeSum
        {
            // {0,12:g4} keeps four significant digits and right-aligns to width 12, e.g. 123456.7
            // becomes "1.235E+05" with three leading spaces.
            set { lblAmpSum.Text = string.Format("{0,12:g4}", value); }
        }

        /// <summary>
        /// 光強度の総和.
        /// </summary>
        public double IntensitySum
        {
            set { lblIntSum.Text = string.Format("{0,12:g4}", value); }
        }

        /// <summary>
        /// 選択矩形(光強度の総和).
        /// </summary>
        public string SelectedRectIntText
        {
            set { lblSelectedRectInt.Text = value; }
        }

        /// <summary>
        /// 選択矩形.
        /// </summary>
        public bool SelectedRect
        {
            // false hides the group with both coordinate rows inside it.
            set { grpSelectedRect.Visible = value; }
        }

        /// <summary>
        /// 選択矩形(物理座標).
        /// </summary>
        public string SelectedRectPhysText
        {
            set
            {
                lblSelectedRectPhys.Text = value;
                // The value label has a fixed 174-pixel width, so a long string may be clipped;
                // the tooltip on both it and its caption shows the full text.
                toolTip1.SetToolTip(lblSelectedRectPhys, value);
                toolTip1.SetToolTip(label6, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components owns toolTip1, so this releases it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// components must exist before toolTip1 is built, because the tooltip is registered with
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.grpSelectedRect = new GroupBox();
            this.lblSelectedRectPhys = new Label();
            this.lblSelectedRectInt = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.lblAmpMax = new Label();
            this.lblAmpAvr = new Label();
            this.lblAmpSum = new Label();
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);
            this.lblIntSum = new Label();
            this.buttonOK = new Button();
            this.grpSelectedRect.SuspendLayout();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "振幅最大値";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 33);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "振幅平均値";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new Point(10, 57);
            this.label3.Name = "label3";
            this.label3.Size = new Size(63, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "振幅の総和";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new Point(10, 81);
            this.label4.Name = "label4";
            this.label4.Size = new Size(132, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "光強度の総和(エネルギー)";
            //
            // grpSelectedRect
            //
            this.grpSelectedRect.Controls.Add(this.lblSelectedRectPhys);
            this.grpSelectedRect.Controls.Add(this.lblSelectedRectInt);
            this.grpSelectedRect.Controls.Add(this.label6);
            this.grpSelectedRect.Controls.Add(this.label5);
            this.grpSelectedRect.Location = new Point(12, 105);
            this.grpSelectedRect.Name = "grpSelectedRect";
            this.grpSelectedRect.Size = new Size(247, 73);
            this.grpSelectedRect.TabIndex = 4;
            this.grpSelectedRect.TabStop = false;
            this.grpSelectedRect.Text = "選択矩形";
            //
            // lblSelectedRectPhys
            //
            this.lblSelectedRectPhys.BorderStyle = BorderStyle.Fixed3D;
            this.lblSelectedRectPhys.Location = new Point(67, 45);
            this.lblSelectedRectPhys.Name = "lblSelectedRectPhys";
            this.lblSelectedRectPhys.Size = new Size(174, 14);
            this.lblSelectedRectPhys.TabIndex = 10;
            this.lblSelectedRectPhys.Text = "0";
            this.lblSelectedRectPhys.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lblSelectedRectInt
            //
            this.lblSelectedRectInt.BorderStyle = BorderStyle.Fixed3D;
            this.lblSelectedRectInt.Location = new Point(67, 20);
            this.lblSelectedRectInt.Name = "lblSelectedRectInt";
            this.lblSelectedRectInt.Size = new Size(174, 14);
            this.lblSelectedRectInt.TabIndex = 9;
            this.lblSelectedRectInt.Text = "0";
            this.lblSelectedRectInt.TextAlign = ContentAlignment.MiddleLeft;
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new Point(8, 46);
            this.label6.Name = "label6";
            this.label6.Size = new Size(53, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "物理座標";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new Point(8, 22);
            this.label5.Name = "label5";
            this.label5.Size = new Size(53, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "整数座標";
            //
            // lblAmpMax
            //
            this.lblAmpMax.BorderStyle = BorderStyle.Fixed3D;
            this.lblAmpMax.Location = new Point(179, 8);
            this.lblAmpMax.Name = "lblAmpMax";
            this.lblAmpMax.Size = new Size(80, 16);
            this.lblAmpMax.TabIndex = 5;
            this.lblAmpMax.Text = "0";
            this.lblAmpMax.TextAlign = ContentAlignment.MiddleRight;
            //
            // lblAmpAvr
            //
            this.lblAmpAvr.BorderStyle = BorderStyle.Fixed3D;
            this.lblAmpAvr.Location = new Point(179, 32);
            this.lblAmpAvr.Name = "lblAmpAvr";
            this.lblAmpAvr.Size = new Size(80, 16);
            this.lblAmpAvr.TabIndex = 6;
            this.lblAmpAvr.Text = "0";
            this.lblAmpAvr.TextAlign = ContentAlignment.MiddleRight;
            //
            // lblAmpSum
            //
            this.lblAmpSum.BorderStyle = BorderStyle.Fixed3D;
            this.lblAmpSum.Location = new Point(179, 56);
            this.lblAmpSum.Name = "lblAmpSum";
            this.lblAmpSum.Size = new Size(80, 16);
            this.lblAmpSum.TabIndex = 7;
            this.lblAmpSum.Text = "0";
            this.lblAmpSum.TextAlign = ContentAlignment.MiddleRight;
            //
            // lblIntSum
            //
            this.lblIntSum.BorderStyle = BorderStyle.Fixed3D;
            this.lblIntSum.Location = new Point(179, 80);
            this.lblIntSum.Name = "lblIntSum";
            this.lblIntSum.Size = new Size(80, 16);
            this.lblIntSum.TabIndex = 8;
            this.lblIntSum.Text = "0";
            this.lblIntSum.TextAlign = ContentAlignment.MiddleRight;
            //
            // buttonOK
            //
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(67, 184);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(138, 29);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            //
            // FormMeasure
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(273, 223);
            this.ControlBox = false;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.lblIntSum);
            this.Controls.Add(this.lblAmpSum);
            this.Controls.Add(this.lblAmpAvr);
            this.Controls.Add(this.lblAmpMax);
            this.Controls.Add(this.grpSelectedRect);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "FormMeasure";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "計測";
            this.grpSelectedRect.ResumeLayout(false);
            this.grpSelectedRect.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
