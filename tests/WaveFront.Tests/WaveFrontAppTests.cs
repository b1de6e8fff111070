/*
 * Runs WaveFrontApp as a user would and checks the windows it opens. Some tests start
 * WaveFrontApp.exe under mono as separate processes, poll the X window tree through xwininfo until
 * the expected titles appear, drive the keyboard with xdotool, and kill every process in a
 * finally. One test instead invokes the private Main in this process with -t, and a WinForms timer
 * reads and closes the main window while Main's message loop runs.
 */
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
/// WaveFrontApp started as a user starts it, empty, with a file, and with -t as a window
/// hands a wave on to a new one.
/// </summary>
public class WaveFrontAppTests
{
	/// <summary>
	/// The executable must sit beside the test assembly; CodeBase is a URI, so it is turned into a
	/// local path.
	/// </summary>
	static readonly string Exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(WaveFrontAppTests).Assembly.CodeBase).LocalPath), "WaveFrontApp.exe");

	static string Run(string program, string arguments)
	{
		using Process process = Process.Start(new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true, UseShellExecute = false });
		// All output is read before WaitForExit, so a child that fills the pipe cannot block both
		// sides.
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}

	/// <summary>
	/// The listing shows each window's title in double quotes, which is why the tests search for
	/// quoted titles.
	/// </summary>
	static string WindowNames() => Run("xwininfo", "-root -tree");

	static Process Start(string arguments) => Process.Start(new ProcessStartInfo("mono", $"\"{Exe}\" {arguments}") { UseShellExecute = false });

	static string WaitForWindow(params string[] titles)
	{
		string names = "";
		// Polls at most 100 times, 200 ms apart (about 20 s), and returns the last listing even on
		// timeout, so the caller's Assert.Contains reports the failure.
		for (int n = 0; n < 100 && !titles.All(names.Contains); n++)
		{
			Thread.Sleep(200);
			names = WindowNames();
		}
		return names;
	}

	[Fact]
	public void StartsEmptyWithAFileAndWithATitle()
	{
		string file = Browser.GaussFile();
		string app = LightWave.X64 ? "WaveFront x64" : "WaveFront";
		Process empty = Start(""), opened = null;
		try
		{
			// The second starts once the first is shown, so their constructors never wipe the registry's window keys together.
			WaitForWindow($"\"{app}\"");
			opened = Start($"\"{file}\"");
			string names = WaitForWindow($"\"{app}\"", $"] {Path.GetFileName(file)} - {app}\"");
			Assert.Contains($"\"{app}\"", names);
			Assert.Contains($"] {Path.GetFileName(file)} - {app}\"", names);
		}
		finally
		{
			empty.Kill();
			opened?.Kill();
		}

		string copy = Browser.Temp(".lw");
		File.Copy(file, copy);
		string status = null;
		// This timer ticks on the message loop that Main starts, so it runs while the Invoke below
		// blocks; closing the form ends Main.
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
		// Main is private and static, so it is reached by reflection and given -t, a status text
		// and the copy.
		typeof(global::WaveFrontApp.WaveFrontApp).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "-t", "Creat as a copy of [0]", copy } });
		timer.Dispose();
		Assert.Equal("Creat as a copy of [0]", status);
		// The file handed over with -t must be gone once the window closes.
		Assert.False(File.Exists(copy));
	}

	/// <summary>
	/// File > New > Window, chosen with the keyboard, starts the program again on a copy.
	/// </summary>
	[Fact]
	public void NewWindowOpensACopyInASecondWindow()
	{
		string file = Browser.GaussFile(), name = Path.GetFileNameWithoutExtension(file);
		Process first = Start($"\"{file}\"");
		try
		{
			WaitForWindow($"{name}.lw - ");
			string window = Run("xdotool", $"search --name \"{name}.lw - \"").Trim();
			// The click focuses the window before the keys pick the menu entries.
			Run("xdotool", $"mousemove --window {window} 40 150 click 1 sleep 0.5 key alt+f sleep 0.5 key Return sleep 0.5 key Return");
			Assert.Contains($"] ~{name}~", WaitForWindow($"] ~{name}~"));
		}
		finally
		{
			first.Kill();
			// The second process is found by the copy's name in its command line.
			Run("pkill", $"-f ~{name}~");
		}
		// Single also checks that exactly one copy was made.
		string copy = Directory.GetFiles(Path.GetTempPath(), $"~{name}~*.lw").Single();
		using LightWave lw = new LightWave().LoadLW(copy);
		Assert.Equal(0.5, lw.get_Amplitude(32, 16), 6);
		File.Delete(copy);
	}
}
