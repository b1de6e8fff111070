/*
 * Drives the browser window through its menu, toolbar, mouse and drop handlers, with each dialog
 * or message box a handler opens answered by the callbacks passed to Answering. Most facts open
 * the default 64 x 32 Gaussian beam of radius 10 µm and amplitude 0.5 at 1 µm pitch. They then
 * check the wave, the window state, the undo counter, the last step's text, the status bar or
 * pixels of the shown image. Copy and AssertSame compare the shown wave with one computed directly
 * through LightWave, so each menu is checked against the library call it stands for.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LightWaveCLR;
using LightWaveCLR.Browser;
using Microsoft.Win32;
using Xunit;
using static WaveFront.Tests.UI;

namespace WaveFront.Tests;

/// <summary>
/// The browser's menu handlers run on a MainForm, their dialogs answered with OK.
/// </summary>
public class MainFormTests
{
	/// <summary>
	/// Find looks the control up by name on the open dialog.
	/// </summary>
	static void Set(Form form, string name, decimal value) => Find<NumericUpDown>(form, name).Value = value;

	/// <summary>
	/// Answers a PropDialog in the unit at index 1, which is millimetres: 0.1 arrives as 1e-4 m,
	/// matching the direct SPWProp call below.
	/// </summary>
	static Action<Form> Distance(decimal mm) => Ok<PropDialog>(f =>
	{
		Find<ComboBox>(f, "listUnitDistance").SelectedIndex = 1;
		Set(f, "nudDistance", mm);
	});

	/// <summary>
	/// A separate copy, so that later menu steps on the window do not change it.
	/// </summary>
	static LightWave Copy(Browser b) => new LightWave(b.Wave);

	static void AssertSame(LightWave expected, LightWave actual, double tolerance = 1e-6)
	{
		Assert.Equal((expected.Nx, expected.Ny), (actual.Nx, actual.Ny));
		for (int j = 0; j < expected.Ny; j++)
			for (int i = 0; i < expected.Nx; i++)
			{
				Assert.Equal(expected.get_Pixel(i, j).Real, actual.get_Pixel(i, j).Real, tolerance);
				Assert.Equal(expected.get_Pixel(i, j).Imag, actual.get_Pixel(i, j).Imag, tolerance);
			}
	}

	[Fact]
	public void NewGaussBeamShowsInTheEmptyWindow()
	{
		// One browser window at a time: Mono's ToolBar layout can spin while a dialog shows over
		// several of them.
		using (Browser b = new Browser())
		{
			// A radius of 8 in the unit at index 2 lands as 8 µm, so the amplitude 8 samples right
			// of the centre (32, 16) is 1/e.
			Answering(() => b.ClickMenu("menuNewGaussBeam"), Ok<FormGaussBeam>(f =>
			{
				Set(f, "nudNx", 64);
				Set(f, "nudNy", 32);
				Find<ComboBox>(f, "listUnitRx").SelectedIndex = 2;
				Set(f, "nudRx", 8);
			}));
			// A new wave is in the Temp state and named GaussBeam until it is saved.
			Assert.Equal((State.Temp, "GaussBeam", 64, 32), (b.State, b.FileName, b.Wave.Nx, b.Wave.Ny));
			Assert.Equal(1 / Math.E, b.Wave.get_Amplitude(32 + 8, 16), 5);
			Assert.Contains("GaussBeam", b.Text);
		}

		using Browser separable = new Browser();
		// The second beam keeps the dialog's default 256 x 256 size, so its check is near the
		// centre (128, 128).
		Answering(() => separable.ClickMenu("menuNewGaussBeam"), Ok<FormGaussBeam>(f =>
		{
			Find<CheckBox>(f, "checkSeparable").Checked = true;
			Find<ComboBox>(f, "listUnitRy").SelectedIndex = 2;
			Set(f, "nudRy", 4);
			Set(f, "nudOy", 4);
		}));
		Assert.Equal(Math.Exp(-1), separable.Wave.get_Amplitude(128, 128 + 4), 5);
	}

	[Fact]
	public void NewPlaneWaveTakesItsFieldParamFromChangeParam()
	{
		using Browser b = new Browser();
		Answering(() => b.ClickMenu("menuNewPlaneWave"), Ok<global::WaveFront.FormPlaneWave>(f =>
		{
			// The Param button opens FormChangeParam from inside the plane-wave dialog, so its
			// answer is given second; a 30° angle gives a phase slope of k sin 30° = 0.5 k in x.
			Press(f, "buttonParam");
			Set(f, "nudAngleX", 30);
		}), Ok<global::WaveFront.FormChangeParam>(f => { Set(f, "nudNx", 32); Set(f, "nudNy", 16); }));
		Assert.Equal((State.Temp, 32, 16), (b.State, b.Wave.Nx, b.Wave.Ny));
		Assert.Equal(Math.IEEERemainder(b.Wave.k * 0.5 * b.Wave.itox(20), 2 * Math.PI), b.Wave.get_Phase(20, 3), 4);
	}

	[Fact]
	public void OpenLoadsTheFileIntoTheEmptyWindow()
	{
		string file = Browser.GaussFile();
		using Browser b = new Browser();
		// ChooseFile answers the open dialog, leaving the window in the Load state with the save
		// item enabled.
		Answering(() => b.ClickMenu("menuOpen"), ChooseFile(file));
		Assert.Equal((State.Load, file, 64), (b.State, b.FileName, b.Wave.Nx));
		// The title is the window id in brackets, the file name and the application name.
		Assert.Equal($"[{b.Id}] {Path.GetFileName(file)} - {b.AppName}", b.Text);
		Assert.True(b.Field<MenuItem>("menuSave").Enabled);

		// A file named .de is read in the .ca format, as the match with the saved wave shows; the
		// extension's case is ignored as well.
		string ca = Path.ChangeExtension(file, ".de");
		b.Wave.SaveAsCA(ca);
		using (Browser de = Browser.Opened(ca))
			AssertSame(b.Wave, de.Wave, 1e-6);

		// The extension's case does not matter.
		string upper = Path.ChangeExtension(file, ".CA");
		b.Wave.SaveAsCA(upper);
		using Browser caps = Browser.Opened(upper);
		AssertSame(b.Wave, caps.Wave, 1e-6);
	}

	[Fact]
	public void SaveAndSaveAsWriteTheShownWave()
	{
		using Browser b = Browser.Opened();
		b.Wave.SetConstPhase(1);
		// Save writes to the name already loaded, without a dialog.
		b.ClickMenu("menuSave");
		using (LightWave saved = new LightWave().LoadLW(b.FileName))
			AssertSame(b.Wave, saved);
		string ca = Browser.Temp(".ca");
		// Save As takes the new name and leaves the window in the Load state.
		Answering(() => b.ClickMenu("menuSaveAs"), ChooseFile(ca));
		Assert.Equal((ca, State.Load), (b.FileName, b.State));
		using (LightWave back = new LightWave().LoadCA(ca))
			AssertSame(b.Wave, back, 1e-6);

		// Save writes the format that the name's extension names, as Open reads it.
		using (Browser opened = Browser.Opened(ca))
		{
			opened.Wave.SetConstAmplitude(0.75f);
			// Saving a window opened from .ca writes .ca again, which reopening confirms with
			// amplitude 0.75.
			opened.ClickMenu("menuSave");
		}
		using Browser again = Browser.Opened(ca);
		Assert.Equal(0.75, again.Wave.get_Amplitude(20, 8), 6);
	}

	[Fact]
	public void CsvHoldsTheShownXDistribution()
	{
		using Browser b = Browser.Opened();
		// Showing the x graph enables the CSV item; SelectAxis is answered with its defaults.
		b.ClickMenu("menuOneDimX");
		Assert.True(b.Field<MenuItem>("menuSaveAsCSV").Enabled);
		string csv = Browser.Temp(".csv");
		Answering(() => b.ClickMenu("menuSaveAsCSV"), Ok<SelectAxis>(), ChooseFile(csv));
		string[] lines = File.ReadAllLines(csv);
		Assert.Equal(65, lines.Length);
		Assert.Equal(0.5, double.Parse(lines[33].Split(',')[4], System.Globalization.CultureInfo.InvariantCulture), 6);
	}

	[Fact]
	public void SaveImageWritesTheShownTab()
	{
		using Browser b = Browser.Opened();
		string file = Browser.Temp(".bmp");
		Answering(() => b.ClickMenu("menuSaveImage"), ChooseFile(file));
		using Bitmap bmp = new Bitmap(file);
		Assert.Equal((64, 32), (bmp.Width, bmp.Height));
		// The amplitude tab is saved as it is shown: 0.5 appears as grey 127, and field row 16 is
		// bitmap row 15 counted from the top.
		Assert.Equal(127, bmp.GetPixel(32, 32 - 1 - 16).R);
	}

	[Fact]
	public void ImportReadsAnImageIntoThePartChosen()
	{
		string png = Browser.Temp(".png");
		using (Bitmap bmp = new Bitmap(8, 4))
		{
			// Grey 191 at image row 3, the bottom of 4 rows, lands in field row 0 once rows are
			// flipped.
			bmp.SetPixel(2, 3, Color.FromArgb(191, 191, 191));
			bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
		}
		string hbi = Browser.Temp(".hbi");
		using LightWave imported = new LightWave();
		using (Browser b = new Browser())
		{
			// radioMode1 selects phase, so grey 191 / 255 becomes π(2 · 191 / 255 - 1) with
			// amplitude 1.
			Answering(() => b.ClickMenu("menuImportImage"), ChooseFile(png), Ok<SelectModeDialog>(f => Find<RadioButton>(f, "radioMode1").Checked = true));
			Assert.Equal((State.LoadImage, 8, 4), (b.State, b.Wave.Nx, b.Wave.Ny));
			Assert.Equal(Math.PI * (2 * 191 / 255.0 - 1), b.Wave.get_Phase(2, 0), 2);
			Assert.Equal(1, b.Wave.get_Amplitude(2, 0), 5);
			b.Wave.SaveAsHBI(hbi, Mode.PHASE);
			imported.LoadHBI(hbi, Mode.PHASE);
		}
		using Browser dropped = new Browser();
		// Dropping the .hbi file goes through the same mode dialog and must give the same wave as
		// loading it directly.
		DataObject data = new DataObject(DataFormats.FileDrop, new[] { hbi });
		Answering(() => dropped.Invoke("Main_DragDrop", dropped, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy)),
			Ok<SelectModeDialog>(f => Find<RadioButton>(f, "radioMode1").Checked = true));
		AssertSame(imported, dropped.Wave, 1e-6);
	}

	[Fact]
	public void ExportWritesThePartChosen()
	{
		using Browser b = Browser.Opened();
		string hbi = Browser.Temp(".hbi");
		// radioMode4 selects intensity, stored relative to the largest value: the peak reloads as
		// 1 and a point one radius out as e^-2.
		Answering(() => b.ClickMenu("menuExportImage"), ChooseFile(hbi), Ok<SelectModeDialog>(f => Find<RadioButton>(f, "radioMode4").Checked = true));
		using LightWave back = new LightWave().LoadHBI(hbi, Mode.INTENSITY);
		Assert.Equal(1, back[32, 16], 5);
		Assert.Equal(Math.Exp(-2), back[32 + 10, 16], 2);
	}

	[Fact]
	public void ClosingAsksToSaveAChangedTemporaryWaveAndRemovesItsFiles()
	{
		string file = Browser.Temp(".lw");
		File.Copy(Browser.GaussFile(), file);
		// Not wrapped in a using, because closing the window disposes it, which the fact then
		// checks.
		Browser b = Browser.Opened(file);
		b.TempMode = true;
		// An FFT changes the temporary wave, so closing asks whether to save it.
		b.ClickMenu("menuFFT");
		int id = b.Id;
		List<string> captions = new List<string>();
		// Answering No discards the wave; afterwards the copied file and the window's registry key
		// are both gone.
		Answering(() => b.Close(), Message(captions, "No"));
		Assert.Equal(new[] { "確認" }, captions);
		Assert.False(File.Exists(file));
		Assert.Null(Registry.CurrentUser.OpenSubKey($@"SoftWare\Sample\WaveFront\Window\[{id}]"));
		Assert.True(b.IsDisposed);

		// A temporary wave saved under a name of the user's keeps that file when closed.
		string handed = Browser.Temp(".lw");
		File.Copy(Browser.GaussFile(), handed);
		Browser saved = Browser.Opened(handed);
		saved.TempMode = true;
		string kept = Browser.Temp(".lw");
		// Save As under a new name keeps that file when the window closes, while the temporary
		// file it was opened from is still removed.
		Answering(() => saved.ClickMenu("menuSaveAs"), ChooseFile(kept));
		saved.Close();
		Assert.Equal((true, false), (File.Exists(kept), File.Exists(handed)));
	}

	[Fact]
	public void CopyPutsTheWaveAndTheImageOnTheClipboard()
	{
		using Browser b = Browser.Opened();
		// Copy puts a bitmap of the image and the name of a temporary .lw file under
		// LightWaveTempFile on the clipboard.
		b.ClickMenu("menuCopy");
		IDataObject data = Clipboard.GetDataObject();
		Assert.Equal(new Size(64, 32), Assert.IsType<Bitmap>(data.GetData(typeof(Bitmap))).Size);
		using LightWave copy = new LightWave().LoadLW((string)data.GetData("LightWaveTempFile"));
		AssertSame(b.Wave, copy);
	}

	[Fact]
	public void TabsShowEachPartAndTheMouseSelectsARectangle()
	{
		using Browser b = Browser.Opened();
		b.Wave.SetConstPhase((float)(Math.PI / 2));
		// The images are dropped so that each tab redraws from the changed wave. At the centre,
		// grey levels 63, 127, 191, 127 and 191 for tabs 0 to 4 fit intensity 0.25, amplitude 0.5,
		// phase π/2, real 0 and imaginary 0.5.
		b.Tip.DisposeAllImage();
		int[] expected = { 127, 191, 127, 191, 63 };
		foreach (int tab in new[] { 1, 2, 3, 4, 0 })
		{
			b.Tabs.SelectedIndex = tab;
			Assert.Equal(expected[tab], ((Bitmap)b.Picture.Image).GetPixel(32, 31 - 16).R);
		}
		b.Tabs.SelectedIndex = 0;
		Rectangle image = b.Tip.GetImageRect(b.Picture);
		// Dragging across image pixels 10..19 and rows 2..11 selects 10 x 10 samples; screen rows
		// count from the top, so the window's y comes out as 30 in field rows.
		b.Invoke("pictureBox_MouseDown", b.Picture, new MouseEventArgs(MouseButtons.Left, 1, image.X + 10, image.Y + 2, 0));
		b.Invoke("pictureBox_MouseMove", b.Picture, new MouseEventArgs(MouseButtons.Left, 0, image.X + 19, image.Y + 11, 0));
		b.Invoke("pictureBox_MouseUp", b.Picture, new MouseEventArgs(MouseButtons.Left, 0, image.X + 19, image.Y + 11, 0));
		Assert.True(b.Tip.Selected);
		Assert.Equal(new Rectangle(10, 30, 10, 10), b.Wave.Window);
	}

	[Fact]
	public void ZoomScalesTheImage()
	{
		using Browser b = Browser.Opened();
		b.ClickMenu("menuZoom2");
		Assert.Equal((128, 64), (b.Picture.Image.Width, b.Picture.Image.Height));
		// The toolbar reduce takes the zoom from 2 back to 1 and the step reduce takes it to 1/2,
		// giving height 16 with the 1/2 zoom item checked.
		b.ClickToolBar("toolBarReduce");
		b.ClickMenu("menuStepReduce");
		Assert.Equal(16, b.Picture.Image.Height);
		Assert.True(b.Field<MenuItem>("menuZoom_2").Checked);
		b.ClickMenu("menuZoom_16");
		// At 1/16 there is no smaller step, so step reduce is disabled.
		Assert.False(b.Field<MenuItem>("menuStepReduce").Enabled);
	}

	[Fact]
	public void OneDimensionalGraphsFollowTheirPosition()
	{
		using Browser b = Browser.Opened();
		b.ClickMenu("menuOneDimX");
		b.ClickMenu("menuOneDimY");
		OneDimGraph x = b.Field<OneDimGraph>("formOneDimX");
		Assert.True(x.Visible && b.Field<OneDimGraph>("formOneDimY").Visible);
		// The x graph starts at the centre row 16, and moving it moves the row the tip reports.
		Assert.Equal(16, x.Position);
		x.Position = 20;
		Assert.Equal(20, b.Tip.PosY);
		Assert.Equal(b.Wave.get_Amplitude(32, 20), b.Tip.GetDataX(MainForm.TabMode.Amp)[32], 6);

		using (Graphics g = b.Picture.CreateGraphics())
			b.Invoke("pictureBox_Paint", b.Picture, new PaintEventArgs(g, b.Picture.ClientRectangle));
		Rectangle image = b.Tip.GetImageRect(b.Picture);
		// The line for row 20 sits 32 - 20 pixels below the image top; dragging it to 32 - 25
		// moves the graph to row 25.
		Point line = new Point(image.X + 5, image.Y + 32 - 20);
		b.Invoke("pictureBox_MouseMove", b.Picture, new MouseEventArgs(MouseButtons.None, 0, line.X, line.Y, 0));
		b.Invoke("pictureBox_MouseDown", b.Picture, new MouseEventArgs(MouseButtons.Left, 1, line.X, line.Y, 0));
		b.Invoke("pictureBox_MouseMove", b.Picture, new MouseEventArgs(MouseButtons.Left, 0, line.X, image.Y + 32 - 25, 0));
		b.Invoke("pictureBox_MouseUp", b.Picture, new MouseEventArgs(MouseButtons.Left, 0, line.X, image.Y + 32 - 25, 0));
		Assert.Equal(25, x.Position);
	}

	[Fact]
	public void NormalisedDisplayScalesToTheLargestAmplitude()
	{
		using Browser b = Browser.Opened();
		// Without normalising, amplitude 0.5 shows as 127; whole-field normalising shows the peak
		// as 255.
		Assert.Equal(127, ((Bitmap)b.Picture.Image).GetPixel(32, 15).R);
		b.ClickMenu("menuDispNormalize");
		Assert.Equal(255, ((Bitmap)b.Picture.Image).GetPixel(32, 15).R);
		b.Wave.Window = new Rectangle(0, 10, 32, -10);
		// Normalising to the window unchecks the whole-field item and scales the display so that
		// the window's peak shows as 255.
		b.ClickToolBar("toolBarNormalizeWin");
		Assert.False(b.Field<MenuItem>("menuDispNormalize").Checked);
		double scale = 255 / b.Wave.GetAmplitudeMax();
		Assert.Equal((int)(b.Wave.get_Amplitude(20, 8) * scale), ((Bitmap)b.Picture.Image).GetPixel(20, 31 - 8).R);
	}

	[Fact]
	public void PhysicalAspectFollowsThePitches()
	{
		using LightWave lw = new LightWave(16, 16, 1e-6);
		lw.Py = 2e-6;
		string file = Browser.Temp(".lw");
		lw.SaveAsLW(file);
		using Browser b = Browser.Opened(file);
		// With physical aspect on, 16 rows of 2 µm are drawn as 32 pixels; the menu turns it off.
		Assert.Equal(32, b.Picture.Image.Height);
		b.ClickMenu("menuPhysAspect");
		Assert.Equal(16, b.Picture.Image.Height);
	}

	[Fact]
	public void UndoAndRedoStepThroughTheWaves()
	{
		using Browser b = Browser.Opened();
		using LightWave before = Copy(b);
		b.ClickMenu("menuFFT");
		using LightWave after = Copy(b);
		b.ClickMenu("menuUndoProc");
		AssertSame(before, b.Wave);
		Assert.True(b.Field<ToolBarButton>("toolBarNext").Enabled);
		b.ClickToolBar("toolBarNext");
		AssertSame(after, b.Wave);
		// The undo counter is back at 1 after redo, and redo is disabled because no later step
		// remains.
		Assert.Equal((1, false), (b.Tip.UndoStack.Id, b.Field<MenuItem>("menuRedoProc").Enabled));
	}

	[Fact]
	public void PropagationRunsAndRefusesADistanceOfZero()
	{
		using Browser b = Browser.Opened();
		using LightWave expected = Copy(b).SPWProp(1e-4);
		// 0.1 mm becomes SPWProp at 1e-4 m and matches the direct call; the step text records the
		// distance in metres.
		Answering(() => b.ClickMenu("menuSpwProp"), Distance(0.1m));
		AssertSame(expected, b.Wave, 1e-5);
		Assert.Equal("SPWProp( 0.0001 )", b.Tip.LightWavePlus.Text);

		List<string> captions = new List<string>();
		// A Fresnel distance of 0 is refused, so the handler shows a message and adds no undo
		// step.
		Answering(() => b.ClickMenu("menuFresnelProp"), Distance(0), Message(captions));
		Assert.Equal(new[] { "実行不能" }, captions);
		Assert.Equal(1, b.Tip.UndoStack.Id);

		// 100 mm of Fourier propagation sets the pitch to λ z / (nx px).
		Answering(() => b.ClickMenu("menuFourierProp"), Distance(100));
		Assert.Equal(b.Wave.Lambda * 0.1 / 64e-6, b.Wave.Px, 12);
		Assert.Equal(2, b.Tip.UndoStack.Id);
	}

	[Fact]
	public void FftAndInverseFftGiveTheBeamBack()
	{
		using Browser b = Browser.Opened();
		using LightWave before = Copy(b);
		b.ClickMenu("menuFFT");
		Assert.True(b.Wave.IsSpectrum);
		b.ClickMenu("menuInvFFT");
		AssertSame(before, b.Wave);
		Assert.Equal("Inverse FFT", b.Tip.LightWavePlus.Text);
	}

	[Fact]
	public void ArithmeticTakesTheClipboardWaveOfTheSameSize()
	{
		string file = Browser.Temp(".lw");
		// Copy, then steps that each redraw the images the copy was taken from.
		using (LightWave i = new LightWave(64, 32).SetConstReal(0).SetConstImag(1))
			i.SaveAsLW(file);
		using Browser b = Browser.Opened(file);
		b.ClickMenu("menuCopy");
		List<(float, float)> samples = new List<(float, float)>();
		foreach (string menu in new[] { "menuMultiply", "menuAdd", "menuSubtract", "menuDivide" })
		{
			b.ClickMenu(menu);
			samples.Add((b.Wave.get_Pixel(32, 16).Real, b.Wave.get_Pixel(32, 16).Imag));
		}
		Assert.Equal(new[] { (-1f, 0f), (-1f, 1f), (-1f, 0f), (0f, 1f) }, samples);
		Assert.Equal((4, "DivideBy()"), (b.Tip.UndoStack.Id, b.Tip.LightWavePlus.Text));

		// Each copying window is closed before the next: Mono's ToolBar layout can spin while a
		// message box shows over several browser windows.
		using LightWave small = new LightWave(8, 8);
		small.SaveAsLW(file);
		using (Browser smaller = Browser.Opened(file))
			smaller.ClickMenu("menuCopy");
		List<string> captions = new List<string>();
		// A clipboard wave of another size and then an empty clipboard each produce a message, and
		// the undo counter stays at 4.
		Answering(() => b.ClickMenu("menuMultiply"), Message(captions));
		Clipboard.Clear();
		Answering(() => b.ClickMenu("menuAdd"), Message(captions));
		Assert.Equal(new[] { "演算不能", "演算不能" }, captions);
		Assert.Equal(4, b.Tip.UndoStack.Id);
	}

	[Fact]
	public void ChangeParamSetsWavelengthAndPitch()
	{
		using Browser b = Browser.Opened();
		Answering(() => b.ClickMenu("menuChangeParam"), Ok<global::WaveFront.FormChangeParam>(f =>
		{
			// The size cannot be edited for an existing wave; only wavelength and pitch change.
			Assert.False(Find<NumericUpDown>(f, "nudNx").Enabled);
			Set(f, "nudLambda", 500);
			Set(f, "nudPy", 2);
		}));
		Assert.Equal((5e-7, 1e-6, 2e-6), (Math.Round(b.Wave.Lambda, 15), b.Wave.Px, b.Wave.Py));
		Assert.StartsWith("500.0 nm / 64 x 32 (1.0μm x 2.0μm)", b.StatusText("stsBarPnlInfo"));
	}

	[Fact]
	public void NormaliseToTheWholeFieldOrTheSelection()
	{
		using Browser b = Browser.Opened();
		b.ClickMenu("menuNormalizeWhole");
		Assert.Equal(1, b.Wave.GetAmplitudeMaxWhole(), 5);
		// Without a selection, NormalizeWin adds no step; with one, it scales the field so that
		// the window's peak is 1.
		b.ClickMenu("menuNormalizeWin");
		Assert.Equal(1, b.Tip.UndoStack.Id);
		b.Tip.Selected = true;
		b.Wave.Window = new Rectangle(0, 10, 32, -10);
		b.ClickMenu("menuNormalizeWin");
		Assert.Equal((1.0, "NormalizeWin(1)"), (Math.Round(b.Wave.GetAmplitudeMax(), 5), b.Tip.LightWavePlus.Text));
	}

	[Fact]
	public void SizeMenusChangeTheSampling()
	{
		using Browser b = Browser.Opened();
		// Answering with the defaults uses a factor of 2: Embed gives 128 x 64 and keeps the peak
		// 0.5 at the new centre (64, 32).
		Action<Form> twice = Ok<FormSizeModify>();
		Answering(() => b.ClickMenu("menuEmbed"), twice);
		Assert.Equal((128, 64, 0.5), (b.Wave.Nx, b.Wave.Ny, b.Wave.get_Amplitude(64, 32)));
		Answering(() => b.ClickMenu("menuExtract"), twice);
		Answering(() => b.ClickMenu("menuSubdivide"), twice);
		Assert.Equal((128, 5e-7), (b.Wave.Nx, b.Wave.Px));
		Answering(() => b.ClickMenu("menuEnlargeZeroFill"), Ok<FormSizeModify>(f => Set(f, "nudTimes", 3)));
		Answering(() => b.ClickMenu("menuReplicate"), twice);
		// Extract halves back to 64, Subdivide doubles to 128 at 0.5 µm, the x3 fill gives 384 x
		// 192 and Replicate gives 768 x 384; the cancelled Embed leaves 5 steps.
		Assert.Equal((768, 384, "Replicate( 2 )"), (b.Wave.Nx, b.Wave.Ny, b.Tip.LightWavePlus.Text));
		Answering(() => b.ClickMenu("menuEmbed"), Cancel<FormSizeModify>());
		Assert.Equal(5, b.Tip.UndoStack.Id);
	}

	/// <summary>
	/// Answers a dialog of type T with its Cancel button, so the handler is expected to add no
	/// step.
	/// </summary>
	static Action<Form> Cancel<T>() where T : Form => form => Press(Assert.IsType<T>(form), "buttonCancel");

	[Fact]
	public void PhaseMenusRandomiseOrAddALensPhase()
	{
		using Browser b = Browser.Opened();
		b.ClickMenu("menuPhaseRandomize");
		// Random phase keeps the amplitude 0.5 at the centre.
		Assert.Equal(0.5, b.Wave.get_Amplitude(32, 16), 5);
		b.ClickMenu("menuUndoProc");
		Answering(() => b.ClickMenu("menuPhaseLenz"), Distance(50));
		// A 50 mm lens gives phase -k r² / (2f) at 10 µm off centre: r² = 100e-12 and 2f = 0.1.
		Assert.Equal(Math.IEEERemainder(-b.Wave.k * 100e-12 / 0.1, 2 * Math.PI), b.Wave.get_Phase(42, 16), 4);
		Assert.Equal("ModQuadraticPhase( 0.05 )", b.Tip.LightWavePlus.Text);
	}

	[Fact]
	public void QuantiseSimplyOrPartially()
	{
		using Browser b = Browser.Opened();
		b.Wave.SetConstPhase(1);
		// Simple quantising disables the range field, and phase 1 snaps to π/2.
		Answering(() => b.ClickMenu("menuSimpleQuantize"), Ok<FormQuantize>(f => Assert.False(Find<NumericUpDown>(f, "nudRange").Enabled)));
		Assert.Equal(Math.PI / 2, b.Wave.get_Phase(3, 3), 5);
		Answering(() => b.ClickMenu("menuPartialQuantize"), Ok<FormQuantize>(f =>
		{
			Find<RadioButton>(f, "radioAmplitude").Checked = true;
			Set(f, "nudLevel", 2);
		}));
		// At 8 µm the amplitude is 0.5 e^-0.64; two levels under the peak 0.5 move it halfway
		// toward 0.5.
		double a = 0.5 * Math.Exp(-0.64);
		Assert.Equal(a + 0.5 * (0.5 - a), b.Wave.get_Amplitude(32 + 8, 16), 5);
		Assert.Equal("PartialClipAmplitude( 2, 0.5 )", b.Tip.LightWavePlus.Text);
	}

	[Fact]
	public void ConstantsInTheWholeFieldOrTheSelection()
	{
		using Browser b = Browser.Opened();
		Answering(() => b.ClickMenu("menuConstAmp"), Ok<FormSetConstValue>(f => Set(f, "nudValue", 2)));
		Assert.Equal((2.0, "SetConstAmplitude(2)"), (Math.Round(b.Wave.get_Amplitude(0, 0), 5), b.Tip.LightWavePlus.Text));
		b.Tip.Selected = true;
		b.Wave.Window = new Rectangle(0, 10, 32, -10);
		Answering(() => b.ClickMenu("menuConstPhase"), Ok<FormSetConstValue>(f =>
		{
			// With a selection, the dialog starts with only-selected checked, so phase 1 is set
			// inside the window while (40, 5), outside it, keeps phase 0.
			Assert.True(Find<CheckBox>(f, "checkOnlySelected").Checked);
			Set(f, "nudValue", 1);
		}));
		Assert.Equal((1.0, 0.0), (Math.Round(b.Wave.get_Phase(5, 5), 5), b.Wave.get_Phase(40, 5)));
		Answering(() => b.ClickMenu("menuConstReal"), Cancel<FormSetConstValue>());
		// The cancelled dialog leaves the undo counter at 2.
		Assert.Equal(2, b.Tip.UndoStack.Id);
	}

	[Fact]
	public void VersionShowsTheRelease()
	{
		using Browser b = Browser.Opened();
		List<string> captions = new List<string>();
		Answering(() => b.ClickMenu("menuVersion"), Message(captions));
		Assert.Equal(new[] { "バージョン情報" }, captions);
	}

	[Fact]
	public void StatusBarShowsSamplingAndStep()
	{
		using Browser b = Browser.Opened();
		// In real space the status shows λ, size and pitches; after the FFT the pitches are 1 / 64
		// µm = 15.625k per metre and 1 / 32 µm = 31.25k, and the frequency panel shows S.
		Assert.Equal(("632.8 nm / 64 x 32 (1.0μm x 1.0μm)", ""), (b.StatusText("stsBarPnlInfo"), b.StatusText("stsBarPnlFreq")));
		Assert.Equal($"LoadLW( {b.FileName} )", b.StatusText("stsBarPnlFile"));
		b.ClickMenu("menuFFT");
		Assert.Equal(("632.8 nm / 64 x 32 (15.625k/m x 31.250k/m)", "S", "FFT"), (b.StatusText("stsBarPnlInfo"), b.StatusText("stsBarPnlFreq"), b.StatusText("stsBarPnlFile")));
		Assert.Equal(1, b.Tip.LightWavePlus.Id);
	}

	[Fact]
	public void WaveFrontShowsAnotherProgramsWaveUntilOk()
	{
		LightWave lw = new LightWave(32, 16).SetGaussian(5e-6);
		using LightWaveCLR.Browser.WaveFront window = new LightWaveCLR.Browser.WaveFront(lw);
		string shown = null;
		DialogResult result = DialogResult.None;
		// The dialog's title and status panel 3 are read before it is answered with OK.
		Answering(() => result = window.ShowModalDialog("Beam"), form =>
		{
			shown = $"{form.Text}: {Find<StatusBar>(form, "statusBar1").Panels[3].Text}";
			Press(form);
		});
		Assert.Equal((DialogResult.OK, "Beam: 632.8 nm / 32 x 16 (1.0μm x 1.0μm)"), (result, shown));
	}
}
