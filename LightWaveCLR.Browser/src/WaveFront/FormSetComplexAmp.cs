/*
 * A modal dialog where the user picks a form for a complex value (amplitude and phase, intensity
 * and phase, or real and imaginary) and ticks which components to set. Every radio and check
 * change runs mode_Changed, which enables only the boxes and number fields that belong to the
 * chosen form. Mode reports which components are ticked. The indexer and the Amp, Phase, Real and
 * Imag properties read the field values, with Phase always given in radians. Changing the phase
 * unit rescales the shown value, using prevPhase as the unit it was in.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace WaveFront
{
	public class FormSetComplexAmp : System.Windows.Forms.Form
	{
		public enum ModeType { Complex, Amp, Phase, Real, Imag, None };

		/// <summary>
		/// Unit that nudPhase's value is currently expressed in, so a unit change knows what to
		/// convert from.
		/// </summary>
		private AngleUnits prevPhase;

		private System.Windows.Forms.GroupBox groupMode;
		private System.Windows.Forms.RadioButton radioRealImag;
		private System.Windows.Forms.RadioButton radioIntenPhase;
		private System.Windows.Forms.RadioButton radioAmpPhase;
		private System.Windows.Forms.CheckBox checkAmp;
		private System.Windows.Forms.NumericUpDown nudAmp;
		private System.Windows.Forms.CheckBox checkPhase;
		private System.Windows.Forms.CheckBox checkReal;
		private System.Windows.Forms.CheckBox checkImag;
		private System.Windows.Forms.CheckBox checkInten;
		private System.Windows.Forms.NumericUpDown nudReal;
		private System.Windows.Forms.NumericUpDown nudImag;
		private System.Windows.Forms.NumericUpDown nudInten;
		private System.Windows.Forms.ComboBox listAngleUnitPhase;
		private System.Windows.Forms.NumericUpDown nudPhase;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components;

		public FormSetComplexAmp()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Set before SelectedIndex, because selecting index 0 raises SelectedIndexChanged,
			// which converts from prevPhase.
			this.prevPhase = AngleUnits.deg;
			this.listAngleUnitPhase.SelectedIndex = 0;
			this.nudPhase.Value = 0;
		}

		/// <summary>
		/// 使用されているリソースに対してクリーンアップを実行します。
		/// </summary>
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

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.groupMode = new System.Windows.Forms.GroupBox();
			this.radioRealImag = new System.Windows.Forms.RadioButton();
			this.radioIntenPhase = new System.Windows.Forms.RadioButton();
			this.radioAmpPhase = new System.Windows.Forms.RadioButton();
			this.checkAmp = new System.Windows.Forms.CheckBox();
			this.nudAmp = new System.Windows.Forms.NumericUpDown();
			this.checkPhase = new System.Windows.Forms.CheckBox();
			this.checkReal = new System.Windows.Forms.CheckBox();
			this.checkImag = new System.Windows.Forms.CheckBox();
			this.checkInten = new System.Windows.Forms.CheckBox();
			this.nudReal = new System.Windows.Forms.NumericUpDown();
			this.nudImag = new System.Windows.Forms.NumericUpDown();
			this.nudInten = new System.Windows.Forms.NumericUpDown();
			this.listAngleUnitPhase = new System.Windows.Forms.ComboBox();
			this.nudPhase = new System.Windows.Forms.NumericUpDown();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupMode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudAmp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudReal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudImag)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudInten)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPhase)).BeginInit();
			this.SuspendLayout();
			// 
			// groupMode
			// 
			this.groupMode.Controls.Add(this.radioRealImag);
			this.groupMode.Controls.Add(this.radioIntenPhase);
			this.groupMode.Controls.Add(this.radioAmpPhase);
			this.groupMode.Location = new System.Drawing.Point(12, 12);
			this.groupMode.Name = "groupMode";
			this.groupMode.Size = new System.Drawing.Size(216, 86);
			this.groupMode.TabIndex = 0;
			this.groupMode.TabStop = false;
			this.groupMode.Text = "複素値の形式";
			// 
			// radioRealImag
			// 
			this.radioRealImag.AutoSize = true;
			this.radioRealImag.Location = new System.Drawing.Point(6, 62);
			this.radioRealImag.Name = "radioRealImag";
			this.radioRealImag.Size = new System.Drawing.Size(79, 16);
			this.radioRealImag.TabIndex = 2;
			this.radioRealImag.Text = "実部と虚部";
			this.radioRealImag.UseVisualStyleBackColor = true;
			this.radioRealImag.CheckedChanged += new System.EventHandler(this.mode_Changed);
			// 
			// radioIntenPhase
			// 
			this.radioIntenPhase.AutoSize = true;
			this.radioIntenPhase.Location = new System.Drawing.Point(6, 40);
			this.radioIntenPhase.Name = "radioIntenPhase";
			this.radioIntenPhase.Size = new System.Drawing.Size(79, 16);
			this.radioIntenPhase.TabIndex = 1;
			this.radioIntenPhase.Text = "強度と位相";
			this.radioIntenPhase.UseVisualStyleBackColor = true;
			this.radioIntenPhase.CheckedChanged += new System.EventHandler(this.mode_Changed);
			// 
			// radioAmpPhase
			// 
			this.radioAmpPhase.AutoSize = true;
			this.radioAmpPhase.Checked = true;
			this.radioAmpPhase.Location = new System.Drawing.Point(6, 18);
			this.radioAmpPhase.Name = "radioAmpPhase";
			this.radioAmpPhase.Size = new System.Drawing.Size(79, 16);
			this.radioAmpPhase.TabIndex = 0;
			this.radioAmpPhase.TabStop = true;
			this.radioAmpPhase.Text = "振幅と位相";
			this.radioAmpPhase.UseVisualStyleBackColor = true;
			this.radioAmpPhase.CheckedChanged += new System.EventHandler(this.mode_Changed);
			// 
			// checkAmp
			// 
			this.checkAmp.AutoSize = true;
			this.checkAmp.Location = new System.Drawing.Point(12, 105);
			this.checkAmp.Name = "checkAmp";
			this.checkAmp.Size = new System.Drawing.Size(60, 16);
			this.checkAmp.TabIndex = 1;
			this.checkAmp.Text = "振幅値";
			this.checkAmp.UseVisualStyleBackColor = true;
			this.checkAmp.CheckedChanged += new System.EventHandler(this.mode_Changed);
			// 
			// nudAmp
			// 
			this.nudAmp.DecimalPlaces = 3;
			this.nudAmp.Enabled = false;
			this.nudAmp.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.nudAmp.Location = new System.Drawing.Point(78, 104);
			this.nudAmp.Name = "nudAmp";
			this.nudAmp.Size = new System.Drawing.Size(88, 19);
			this.nudAmp.TabIndex = 2;
			this.nudAmp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudAmp.Value = new decimal(new int[] {
            1000,
            0,
            0,
            196608});
			// 
			// checkPhase
			// 
			this.checkPhase.AutoSize = true;
			this.checkPhase.Location = new System.Drawing.Point(12, 130);
			this.checkPhase.Name = "checkPhase";
			this.checkPhase.Size = new System.Drawing.Size(60, 16);
			this.checkPhase.TabIndex = 3;
			this.checkPhase.Text = "位相値";
			this.checkPhase.UseVisualStyleBackColor = true;
			this.checkPhase.CheckedChanged += new System.EventHandler(this.mode_Changed);
			// 
			// checkReal
			// 
			this.checkReal.AutoSize = true;
			this.checkReal.Enabled = false;
			this.checkReal.Location = new System.Drawing.Point(12, 155);
			this.checkReal.Name = "checkReal";
			this.checkReal.Size = new System.Drawing.Size(60, 16);
			this.checkReal.TabIndex = 4;
			this.checkReal.Text = "実数値";
			this.checkReal.UseVisualStyleBackColor = true;
			this.checkReal.CheckedChanged += new System.EventHandler(this.mode_Changed);
			// 
			// checkImag
			// 
			this.checkImag.AutoSize = true;
			this.checkImag.Enabled = false;
			this.checkImag.Location = new System.Drawing.Point(12, 180);
			this.checkImag.Name = "checkImag";
			this.checkImag.Size = new System.Drawing.Size(60, 16);
			this.checkImag.TabIndex = 5;
			this.checkImag.Text = "虚数値";
			this.checkImag.UseVisualStyleBackColor = true;
			this.checkImag.CheckedChanged += new System.EventHandler(this.mode_Changed);
			// 
			// checkInten
			// 
			this.checkInten.AutoSize = true;
			this.checkInten.Enabled = false;
			this.checkInten.Location = new System.Drawing.Point(12, 204);
			this.checkInten.Name = "checkInten";
			this.checkInten.Size = new System.Drawing.Size(60, 16);
			this.checkInten.TabIndex = 6;
			this.checkInten.Text = "強度値";
			this.checkInten.UseVisualStyleBackColor = true;
			this.checkInten.CheckedChanged += new System.EventHandler(this.mode_Changed);
			// 
			// nudReal
			// 
			this.nudReal.DecimalPlaces = 3;
			this.nudReal.Enabled = false;
			this.nudReal.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.nudReal.Location = new System.Drawing.Point(78, 154);
			this.nudReal.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudReal.Name = "nudReal";
			this.nudReal.Size = new System.Drawing.Size(88, 19);
			this.nudReal.TabIndex = 7;
			this.nudReal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudReal.Value = new decimal(new int[] {
            1000,
            0,
            0,
            196608});
			// 
			// nudImag
			// 
			this.nudImag.DecimalPlaces = 3;
			this.nudImag.Enabled = false;
			this.nudImag.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.nudImag.Location = new System.Drawing.Point(78, 179);
			this.nudImag.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudImag.Name = "nudImag";
			this.nudImag.Size = new System.Drawing.Size(88, 19);
			this.nudImag.TabIndex = 8;
			this.nudImag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudImag.Value = new decimal(new int[] {
            1000,
            0,
            0,
            196608});
			// 
			// nudInten
			// 
			this.nudInten.DecimalPlaces = 3;
			this.nudInten.Enabled = false;
			this.nudInten.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.nudInten.Location = new System.Drawing.Point(78, 204);
			this.nudInten.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.nudInten.Name = "nudInten";
			this.nudInten.Size = new System.Drawing.Size(88, 19);
			this.nudInten.TabIndex = 9;
			this.nudInten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudInten.Value = new decimal(new int[] {
            1000,
            0,
            0,
            196608});
			// 
			// listAngleUnitPhase
			// 
			this.listAngleUnitPhase.Enabled = false;
			this.listAngleUnitPhase.FormattingEnabled = true;
			this.listAngleUnitPhase.Items.AddRange(new object[] {
            "deg",
            "rad",
            "π (rad)"});
			this.listAngleUnitPhase.Location = new System.Drawing.Point(175, 128);
			this.listAngleUnitPhase.MaxDropDownItems = 3;
			this.listAngleUnitPhase.Name = "listAngleUnitPhase";
			this.listAngleUnitPhase.Size = new System.Drawing.Size(53, 20);
			this.listAngleUnitPhase.TabIndex = 11;
			this.listAngleUnitPhase.SelectedIndexChanged += new System.EventHandler(this.listAngleUnitPhase_SelectedIndexChanged);
			// 
			// nudPhase
			// 
			this.nudPhase.DecimalPlaces = 3;
			this.nudPhase.Enabled = false;
			this.nudPhase.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.nudPhase.Location = new System.Drawing.Point(78, 129);
			this.nudPhase.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
			this.nudPhase.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
			this.nudPhase.Name = "nudPhase";
			this.nudPhase.Size = new System.Drawing.Size(88, 19);
			this.nudPhase.TabIndex = 10;
			this.nudPhase.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(12, 230);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(102, 29);
			this.buttonCancel.TabIndex = 13;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(126, 230);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(102, 29);
			this.buttonOK.TabIndex = 12;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// FormSetComplexAmp
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(240, 277);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.listAngleUnitPhase);
			this.Controls.Add(this.nudPhase);
			this.Controls.Add(this.nudInten);
			this.Controls.Add(this.nudImag);
			this.Controls.Add(this.nudReal);
			this.Controls.Add(this.checkInten);
			this.Controls.Add(this.checkImag);
			this.Controls.Add(this.checkReal);
			this.Controls.Add(this.checkPhase);
			this.Controls.Add(this.nudAmp);
			this.Controls.Add(this.checkAmp);
			this.Controls.Add(this.groupMode);
			this.Name = "FormSetComplexAmp";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "複素振幅値の設定";
			this.Load += new System.EventHandler(this.FormSetComplexAmp_Load);
			this.groupMode.ResumeLayout(false);
			this.groupMode.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudAmp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudReal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudImag)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudInten)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPhase)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void FormSetComplexAmp_Load(object sender, System.EventArgs e)
		{
		}

		private void mode_Changed(object sender, System.EventArgs e)
		{
			// Both phase-based forms count as polar; the real and imaginary boxes belong only to
			// the rectangular form.
			bool polar = this.radioAmpPhase.Checked || this.radioIntenPhase.Checked;

			this.checkAmp.Enabled = this.radioAmpPhase.Checked;
			this.checkReal.Enabled = ! polar;
			this.checkImag.Enabled = ! polar;
			this.checkPhase.Enabled = polar;
			this.checkInten.Enabled = this.radioIntenPhase.Checked;

			// A field is editable only when its box is both enabled for the current form and
			// ticked. Switching form therefore disables a field but leaves its tick in place.
			this.nudAmp.Enabled = (this.checkAmp.Enabled && this.checkAmp.Checked ? true : false);
			this.nudPhase.Enabled = (this.checkPhase.Enabled && this.checkPhase.Checked ? true : false);
			this.listAngleUnitPhase.Enabled = (this.checkPhase.Enabled && this.checkPhase.Checked ? true : false);
			this.nudReal.Enabled = (this.checkReal.Enabled && this.checkReal.Checked ? true : false);
			this.nudImag.Enabled = (this.checkImag.Enabled && this.checkImag.Checked ? true : false);
			this.nudInten.Enabled = (this.checkInten.Enabled && this.checkInten.Checked ? true : false);
		}

		/// <summary>
		/// Ticks are read only for the current form. For example, real and imaginary forms give
		/// Complex when both are ticked, Real or Imag when one is ticked, and None when neither is.
		/// </summary>
		public ModeType Mode {
			get {
				if (! this.radioAmpPhase.Checked && ! this.radioIntenPhase.Checked) {
					if (this.checkReal.Checked && this.checkImag.Checked)
						return ModeType.Complex;
					if (this.checkReal.Checked)
						return ModeType.Real;
					if (this.checkImag.Checked)
						return ModeType.Imag;
					return ModeType.None;
				}

				// Only the amplitude or intensity box of the current mode counts; a tick left from
				// the other mode is ignored.
				bool ampOrInten = this.radioAmpPhase.Checked ? this.checkAmp.Checked : this.checkInten.Checked;

				if (this.checkPhase.Checked && ampOrInten)
					return ModeType.Complex;
				if (this.checkPhase.Checked)
					return ModeType.Phase;
				if (ampOrInten == false)
					return ModeType.None;
				return ModeType.Amp;
			}
		}

		/// <summary>
		/// Fills the ComplexDouble at p from the current form's fields and returns the same
		/// pointer. Ticks are ignored, so unticked fields still supply their values.
		/// </summary>
		[IndexerName("Complex")]
		public unsafe WaveFieldLib.ComplexDouble* this[WaveFieldLib.ComplexDouble *p]
		{
			get {
				if (this.radioAmpPhase.Checked)
					Util.polar(p, this.Amp, this.Phase);
				else if (this.radioIntenPhase.Checked) {
					decimal inten = this.nudInten.Value;
					// Amplitude is the square root of intensity, e.g. intensity 4.0 gives
					// amplitude 2.0. nudInten allows no negative intensity.
					Util.polar(p, Math.Sqrt((double)inten), this.Phase);
				}
				else
					Util.complex(p, this.Real, this.Imag);

				return p;
			}
		}

		/// <summary>
		/// In intensity form the amplitude is derived from nudInten. Otherwise nudAmp is read, even
		/// in the real and imaginary form.
		/// </summary>
		public double Amp {
			get {
				if (this.radioIntenPhase.Checked) {
					decimal inten = this.nudInten.Value;
					return Math.Sqrt ((double)inten);
				}
				else
					return (double)this.nudAmp.Value;
			}
		}

		public double Phase {
			get {
				decimal phase = this.nudPhase.Value;

				// SelectedIndex is cast straight to AngleUnits, so the list's item order is what
				// picks the unit passed to Angle.
				Angle angle = new Angle ((double)phase, (AngleUnits)this.listAngleUnitPhase.SelectedIndex);
				return angle.Value (AngleUnits.rad);
			}
		}

		public double Real {
			get {
				return (double)this.nudReal.Value;
			}
		}

		public double Imag {
			get {
				return (double)this.nudImag.Value;
			}
		}

		private void listAngleUnitPhase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rescales the shown value from the old unit to the newly selected one. The new unit
			// is then recorded so the next change converts from it.
			Util.convertAngle (this.nudPhase, this.listAngleUnitPhase, this.prevPhase);
			this.prevPhase = (AngleUnits)this.listAngleUnitPhase.SelectedIndex;
		}
	}
}
