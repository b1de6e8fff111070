/*
 * Lets the user choose one of five view modes with radio buttons. Mode converts between the
 * checked button's index and MainForm.TabMode in both directions.
 */
namespace LightWaveCLR.Browser
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// 画像を読み書きする対象（振幅，位相，実部，虚部，強度のどのタブか）を選ぶダイアログ。
	/// </summary>
	public class SelectModeDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox;
		/// <summary>
		/// Index i stands for (MainForm.TabMode)i, so the texts must follow that enum's order.
		/// </summary>
		private System.Windows.Forms.RadioButton[] radioModes;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectModeDialog()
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
			string[] texts = new string[] { "振幅", "位相", "実部", "虚部", "強度" };
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.radioModes = new System.Windows.Forms.RadioButton[texts.Length];
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioModes（タブの順: MainForm.TabMode）
			// 
			for (int i = 0; i < texts.Length; i++) {
				this.radioModes[i] = new System.Windows.Forms.RadioButton();
				this.radioModes[i].Location = new System.Drawing.Point(16, 20 + 26 * i);
				this.radioModes[i].Name = "radioMode" + i;
				this.radioModes[i].Size = new System.Drawing.Size(96, 24);
				this.radioModes[i].TabIndex = i;
				this.radioModes[i].Text = texts[i];
			}
			// 
			// groupBox
			// 
			this.groupBox.Controls.AddRange(this.radioModes);
			this.groupBox.Location = new System.Drawing.Point(9, 12);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(160, 154);
			this.groupBox.TabIndex = 0;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "対象";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(89, 176);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(9, 176);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(74, 24);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "キャンセル";
			// 
			// SelectModeDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(215, 260);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.buttonCancel, this.buttonOK, this.groupBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SelectModeDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "対象の選択";
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 選ばれたタブ
		/// </summary>
		public MainForm.TabMode Mode
		{
			get
			{
				// No button is checked until the setter runs; in that case the loop finds nothing
				// and Amp is returned.
				for (int i = 0; i < radioModes.Length; i++) {
					if (radioModes[i].Checked) {
						return (MainForm.TabMode)i;
					}
				}
				return MainForm.TabMode.Amp;
			}
			set
			{
				// Checking one button clears the others in the group box. A value outside 0 to 4
				// throws IndexOutOfRangeException.
				radioModes[(int)value].Checked = true;
			}
		}
	}
}
