using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LightWaveCLR;
using LightWaveCLR.Browser;

namespace WaveFront.Tests;

/// <summary>
/// The browser window as the program joins it, shown, with its menu items clicked by name.
/// </summary>
public class Browser : MainForm
{
	public Browser()
	{
		Show();
	}

	public static string Temp(string ext) => Path.Combine(Path.GetTempPath(), "wft" + Guid.NewGuid().ToString("N").Substring(0, 8) + ext);

	/// <summary>
	/// A .lw file of a 64 x 32 Gaussian beam of radius 10 µm and amplitude 0.5.
	/// </summary>
	public static string GaussFile()
	{
		string file = Temp(".lw");
		using LightWave lw = new LightWave(64, 32, 1e-6);
		lw.SetGaussian(10e-6, 2, 0.5);
		lw.SaveAsLW(file);
		return file;
	}

	public static Browser Opened(string file = null)
	{
		Browser browser = new Browser();
		// A load error's message box fails the test instead of waiting.
		UI.Answering(() => browser.LoadFile(file ?? GaussFile()));
		return browser;
	}

	public T Field<T>(string name) => (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);

	public void Invoke(string handler, params object[] args) => typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, args);

	public void ClickMenu(string menu) => Field<MenuItem>(menu).PerformClick();

	public void ClickToolBar(string button) => Invoke("toolBarDisp_ButtonClick", this, new ToolBarButtonClickEventArgs(Field<ToolBarButton>(button)));

	public TabImageProvider Tip => tip;

	public LightWave Wave => tip.LightWave;

	public new State State => base.State;

	public string FileName => fileName;

	public new bool TempMode { set => base.TempMode = value; }

	public int Id => WinId;

	public string StatusText(string panel) => Field<StatusBarPanel>(panel).Text;

	public PictureBox Picture => tabPictures[mainTabControl.SelectedIndex];

	public TabControl Tabs => mainTabControl;
}
