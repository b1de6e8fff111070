/*
 * Dialog that edits a caller's FieldParam struct in place through a pointer. Setting FieldParam
 * copies the struct's sampling numbers, pitches, wavelength and normal into the controls, and
 * reading it back writes the controls into that same struct. Lengths pass through Length, which
 * picks a unit in the list and scales the number, so the properties work in metres while the
 * controls show a value and a unit. The sampling-number boxes and the normal group start disabled
 * until SamplingNumEnabled or NormalVectorEnabled sets them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaveFieldLib;

namespace WaveFront
{
	/// <summary>
	/// Dialog for the field parameters: wavelength, sampling pitches, sampling numbers and the
	/// normal vector. The sampling numbers and the normal vector are enabled only where a caller
	/// asks for them.
	/// </summary>
	public class FormChangeParam : Form
	{
		private Label label1;

		private Label label2;

		private Label label3;

		private Label label4;

		private Label label5;

		private NumericUpDown nudLambda;

		private ComboBox listUnitLambda;

		private NumericUpDown nudPx;

		private ComboBox listUnitPx;

		private NumericUpDown nudPy;

		private ComboBox listUnitPy;

		private NumericUpDown nudNx;

		private NumericUpDown nudNy;

		private GroupBox groupNormal;

		private NumericUpDown nudNormX;

		private NumericUpDown nudNormY;

		private NumericUpDown nudNormZ;

		private Button buttonCancel;

		private Button buttonOK;

		/// <summary>
		/// The caller's struct from the setter; the getter writes into it, so it must stay valid
		/// until the getter has been read.
		/// </summary>
		private unsafe FieldParam* wf;

		private Container components = null;

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.nudLambda = new NumericUpDown();
			this.listUnitLambda = new ComboBox();
			this.nudPx = new NumericUpDown();
			this.listUnitPx = new ComboBox();
			this.nudPy = new NumericUpDown();
			this.listUnitPy = new ComboBox();
			this.nudNx = new NumericUpDown();
			this.nudNy = new NumericUpDown();
			this.groupNormal = new GroupBox();
			this.nudNormX = new NumericUpDown();
			this.nudNormY = new NumericUpDown();
			this.nudNormZ = new NumericUpDown();
			this.buttonCancel = new Button();
			this.buttonOK = new Button();
			this.nudLambda.BeginInit();
			this.nudPx.BeginInit();
			this.nudPy.BeginInit();
			this.nudNx.BeginInit();
			this.nudNy.BeginInit();
			this.groupNormal.SuspendLayout();
			this.nudNormX.BeginInit();
			this.nudNormY.BeginInit();
			this.nudNormZ.BeginInit();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 17);
			this.label1.Name = "label1";
			this.label1.Size = new Size(29, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "波長";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 44);
			this.label2.Name = "label2";
			this.label2.Size = new Size(58, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = "X方向間隔";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 71);
			this.label3.Name = "label3";
			this.label3.Size = new Size(58, 12);
			this.label3.TabIndex = 0;
			this.label3.Text = "Y方向間隔";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(12, 98);
			this.label4.Name = "label4";
			this.label4.Size = new Size(77, 12);
			this.label4.TabIndex = 0;
			this.label4.Text = "サンプリング数";
			this.label5.AutoSize = true;
			this.label5.Location = new Point(142, 98);
			this.label5.Name = "label5";
			this.label5.Size = new Size(11, 12);
			this.label5.TabIndex = 0;
			this.label5.Text = "x";
			this.nudLambda.DecimalPlaces = 3;
			this.nudLambda.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.nudLambda.Location = new Point(95, 14);
			this.nudLambda.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.nudLambda.Name = "nudLambda";
			this.nudLambda.Size = new Size(86, 21);
			this.nudLambda.TabIndex = 1;
			this.listUnitLambda.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.listUnitLambda.FormattingEnabled = true;
			this.listUnitLambda.Items.AddRange(new object[] { "m", "mm", "μm", "nm" });
			this.listUnitLambda.Location = new Point(187, 14);
			this.listUnitLambda.MaxDropDownItems = 4;
			this.listUnitLambda.Name = "listUnitLambda";
			this.listUnitLambda.Size = new Size(53, 21);
			this.listUnitLambda.TabIndex = 2;
			this.nudPx.DecimalPlaces = 3;
			this.nudPx.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.nudPx.Location = new Point(95, 41);
			this.nudPx.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.nudPx.Name = "nudPx";
			this.nudPx.Size = new Size(86, 21);
			this.nudPx.TabIndex = 3;
			this.listUnitPx.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.listUnitPx.FormattingEnabled = true;
			this.listUnitPx.Items.AddRange(new object[] { "m", "mm", "μm", "nm" });
			this.listUnitPx.Location = new Point(187, 41);
			this.listUnitPx.MaxDropDownItems = 4;
			this.listUnitPx.Name = "listUnitPx";
			this.listUnitPx.Size = new Size(53, 21);
			this.listUnitPx.TabIndex = 4;
			this.nudPy.DecimalPlaces = 3;
			this.nudPy.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.nudPy.Location = new Point(95, 68);
			this.nudPy.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.nudPy.Name = "nudPy";
			this.nudPy.Size = new Size(86, 21);
			this.nudPy.TabIndex = 5;
			this.listUnitPy.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.listUnitPy.FormattingEnabled = true;
			this.listUnitPy.Items.AddRange(new object[] { "m", "mm", "μm", "nm" });
			this.listUnitPy.Location = new Point(187, 68);
			this.listUnitPy.MaxDropDownItems = 4;
			this.listUnitPy.Name = "listUnitPy";
			this.listUnitPy.Size = new Size(53, 21);
			this.listUnitPy.TabIndex = 6;
			this.nudNx.Enabled = false;
			this.nudNx.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.nudNx.Location = new Point(95, 95);
			this.nudNx.Maximum = new decimal(new int[] { 65536, 0, 0, 0 });
			this.nudNx.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudNx.Name = "nudNx";
			this.nudNx.Size = new Size(45, 21);
			this.nudNx.TabIndex = 7;
			this.nudNx.Value = new decimal(new int[] { 256, 0, 0, 0 });
			this.nudNy.Enabled = false;
			this.nudNy.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.nudNy.Location = new Point(155, 95);
			this.nudNy.Maximum = new decimal(new int[] { 65536, 0, 0, 0 });
			this.nudNy.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudNy.Name = "nudNy";
			this.nudNy.Size = new Size(45, 21);
			this.nudNy.TabIndex = 8;
			this.nudNy.Value = new decimal(new int[] { 256, 0, 0, 0 });
			this.groupNormal.Controls.Add(this.nudNormX);
			this.groupNormal.Controls.Add(this.nudNormY);
			this.groupNormal.Controls.Add(this.nudNormZ);
			this.groupNormal.Enabled = false;
			this.groupNormal.Location = new Point(12, 124);
			this.groupNormal.Name = "groupNormal";
			this.groupNormal.Size = new Size(228, 50);
			this.groupNormal.TabIndex = 9;
			this.groupNormal.TabStop = false;
			this.groupNormal.Text = "法線ベクトル (X, Y, Z)";
			this.nudNormX.DecimalPlaces = 3;
			this.nudNormX.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.nudNormX.Location = new Point(8, 20);
			this.nudNormX.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudNormX.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
			this.nudNormX.Name = "nudNormX";
			this.nudNormX.Size = new Size(66, 19);
			this.nudNormX.TabIndex = 0;
			this.nudNormY.DecimalPlaces = 3;
			this.nudNormY.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.nudNormY.Location = new Point(80, 20);
			this.nudNormY.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudNormY.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
			this.nudNormY.Name = "nudNormY";
			this.nudNormY.Size = new Size(66, 19);
			this.nudNormY.TabIndex = 1;
			this.nudNormZ.DecimalPlaces = 3;
			this.nudNormZ.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.nudNormZ.Location = new Point(152, 20);
			this.nudNormZ.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudNormZ.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
			this.nudNormZ.Name = "nudNormZ";
			this.nudNormZ.Size = new Size(66, 19);
			this.nudNormZ.TabIndex = 2;
			this.nudNormZ.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(12, 185);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(100, 26);
			this.buttonCancel.TabIndex = 11;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new Point(140, 185);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(100, 26);
			this.buttonOK.TabIndex = 10;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			base.AcceptButton = this.buttonOK;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.buttonCancel;
			base.ClientSize = new Size(252, 223);
			base.ControlBox = false;
			base.Controls.Add(this.buttonOK);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.groupNormal);
			base.Controls.Add(this.nudNy);
			base.Controls.Add(this.nudNx);
			base.Controls.Add(this.listUnitPy);
			base.Controls.Add(this.nudPy);
			base.Controls.Add(this.listUnitPx);
			base.Controls.Add(this.nudPx);
			base.Controls.Add(this.listUnitLambda);
			base.Controls.Add(this.nudLambda);
			base.Controls.Add(this.label5);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Name = "FormChangeParam";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "フィールドパラメータ";
			this.nudLambda.EndInit();
			this.nudPx.EndInit();
			this.nudPy.EndInit();
			this.nudNx.EndInit();
			this.nudNy.EndInit();
			this.groupNormal.ResumeLayout(false);
			this.nudNormX.EndInit();
			this.nudNormY.EndInit();
			this.nudNormZ.EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public FormChangeParam()
		{
			this.InitializeComponent();
			// Defaults shown when no FieldParam is set: Length shows 6.328E-07 m as 632.800 nm and
			// 1E-06 m as 1.000 μm.
			this.Wavelength = 6.328E-07;
			this.Px = 1E-06;
			this.Py = 1E-06;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Set: shows the FieldParam and keeps the pointer. Get: writes the shown values into it
		/// and returns it.
		/// </summary>
		public unsafe FieldParam* FieldParam
		{
			get
			{
				// With no struct set, the getter writes nothing and returns null.
				if (this.wf != null)
				{
					this.wf->Nx = (int)this.nudNx.Value;
					this.wf->Ny = (int)this.nudNy.Value;
					this.wf->Px = this.Px;
					this.wf->Py = this.Py;
					this.wf->Lambda = this.Wavelength;
					// The normal is stored exactly as shown, without being scaled to unit length.
					Module1.InitVector(&this.wf->Normal, (double)this.nudNormX.Value, (double)this.nudNormY.Value, (double)this.nudNormZ.Value);
				}
				return this.wf;
			}
			set
			{
				this.wf = value;
				if (value != null)
				{
					// NumericUpDown throws when Value falls outside its range, so sampling numbers
					// must lie in 1 to 65536 and each normal component in -1 to 1.
					this.nudNx.Value = value->Nx;
					this.nudNy.Value = value->Ny;
					this.Px = value->Px;
					this.Py = value->Py;
					this.Wavelength = value->Lambda;
					this.nudNormX.Value = (decimal)value->Normal.get_X();
					this.nudNormY.Value = (decimal)value->Normal.get_Y();
					this.nudNormZ.Value = (decimal)value->Normal.get_Z();
				}
			}
		}

		public bool SamplingNumEnabled
		{
			set
			{
				this.nudNx.Enabled = value;
				this.nudNy.Enabled = value;
			}
		}

		public bool NormalVectorEnabled
		{
			set
			{
				this.groupNormal.Enabled = value;
			}
		}

		/// <summary>
		/// The wavelength in metres.
		/// </summary>
		public double Wavelength
		{
			get
			{
				// The shown number times the metres of the selected unit; with nothing selected
				// the number counts as metres.
				return Length.GetValue(this.nudLambda, this.listUnitLambda);
			}
			set
			{
				Length.SetControl(value, this.nudLambda, this.listUnitLambda);
			}
		}

		public double Px
		{
			get
			{
				return Length.GetValue(this.nudPx, this.listUnitPx);
			}
			set
			{
				Length.SetControl(value, this.nudPx, this.listUnitPx);
			}
		}

		public double Py
		{
			get
			{
				return Length.GetValue(this.nudPy, this.listUnitPy);
			}
			set
			{
				Length.SetControl(value, this.nudPy, this.listUnitPy);
			}
		}
	}
}
