/*
 * Reads a constant and an only-selection flag from the user. The caller can preset the flag
 * through OnlySelected before showing the dialog and read both values afterwards.
 */
namespace LightWaveCLR.Browser
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// 定数値と，選択範囲のみに設定するかどうかを入力するダイアログ。
	/// </summary>
	public class FormSetConstValue : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown nudValue;
		private System.Windows.Forms.CheckBox checkOnlySelected;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormSetConstValue()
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
			this.nudValue = new System.Windows.Forms.NumericUpDown();
			this.checkOnlySelected = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudValue)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 16);
			this.label1.Text = "設定値";
			// 
			// nudValue
			// 
			this.nudValue.DecimalPlaces = 4;
			this.nudValue.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.nudValue.Location = new System.Drawing.Point(70, 16);
			this.nudValue.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.nudValue.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.nudValue.Name = "nudValue";
			this.nudValue.Size = new System.Drawing.Size(100, 19);
			this.nudValue.TabIndex = 0;
			// 
			// checkOnlySelected
			// 
			this.checkOnlySelected.Location = new System.Drawing.Point(12, 44);
			this.checkOnlySelected.Name = "checkOnlySelected";
			this.checkOnlySelected.Size = new System.Drawing.Size(158, 24);
			this.checkOnlySelected.TabIndex = 1;
			this.checkOnlySelected.Text = "選択範囲のみ";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(90, 80);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(4, 80);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "キャンセル";
			// 
			// FormSetConstValue
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(230, 140);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.buttonCancel, this.buttonOK, this.checkOnlySelected, this.nudValue, this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FormSetConstValue";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "定数値設定";
			((System.ComponentModel.ISupportInitialize)(this.nudValue)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public double Value
		{
			get
			{
				// The box allows -1000 to 1000 with four decimals and steps by 0.1.
				return (double)nudValue.Value;
			}
		}

		/// <summary>
		/// 選択範囲の内側だけに設定するかどうか
		/// </summary>
		public bool OnlySelected
		{
			get
			{
				return checkOnlySelected.Checked;
			}
			set
			{
				// Lets the caller check or clear the box before ShowDialog.
				checkOnlySelected.Checked = value;
			}
		}
	}
}
