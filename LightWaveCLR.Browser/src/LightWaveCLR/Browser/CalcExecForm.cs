/*
 * A modal progress dialog that starts a caller-supplied calculation thread on Load and shows the
 * elapsed seconds every 500 ms. When the timer finds the thread has ended, it clicks the button
 * with DialogResult.OK. A user click or Esc instead aborts the thread and closes the dialog with
 * Cancel.
 */
namespace LightWaveCLR.Browser
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Threading;

	/// <summary>
	/// CalcExecForm の概要の説明です。
	/// </summary>
	public class CalcExecForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer  calcExecTimer;
		private System.Windows.Forms.Label timeLabel;
		private System.Windows.Forms.Button calcCancealButton;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DateTime			startTime;

		private Thread	t;
		public	DialogResult	sts;
		
		public CalcExecForm(Thread thread)
		{
			
			// 
			// Windows フォーム デザイナによって必要です。
			//
			InitializeComponent();

			// The thread must not be started yet, because CalcExecForm_Load calls Start on it.
			t = thread;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container ();
			this.label1 = new System.Windows.Forms.Label ();
			this.calcExecTimer = new System.Windows.Forms.Timer(this.components);
			this.timeLabel = new System.Windows.Forms.Label ();
			this.calcCancealButton = new System.Windows.Forms.Button ();
			this.SuspendLayout ();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font ("MS UI Gothic", 10F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte) (128)));
			this.label1.Location = new System.Drawing.Point (14, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (140, 28);
			this.label1.TabIndex = 0;
			this.label1.Text = "計算実行中・・・";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// calcExecTimer
			// 
			this.calcExecTimer.Interval = 500;
			this.calcExecTimer.Tick += new System.EventHandler(this.TimerEvent);
			// 
			// timeLabel
			// 
			this.timeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.timeLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.timeLabel.Location = new System.Drawing.Point (14, 40);
			this.timeLabel.Name = "timeLabel";
			this.timeLabel.Size = new System.Drawing.Size (139, 25);
			this.timeLabel.TabIndex = 1;
			this.timeLabel.Text = "経過時間：";
			this.timeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// calcCancealButton
			// 
			this.calcCancealButton.Cursor = System.Windows.Forms.Cursors.Arrow ;
			this.calcCancealButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.calcCancealButton.Font = new System.Drawing.Font ("MS UI Gothic", 10F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte) (128)));
			this.calcCancealButton.Location = new System.Drawing.Point (35, 77);
			this.calcCancealButton.Name = "calcCancealButton";
			this.calcCancealButton.Size = new System.Drawing.Size (98, 29);
			this.calcCancealButton.TabIndex = 2;
			this.calcCancealButton.Text = "実行中断";
			this.calcCancealButton.Click += new System.EventHandler (this.calcCancealButton_Click);
			// 
			// CalcExecForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size (5, 12);
			this.CancelButton = this.calcCancealButton;
			this.ClientSize = new System.Drawing.Size (166, 114);
			this.ControlBox = false;
			this.Controls.Add (this.calcCancealButton);
			this.Controls.Add (this.timeLabel);
			this.Controls.Add (this.label1);
			this.Cursor = System.Windows.Forms.Cursors.AppStarting;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalcExecForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CalcExecForm";
			this.Load += new System.EventHandler (this.CalcExecForm_Load);
			this.ResumeLayout (false);

		}
		#endregion

		private void TimerEvent(Object obj, EventArgs e)
		{
			TimeSpan deltaTime = DateTime.Now - startTime;
	
			// For example, 12.34 seconds elapsed shows as 12.3, right-aligned in a 12-character
			// field.
			timeLabel.Text = string.Format("経過時間：{0,12:f1} Sec", deltaTime.TotalSeconds);
			timeLabel.Refresh();
			
			// 計算が終了していたら終了ボタンを叩く
			//
			if (t.IsAlive == false)
			{
				// The result is switched to OK before the click, so the click handler knows the
				// thread ended by itself. It then skips Abort, and the dialog closes with OK.
				calcCancealButton.DialogResult = DialogResult.OK;
				calcCancealButton.PerformClick();
			}
		}
		
		private void calcCancealButton_Click(object sender, EventArgs e)
		{
			// スレッド側が終了してOKボタンが叩かれた場合には Abort しない
			//
			if (calcCancealButton.DialogResult == DialogResult.OK)
			{
				return;
			}

			// This is reached only while the result is still Cancel, which means the user pressed
			// the button or Esc.
			t.Abort();
			calcCancealButton.DialogResult = DialogResult.Cancel;
		}

		private void CalcExecForm_Activated(object sender, EventArgs e)
		{
			t.Start();
			startTime = DateTime.Now;
			calcExecTimer.Start();
		}

		private void CalcExecForm_Load(object sender, System.EventArgs e)
		{
			t.Start();
			startTime = DateTime.Now;
			calcExecTimer.Start();
		}
	}
}
