/*
 * Asks for a number of quantization levels, whether amplitude or phase is quantized, and a partial
 * range ε, and exposes them as read-only values. The caller may disable the ε input through
 * RangeEnable before showing the dialog.
 */
namespace LightWaveCLR.Browser
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// 量子化のレベル数，対象（振幅か位相か）と部分的量子化の範囲 ε を入力するダイアログ。
	/// </summary>
	public class FormQuantize : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown nudLevel;
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.RadioButton radioAmplitude;
		private System.Windows.Forms.RadioButton radioPhase;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown nudRange;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormQuantize()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.nudLevel = new System.Windows.Forms.NumericUpDown();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.radioAmplitude = new System.Windows.Forms.RadioButton();
			this.radioPhase = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.nudRange = new System.Windows.Forms.NumericUpDown();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRange)).BeginInit();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 16);
			this.label1.Text = "量子化レベル数";
			// 
			// nudLevel
			// 
			this.nudLevel.Location = new System.Drawing.Point(110, 16);
			this.nudLevel.Maximum = new decimal(new int[] { 65536, 0, 0, 0 });
			this.nudLevel.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
			this.nudLevel.Name = "nudLevel";
			this.nudLevel.Size = new System.Drawing.Size(70, 19);
			this.nudLevel.TabIndex = 0;
			this.nudLevel.Value = new decimal(new int[] { 4, 0, 0, 0 });
			// 
			// groupBox
			// 
			this.groupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.radioAmplitude, this.radioPhase});
			this.groupBox.Location = new System.Drawing.Point(12, 44);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(168, 48);
			this.groupBox.TabIndex = 1;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "対象";
			// 
			// radioAmplitude
			// 
			this.radioAmplitude.Location = new System.Drawing.Point(12, 18);
			this.radioAmplitude.Name = "radioAmplitude";
			this.radioAmplitude.Size = new System.Drawing.Size(70, 24);
			this.radioAmplitude.TabIndex = 0;
			this.radioAmplitude.Text = "振幅";
			// 
			// radioPhase
			// 
			this.radioPhase.Checked = true;
			this.radioPhase.Location = new System.Drawing.Point(88, 18);
			this.radioPhase.Name = "radioPhase";
			this.radioPhase.Size = new System.Drawing.Size(70, 24);
			this.radioPhase.TabIndex = 1;
			this.radioPhase.TabStop = true;
			this.radioPhase.Text = "位相";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 16);
			this.label2.Text = "範囲 ε";
			// 
			// nudRange
			// 
			this.nudRange.DecimalPlaces = 2;
			this.nudRange.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
			this.nudRange.Location = new System.Drawing.Point(110, 102);
			this.nudRange.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudRange.Name = "nudRange";
			this.nudRange.Size = new System.Drawing.Size(70, 19);
			this.nudRange.TabIndex = 2;
			this.nudRange.Value = new decimal(new int[] { 5, 0, 0, 65536 });
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(100, 136);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(12, 136);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "キャンセル";
			// 
			// FormQuantize
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(240, 210);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.buttonCancel, this.buttonOK, this.nudRange, this.label2, this.groupBox, this.nudLevel, this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FormQuantize";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "量子化";
			((System.ComponentModel.ISupportInitialize)(this.nudLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRange)).EndInit();
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 量子化レベル数
		/// </summary>
		public int Level
		{
			get
			{
				// The box allows 2 to 65536 and defaults to 4.
				return (int)nudLevel.Value;
			}
		}

		public QuantizeMode Mode
		{
			get
			{
				// Phase starts checked, so anything but an explicit amplitude choice gives Phase.
				return radioAmplitude.Checked ? QuantizeMode.Amplitude : QuantizeMode.Phase;
			}
		}

		/// <summary>
		/// 部分的量子化で最寄りのレベルへ近づける割合 ε（1 で単純量子化と同じ）
		/// </summary>
		public double Range
		{
			get
			{
				// ε runs from 0 to 1 in steps of 0.05 and defaults to 0.5.
				return (double)nudRange.Value;
			}
		}

		public bool RangeEnable
		{
			set
			{
				// This only greys out the input; Range still returns the stored value.
				label2.Enabled = nudRange.Enabled = value;
			}
		}
	}
}
