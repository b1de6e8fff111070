namespace LightWaveCLR.Browser
{
	using System.Windows.Forms;
	
	/// <summary>
	/// WaveFront の概要の説明です。
	/// </summary>
	public class WaveFront : MainForm
	{
		LightWave	lw;
		
		/// <summary>
		/// WaveFront クラスの新しいインスタンスを初期化します。
		/// </summary>
		public WaveFront(LightWave alw)
		{
			lw = alw;
		}
	
		/// <summary>
		/// WaveFront ダイアログを表示します。
		/// </summary>
		/// <returns>DialogResult列挙型にオーバーロードした値</returns>
		public DialogResult ShowModalDialog()
		{
			return ShowModalDialog("LightWave");
		}
		
		/// <summary>
		/// WaveFront ダイアログを表示します。
		/// </summary>
		/// <returns>DialogResult列挙型にオーバーロードした値</returns>
		public DialogResult ShowModalDialog(string wName)
		{
			appMode = MainForm.AppMode.File;
			buttonOK.Visible = true;
			this.Text = wName;
			
			MemoryLW(lw);
			
			// The window is modal: it returns with OK when its OK button is pressed.
			return ShowDialog();
		}
		
	}
}
