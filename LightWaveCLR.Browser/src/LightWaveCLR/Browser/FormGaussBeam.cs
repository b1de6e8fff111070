/*
 * Collects the settings for a new beam: sampling counts, X and Y spacing, wavelength, radius,
 * order and amplitude. InitializeComponent builds a column of labels and places each numeric box
 * through NewNumeric, which also lays out any unit list on the same row. The constructor then
 * loads default lengths through Length. The separable check box enables the Y radius, its unit and
 * the Y order together. The read-only properties turn the control values back into numbers for the
 * caller once the dialog closes.
 */
namespace LightWaveCLR.Browser
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using global::WaveFront;

	/// <summary>
	/// 新規ガウスビームのサンプリング，波長，半径，次数（2 でガウス分布）と振幅を入力するダイアログ。
	/// 分離型では X と Y の半径，次数を別々に指定する。
	/// </summary>
	public class FormGaussBeam : System.Windows.Forms.Form
	{
		/// <summary>
		/// One label per row, in the order of the texts array, placed 26 pixels apart so each lines
		/// up with its numeric row.
		/// </summary>
		private System.Windows.Forms.Label[] labels;
		private System.Windows.Forms.NumericUpDown nudNx;
		private System.Windows.Forms.NumericUpDown nudNy;
		private System.Windows.Forms.NumericUpDown nudPx;
		private System.Windows.Forms.ComboBox listUnitPx;
		private System.Windows.Forms.NumericUpDown nudPy;
		private System.Windows.Forms.ComboBox listUnitPy;
		private System.Windows.Forms.NumericUpDown nudLambda;
		private System.Windows.Forms.ComboBox listUnitLambda;
		private System.Windows.Forms.CheckBox checkSeparable;
		private System.Windows.Forms.NumericUpDown nudRx;
		private System.Windows.Forms.ComboBox listUnitRx;
		private System.Windows.Forms.NumericUpDown nudRy;
		private System.Windows.Forms.ComboBox listUnitRy;
		private System.Windows.Forms.NumericUpDown nudOx;
		private System.Windows.Forms.NumericUpDown nudOy;
		private System.Windows.Forms.NumericUpDown nudAmp;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormGaussBeam()
		{
			// The controls must exist before the length setters below write into them, so this
			// call comes first.
			InitializeComponent();
			Px = Py = 1E-06;
			Lambda = 6.328E-07;
			// Rx and Ry have no setters, so their defaults go straight to Length together with
			// their controls.
			Length.SetControl(5E-05, nudRx, listUnitRx);
			Length.SetControl(5E-05, nudRy, listUnitRy);
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		// 行 row の数値入力欄（単位リストがあれば添える）を配置する
		private NumericUpDown NewNumeric(string name, int row, int column, int decimals, int min, int max, ComboBox unitList)
		{
			NumericUpDown nud = new System.Windows.Forms.NumericUpDown();
			nud.DecimalPlaces = decimals;
			// Row r sits at y = 14 + 26r. Column 0 is at x = 100 and column 1 at x = 176, which is
			// also where a unit list goes, so a row holds either a second box or a unit list.
			nud.Location = new System.Drawing.Point(100 + 76 * column, 14 + 26 * row);
			nud.Maximum = max;
			nud.Minimum = min;
			nud.Name = name;
			nud.Size = new System.Drawing.Size(70, 19);
			// A box gets tab index 2*row + column and its unit list gets 2*row + 1. For example,
			// the X spacing box on row 1 gets 2 and its list gets 3, and the order boxes on row 6
			// get 12 and 13.
			nud.TabIndex = 2 * row + column;
			if (unitList != null) {
				unitList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				unitList.Items.AddRange(new object[] { "m", "mm", "μm", "nm" });
				unitList.Location = new System.Drawing.Point(176, 14 + 26 * row);
				// Substring(3) drops the first three characters, so "nudPx" names its list
				// "listUnitPx".
				unitList.Name = "listUnit" + name.Substring(3);
				unitList.Size = new System.Drawing.Size(50, 20);
				unitList.TabIndex = 2 * row + 1;
				this.Controls.Add(unitList);
			}
			this.Controls.Add(nud);
			return nud;
		}

		private void InitializeComponent()
		{
			string[] texts = new string[] { "サンプリング数", "X方向間隔", "Y方向間隔", "波長", "X方向半径", "Y方向半径", "次数 (X, Y)", "振幅" };
			this.SuspendLayout();
			this.labels = new System.Windows.Forms.Label[texts.Length];
			for (int i = 0; i < texts.Length; i++) {
				this.labels[i] = new System.Windows.Forms.Label();
				this.labels[i].Location = new System.Drawing.Point(12, 16 + 26 * i);
				this.labels[i].Name = "label" + (i + 1);
				this.labels[i].Size = new System.Drawing.Size(86, 16);
				this.labels[i].Text = texts[i];
				this.Controls.Add(this.labels[i]);
			}
			this.nudNx = NewNumeric("nudNx", 0, 0, 0, 1, 65536, null);
			this.nudNy = NewNumeric("nudNy", 0, 1, 0, 1, 65536, null);
			this.nudNx.Value = this.nudNy.Value = 256;
			this.nudPx = NewNumeric("nudPx", 1, 0, 3, 0, 1000, this.listUnitPx = new System.Windows.Forms.ComboBox());
			this.nudPy = NewNumeric("nudPy", 2, 0, 3, 0, 1000, this.listUnitPy = new System.Windows.Forms.ComboBox());
			this.nudLambda = NewNumeric("nudLambda", 3, 0, 3, 0, 1000, this.listUnitLambda = new System.Windows.Forms.ComboBox());
			this.nudRx = NewNumeric("nudRx", 4, 0, 3, 0, 1000, this.listUnitRx = new System.Windows.Forms.ComboBox());
			this.nudRy = NewNumeric("nudRy", 5, 0, 3, 0, 1000, this.listUnitRy = new System.Windows.Forms.ComboBox());
			this.nudOx = NewNumeric("nudOx", 6, 0, 1, 0, 100, null);
			this.nudOy = NewNumeric("nudOy", 6, 1, 1, 0, 100, null);
			this.nudOx.Value = this.nudOy.Value = 2;
			this.nudAmp = NewNumeric("nudAmp", 7, 0, 3, 0, 1000, null);
			this.nudAmp.Value = 1;
			this.nudRy.Enabled = this.listUnitRy.Enabled = this.nudOy.Enabled = false;
			// 
			// checkSeparable
			// 
			this.checkSeparable = new System.Windows.Forms.CheckBox();
			this.checkSeparable.Location = new System.Drawing.Point(12, 222);
			this.checkSeparable.Name = "checkSeparable";
			this.checkSeparable.Size = new System.Drawing.Size(200, 24);
			this.checkSeparable.TabIndex = 20;
			this.checkSeparable.Text = "X, Y 分離型";
			this.checkSeparable.CheckedChanged += new System.EventHandler(this.checkSeparable_CheckedChanged);
			// 
			// buttonOK
			// 
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(146, 256);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 21;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(12, 256);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 22;
			this.buttonCancel.Text = "キャンセル";
			// 
			// FormGaussBeam
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(290, 355);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.buttonCancel, this.buttonOK, this.checkSeparable});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FormGaussBeam";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ガウスビーム";
			this.ResumeLayout(false);
		}
		#endregion

		private void checkSeparable_CheckedChanged(object sender, System.EventArgs e)
		{
			// The three Y controls start disabled in InitializeComponent; this handler keeps them
			// in step with the check box.
			nudRy.Enabled = listUnitRy.Enabled = nudOy.Enabled = checkSeparable.Checked;
		}

		public int Nx
		{
			// The box allows 1 to 65536 with no decimals, so the cast loses nothing. The setter
			// throws ArgumentOutOfRangeException outside that range, as NumericUpDown does.
			get { return (int)nudNx.Value; }
			set { nudNx.Value = value; }
		}

		public int Ny
		{
			get { return (int)nudNy.Value; }
			set { nudNy.Value = value; }
		}

		/// <summary>
		/// サンプリング間隔 [m]
		/// </summary>
		public double Px
		{
			get { return Length.GetValue(nudPx, listUnitPx); }
			set { Length.SetControl(value, nudPx, listUnitPx); }
		}

		public double Py
		{
			get { return Length.GetValue(nudPy, listUnitPy); }
			set { Length.SetControl(value, nudPy, listUnitPy); }
		}

		/// <summary>
		/// 波長 [m]
		/// </summary>
		public double Lambda
		{
			get { return Length.GetValue(nudLambda, listUnitLambda); }
			set { Length.SetControl(value, nudLambda, listUnitLambda); }
		}

		public bool IsSeparable
		{
			get { return checkSeparable.Checked; }
		}

		/// <summary>
		/// 半径 [m]：振幅が 1/e になる位置
		/// </summary>
		public double Rx
		{
			get { return Length.GetValue(nudRx, listUnitRx); }
		}

		public double Ry
		{
			// Returns the box's value even while it is disabled; IsSeparable tells whether the
			// user could set it.
			get { return Length.GetValue(nudRy, listUnitRy); }
		}

		/// <summary>
		/// 次数（2 でガウス分布）
		/// </summary>
		public double Ox
		{
			// The order box allows 0 to 100 with one decimal and defaults to 2.
			get { return (double)nudOx.Value; }
		}

		public double Oy
		{
			get { return (double)nudOy.Value; }
		}

		public double Amp
		{
			// Amplitude runs from 0 to 1000 with three decimals and defaults to 1.
			get { return (double)nudAmp.Value; }
		}
	}
}
