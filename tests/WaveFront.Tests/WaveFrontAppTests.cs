using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LightWaveCLR;
using Xunit;

namespace WaveFront.Tests;

/// <summary>
/// Job 1: WaveFrontApp started as a user starts it, empty, with a file, and with -t as a window
/// hands a wave on to a new one.
/// </summary>
public class WaveFrontAppTests
{
	static readonly string Exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(WaveFrontAppTests).Assembly.CodeBase).LocalPath), "WaveFrontApp.exe");

	static string WindowNames()
	{
		using Process xwininfo = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { RedirectStandardOutput = true, UseShellExecute = false });
		return xwininfo.StandardOutput.ReadToEnd();
	}

	[Fact]
	public void StartsEmptyWithAFileAndWithATitle()
	{
		string file = Browser.GaussFile();
		string app = LightWave.X64 ? "WaveFront x64" : "WaveFront";
		Process empty = Process.Start(new ProcessStartInfo("mono", $"\"{Exe}\"") { UseShellExecute = false });
		Process opened = Process.Start(new ProcessStartInfo("mono", $"\"{Exe}\" \"{file}\"") { UseShellExecute = false });
		try
		{
			string names = "";
			for (int n = 0; n < 100 && !(names.Contains($"\"{app}\"") && names.Contains($"] {Path.GetFileName(file)} - {app}\"")); n++)
			{
				Thread.Sleep(200);
				names = WindowNames();
			}
			Assert.Contains($"\"{app}\"", names);
			Assert.Contains($"] {Path.GetFileName(file)} - {app}\"", names);
		}
		finally
		{
			empty.Kill();
			opened.Kill();
		}

		string copy = Browser.Temp(".lw");
		File.Copy(file, copy);
		string status = null;
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
		timer.Tick += (s, e) =>
		{
			Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is global::WaveFrontApp.WaveFrontApp && f.Visible);
			if (form == null) return;
			timer.Stop();
			status = ((StatusBar)form.Controls.Find("statusBar1", true)[0]).Panels[1].Text;
			form.Close();
		};
		timer.Start();
		typeof(global::WaveFrontApp.WaveFrontApp).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "-t", "Creat as a copy of [0]", copy } });
		timer.Dispose();
		Assert.Equal("Creat as a copy of [0]", status);
		Assert.False(File.Exists(copy));
	}
}
