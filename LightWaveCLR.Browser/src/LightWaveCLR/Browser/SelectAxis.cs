/*
 * A fixed modal dialog with an OK button and two radio buttons in a group box. X starts checked
 * and Y starts disabled. Enter presses OK, which closes the dialog with DialogResult.OK, and there
 * is no control box. After ShowDialog returns, callers read the choice through ButtonX and
 * ButtonY.
 */
namespace LightWaveCLR.Browser
{
	using System.Drawing;
	
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// SelectAxis の概要の説明です。
	/// </summary>
	public class SelectAxis : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.RadioButton radioButtonX;
		private System.Windows.Forms.RadioButton radioButtonY;
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// SelectAxis クラスの新しいインスタンスを初期化します。
		/// </summary>
		public SelectAxis()
		{
			// 
			// Windows フォーム デザイナでサポートされるコード
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			if ( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.radioButtonX = new System.Windows.Forms.RadioButton();
			this.radioButtonY = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.radioButtonX,
																				   this.radioButtonY});
			this.groupBox.Location = new System.Drawing.Point(9, 16);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(128, 96);
			this.groupBox.TabIndex = 0;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "対象";
			// 
			// radioButtonX
			// 
			this.radioButtonX.Checked = true;
			this.radioButtonX.Location = new System.Drawing.Point(16, 24);
			this.radioButtonX.Name = "radioButtonX";
			this.radioButtonX.Size = new System.Drawing.Size(96, 24);
			this.radioButtonX.TabIndex = 0;
			this.radioButtonX.TabStop = true;
			this.radioButtonX.Text = "X方向分布";
			this.radioButtonX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// radioButtonY
			// 
			this.radioButtonY.Enabled = false;
			this.radioButtonY.Location = new System.Drawing.Point(16, 56);
			this.radioButtonY.Name = "radioButtonY";
			this.radioButtonY.Size = new System.Drawing.Size(96, 24);
			this.radioButtonY.TabIndex = 0;
			this.radioButtonY.Text = "Y方向分布";
			this.radioButtonY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(33, 128);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// SelectAxis
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(146, 168);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonOK,
																		  this.groupBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SelectAxis";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CSVファイルとして保存";
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Returns the control itself rather than its Checked state, so a caller can also enable,
		/// check or relabel it before showing the dialog.
		/// </summary>
		public RadioButton ButtonX
		{
			get
			{
				return radioButtonX;
			}
		}
		
		public RadioButton ButtonY
		{
			get
			{
				return radioButtonY;
			}
		}

	}
}
