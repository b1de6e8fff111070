/*
 * Reads one signed distance together with its unit and returns it through Distance. The
 * constructor loads 0.1 only after the controls are built.
 */
namespace LightWaveCLR.Browser
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using global::WaveFront;

	/// <summary>
	/// 伝搬距離（レンズ位相では焦点距離）を入力するダイアログ。タイトルは呼び出し側が設定する。
	/// </summary>
	public class PropDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// The box allows -1000 to 1000 in the chosen unit with three decimals, so negative
		/// distances pass through.
		/// </summary>
		private System.Windows.Forms.NumericUpDown nudDistance;
		private System.Windows.Forms.ComboBox listUnitDistance;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PropDialog()
		{
			InitializeComponent();
			// Must come after InitializeComponent, because the setter writes into the box and the
			// unit list.
			Distance = 0.1;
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
			this.nudDistance = new System.Windows.Forms.NumericUpDown();
			this.listUnitDistance = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudDistance)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.Text = "距離";
			// 
			// nudDistance
			// 
			this.nudDistance.DecimalPlaces = 3;
			this.nudDistance.Location = new System.Drawing.Point(56, 16);
			this.nudDistance.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.nudDistance.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.nudDistance.Name = "nudDistance";
			this.nudDistance.Size = new System.Drawing.Size(90, 19);
			this.nudDistance.TabIndex = 0;
			// 
			// listUnitDistance
			// 
			this.listUnitDistance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.listUnitDistance.Items.AddRange(new object[] { "m", "mm", "μm", "nm" });
			this.listUnitDistance.Location = new System.Drawing.Point(152, 16);
			this.listUnitDistance.Name = "listUnitDistance";
			this.listUnitDistance.Size = new System.Drawing.Size(50, 20);
			this.listUnitDistance.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(122, 52);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(12, 52);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "キャンセル";
			// 
			// PropDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(260, 110);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.buttonCancel, this.buttonOK, this.listUnitDistance, this.nudDistance, this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PropDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "伝搬計算";
			((System.ComponentModel.ISupportInitialize)(this.nudDistance)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 距離 [m]
		/// </summary>
		public double Distance
		{
			get
			{
				// Length combines the box value with the selected unit.
				return Length.GetValue(nudDistance, listUnitDistance);
			}
			set
			{
				Length.SetControl(value, nudDistance, listUnitDistance);
			}
		}
	}
}
