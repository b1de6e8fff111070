/*
 * Collects a spherical wave's centre and amplitude in a modal dialog. The centre is a natively
 * allocated Vector that the form owns: the constructor creates it at the origin, the OK handler
 * overwrites it from the controls, and Dispose frees it. Callers read the centre through the
 * Center indexer, which copies it into a Vector they supply. The field-parameter pointer set from
 * outside is handed to a nested parameter dialog and is replaced only when that dialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using WaveFieldLib;


namespace WaveFront
{
	public class FormSphericalWave : Form
	{
		private GroupBox groupBox2;

		private Label label4;

		private Label label6;

		private Label label5;

		private ComboBox listUnitOrigZ;

		private ComboBox listUnitOrigY;

		private NumericUpDown nudOrigX;

		private NumericUpDown nudOrigZ;

		private NumericUpDown nudOrigY;

		private ComboBox listUnitOrigX;

		private Button buttonParam;

		private Label label7;

		private NumericUpDown nudAmp;

		private Button buttonCancel;

		private Button buttonOK;

		protected unsafe Vector* center;

		public unsafe FieldParam* wf;

		private FormChangeParam formChangeParam;

		private Container components = null;

		private void InitializeComponent()
		{
			this.groupBox2 = new GroupBox();
			this.label4 = new Label();
			this.label6 = new Label();
			this.label5 = new Label();
			this.listUnitOrigZ = new ComboBox();
			this.listUnitOrigY = new ComboBox();
			this.nudOrigX = new NumericUpDown();
			this.nudOrigZ = new NumericUpDown();
			this.nudOrigY = new NumericUpDown();
			this.listUnitOrigX = new ComboBox();
			this.buttonParam = new Button();
			this.label7 = new Label();
			this.nudAmp = new NumericUpDown();
			this.buttonCancel = new Button();
			this.buttonOK = new Button();
			this.groupBox2.SuspendLayout();
			this.nudOrigX.BeginInit();
			this.nudOrigZ.BeginInit();
			this.nudOrigY.BeginInit();
			this.nudAmp.BeginInit();
			base.SuspendLayout();
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.listUnitOrigZ);
			this.groupBox2.Controls.Add(this.listUnitOrigY);
			this.groupBox2.Controls.Add(this.nudOrigX);
			this.groupBox2.Controls.Add(this.nudOrigZ);
			this.groupBox2.Controls.Add(this.nudOrigY);
			this.groupBox2.Controls.Add(this.listUnitOrigX);
			this.groupBox2.Location = new Point(12, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(225, 107);
			this.groupBox2.TabIndex = 14;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "中心位置";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(6, 23);
			this.label4.Name = "label4";
			this.label4.Size = new Size(36, 12);
			this.label4.TabIndex = 0;
			this.label4.Text = "X座標";
			this.label6.AutoSize = true;
			this.label6.Location = new Point(6, 78);
			this.label6.Name = "label6";
			this.label6.Size = new Size(36, 12);
			this.label6.TabIndex = 0;
			this.label6.Text = "Z座標";
			this.label5.AutoSize = true;
			this.label5.Location = new Point(6, 51);
			this.label5.Name = "label5";
			this.label5.Size = new Size(36, 12);
			this.label5.TabIndex = 0;
			this.label5.Text = "Y座標";
			this.listUnitOrigZ.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.listUnitOrigZ.FormattingEnabled = true;
			this.listUnitOrigZ.Items.AddRange(new object[]
			{
				"m",
				"mm",
				"μm",
				"nm"
			});
			this.listUnitOrigZ.Location = new Point(162, 74);
			this.listUnitOrigZ.MaxDropDownItems = 4;
			this.listUnitOrigZ.Name = "listUnitOrigZ";
			this.listUnitOrigZ.Size = new Size(53, 21);
			this.listUnitOrigZ.TabIndex = 12;
			this.listUnitOrigY.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.listUnitOrigY.FormattingEnabled = true;
			this.listUnitOrigY.Items.AddRange(new object[]
			{
				"m",
				"mm",
				"μm",
				"nm"
			});
			this.listUnitOrigY.Location = new Point(162, 47);
			this.listUnitOrigY.MaxDropDownItems = 4;
			this.listUnitOrigY.Name = "listUnitOrigY";
			this.listUnitOrigY.Size = new Size(53, 21);
			this.listUnitOrigY.TabIndex = 12;
			this.nudOrigX.AutoSize = true;
			this.nudOrigX.DecimalPlaces = 3;
			this.nudOrigX.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.nudOrigX.Location = new Point(70, 20);
			this.nudOrigX.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.nudOrigX.Minimum = new decimal(new int[]
			{
				1000,
				0,
				0,
				-2147483648
			});
			this.nudOrigX.Name = "nudOrigX";
			this.nudOrigX.Size = new Size(86, 21);
			this.nudOrigX.TabIndex = 11;
			this.nudOrigX.TextAlign = HorizontalAlignment.Right;
			this.nudOrigX.ThousandsSeparator = true;
			this.nudOrigZ.AutoSize = true;
			this.nudOrigZ.DecimalPlaces = 3;
			this.nudOrigZ.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.nudOrigZ.Location = new Point(70, 75);
			this.nudOrigZ.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.nudOrigZ.Minimum = new decimal(new int[]
			{
				1000,
				0,
				0,
				-2147483648
			});
			this.nudOrigZ.Name = "nudOrigZ";
			this.nudOrigZ.Size = new Size(86, 21);
			this.nudOrigZ.TabIndex = 11;
			this.nudOrigZ.TextAlign = HorizontalAlignment.Right;
			this.nudOrigZ.ThousandsSeparator = true;
			this.nudOrigZ.Value = new decimal(new int[]
			{
				100,
				0,
				0,
				-2147483648
			});
			this.nudOrigY.AutoSize = true;
			this.nudOrigY.DecimalPlaces = 3;
			this.nudOrigY.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.nudOrigY.Location = new Point(70, 48);
			this.nudOrigY.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.nudOrigY.Minimum = new decimal(new int[]
			{
				1000,
				0,
				0,
				-2147483648
			});
			this.nudOrigY.Name = "nudOrigY";
			this.nudOrigY.Size = new Size(86, 21);
			this.nudOrigY.TabIndex = 11;
			this.nudOrigY.TextAlign = HorizontalAlignment.Right;
			this.nudOrigY.ThousandsSeparator = true;
			this.listUnitOrigX.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.listUnitOrigX.FormattingEnabled = true;
			this.listUnitOrigX.Items.AddRange(new object[]
			{
				"m",
				"mm",
				"μm",
				"nm"
			});
			this.listUnitOrigX.Location = new Point(162, 20);
			this.listUnitOrigX.MaxDropDownItems = 4;
			this.listUnitOrigX.Name = "listUnitOrigX";
			this.listUnitOrigX.Size = new Size(53, 21);
			this.listUnitOrigX.TabIndex = 12;
			this.buttonParam.Location = new Point(12, 155);
			this.buttonParam.Name = "buttonParam";
			this.buttonParam.Size = new Size(225, 24);
			this.buttonParam.TabIndex = 15;
			this.buttonParam.Text = "フィールドパラメータの変更";
			this.buttonParam.UseVisualStyleBackColor = true;
			this.buttonParam.Click += this.buttonParam_Click;
			this.label7.AutoSize = true;
			this.label7.Location = new Point(18, 131);
			this.label7.Name = "label7";
			this.label7.Size = new Size(29, 12);
			this.label7.TabIndex = 16;
			this.label7.Text = "振幅";
			this.nudAmp.AutoSize = true;
			this.nudAmp.DecimalPlaces = 2;
			this.nudAmp.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.nudAmp.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.nudAmp.Location = new Point(82, 128);
			this.nudAmp.Maximum = new decimal(new int[]
			{
				10,
				0,
				0,
				65536
			});
			this.nudAmp.Name = "nudAmp";
			this.nudAmp.Size = new Size(86, 21);
			this.nudAmp.TabIndex = 17;
			this.nudAmp.TextAlign = HorizontalAlignment.Right;
			this.nudAmp.ThousandsSeparator = true;
			this.nudAmp.Value = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(12, 185);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(100, 26);
			this.buttonCancel.TabIndex = 19;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new Point(137, 185);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(100, 26);
			this.buttonOK.TabIndex = 18;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += this.buttonOK_Click;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(249, 223);
			base.ControlBox = false;
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.buttonOK);
			base.Controls.Add(this.label7);
			base.Controls.Add(this.nudAmp);
			base.Controls.Add(this.buttonParam);
			base.Controls.Add(this.groupBox2);
			base.Name = "FormSphericalWave";
			this.Text = "球面波";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.nudOrigX.EndInit();
			this.nudOrigZ.EndInit();
			this.nudOrigY.EndInit();
			this.nudAmp.EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public unsafe FormSphericalWave()
		{
			// If anything in this block throws, the outer finally disposes the half-built form.
			bool initialized = false;
			try
			{
				this.InitializeComponent();
				// If construction throws, the finally block frees the raw block so it does not leak.
				Vector* memory = (Vector*)Module1.@new((ulong)sizeof(Vector));
				bool constructed = false;
				Vector* newCenter;
				try
				{
					if (memory != null)
					{
						newCenter = Module1.InitVector(memory, 0.0, 0.0, 0.0);
					}
					else
					{
						newCenter = null;
					}
					constructed = true;
				}
				finally
				{
					if (!constructed)
					{
						Module1.delete(memory);
					}
				}
				this.center = newCenter;
				// Index 1 makes "mm" the default unit on each axis.
				this.listUnitOrigX.SelectedIndex = 1;
				this.listUnitOrigY.SelectedIndex = 1;
				this.listUnitOrigZ.SelectedIndex = 1;
				this.formChangeParam = new FormChangeParam();
				this.formChangeParam.NormalVectorEnabled = false;
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}

		private unsafe void ReleaseResources()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
			// Frees the centre allocated in the constructor, and the owned parameter dialog. The
			// pointer is cleared, so a second Dispose frees nothing.
			Module1.delete(this.center);
			this.center = null;
			if (this.formChangeParam != null)
				this.formChangeParam.Dispose();
		}

		/// <summary>
		/// The return inside the try still runs the finally, so base disposal always follows
		/// ReleaseResources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.ReleaseResources();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}

		public unsafe FieldParam* FieldParam
		{
			// The setter stores the pointer and repaints the form.
			set
			{
				this.wf = value;
				base.Refresh();
			}
		}

		public bool ChangeParamButton
		{
			set
			{
				this.buttonParam.Visible = value;
			}
		}

		/// <summary>
		/// Copies the current centre into the caller's vector d and returns d, so the caller owns
		/// the result and the form's own vector is never handed out.
		/// </summary>
		[IndexerName("Center")]
		public unsafe Vector* this[Vector* d]
		{
			get
			{
				Module1.InitVector(d, this.center);
				return d;
			}
		}

		public double Amplitude
		{
			get
			{
				return (double)this.nudAmp.Value;
			}
		}

		/// <summary>
		/// Length.GetValue converts each axis from its numeric box and unit list before the value
		/// is stored. The button's DialogResult then closes the dialog.
		/// </summary>
		private unsafe void buttonOK_Click(object sender, EventArgs e)
		{
			Module1.SetVectorX(this.center, Length.GetValue(this.nudOrigX, this.listUnitOrigX));
			Module1.SetVectorY(this.center, Length.GetValue(this.nudOrigY, this.listUnitOrigY));
			Module1.SetVectorZ(this.center, Length.GetValue(this.nudOrigZ, this.listUnitOrigZ));
		}

		private unsafe void buttonParam_Click(object sender, EventArgs e)
		{
			// The nested dialog receives the current pointer. Its result is adopted through the
			// FieldParam setter only on OK.
			this.formChangeParam.FieldParam = this.wf;
			this.formChangeParam.SamplingNumEnabled = true;
			if (this.formChangeParam.ShowDialog() == DialogResult.OK)
			{
				this.FieldParam = this.formChangeParam.FieldParam;
			}
		}
	}
}
