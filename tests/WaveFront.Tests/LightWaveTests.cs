/*
 * Exercises the LightWave wrapper through its public members, with each fact checking one group
 * against values worked out by hand: sources, spherical waves, FFT, propagation, arithmetic,
 * resizing, quantisation, normalisation, constants, file and image round trips, CSV and
 * coordinates. Files get fresh names in the system temp folder. Power and AssertSame are the
 * shared measures: total intensity times pixel area, and a per-sample comparison of real and
 * imaginary parts within an absolute tolerance.
 */
using System;
using System.Drawing;
using System.IO;
using LightWaveCLR;
using Xunit;

namespace WaveFront.Tests;

/// <summary>
/// LightWaveCLR.LightWave as a caller uses it, one test a group of members.
/// </summary>
public class LightWaveTests
{
	/// <summary>
	/// A GUID file name, so that repeated or parallel runs do not share a file.
	/// </summary>
	static string Temp(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ext);

	/// <summary>
	/// The indexer reads intensity (setting it to 4 gives amplitude 2 in the last fact), so this
	/// sums intensity over the grid and scales by pixel area, the quantity that propagation is
	/// expected to keep.
	/// </summary>
	static double Power(LightWave lw)
	{
		double sum = 0;
		for (int j = 0; j < lw.Ny; j++)
			for (int i = 0; i < lw.Nx; i++)
				sum += lw[i, j];
		return sum * lw.Px * lw.Py;
	}

	/// <summary>
	/// The sizes must match before any sample is compared.
	/// </summary>
	static void AssertSame(LightWave expected, LightWave actual, double tolerance)
	{
		Assert.Equal(expected.Nx, actual.Nx);
		Assert.Equal(expected.Ny, actual.Ny);
		for (int j = 0; j < expected.Ny; j++)
			for (int i = 0; i < expected.Nx; i++)
			{
				Assert.Equal(expected.get_Pixel(i, j).Real, actual.get_Pixel(i, j).Real, tolerance);
				Assert.Equal(expected.get_Pixel(i, j).Imag, actual.get_Pixel(i, j).Imag, tolerance);
			}
	}

	/// <summary>
	/// A centred Gaussian of radius 5 µm and amplitude 1 on an n x n grid with 1 µm pitch;
	/// SetGaussian returns the wave, so the call chains.
	/// </summary>
	static LightWave Gauss(int n = 32) => new LightWave(n, n, 1e-6).SetGaussian(5e-6, 2, 1);

	[Fact]
	public void SourcesFollowTheirFormulas()
	{
		using LightWave lw = new LightWave(64, 32, 1e-6);
		lw.SetGaussian(10e-6, 2, 3);
		// Column 42 is 10 samples, one radius, right of the centre (32, 16), so with the second
		// argument 2 the amplitude there has fallen to 3/e.
		Assert.Equal(3 / Math.E, lw.get_Amplitude(32 + 10, 16), 5);
		lw.SetSeparableGaussian(10e-6, 5e-6, 2, 4, 2);
		// The point is one x radius (10 µm) and one y radius (5 µm) off centre, so the amplitude
		// is 2 · e^-1 · e^-1.
		Assert.Equal(2 * Math.Exp(-1 - 1), lw.get_Amplitude(32 + 10, 16 + 5), 5);
		lw.SetPlaneWave(1e5, 0, 2);
		Assert.Equal(2, lw.get_Amplitude(40, 3), 5);
		// Column 40 is 8 µm right of the centre column, so the phase is 1e5 · 8e-6 = 0.8.
		Assert.Equal(1e5 * 8e-6, lw.get_Phase(40, 3), 4);
		lw.SetRect(10.5e-6f, 4.5e-6f, 5);
		int inside = 0;
		for (int j = 0; j < lw.Ny; j++)
			for (int i = 0; i < lw.Nx; i++)
				if (lw.get_Amplitude(i, j) == 5) inside++;
		// A 10.5 x 4.5 µm rectangle at 1 µm pitch covers 11 columns by 5 rows, which is 55 samples
		// at amplitude 5; column 26, 6 µm left of centre, lies outside it.
		Assert.Equal(55, inside);
		Assert.Equal(0, lw.get_Amplitude(32 - 6, 16));
	}

	[Fact]
	public void SphericalWavesAddAtTheirDistance()
	{
		using LightWave lw = new LightWave(32, 32, 1e-6);
		lw.SetSphericalWave(0, 0, 1e-3f, 2);
		// At the centre sample the distance is the source distance itself, which was passed as a
		// float, so r is rebuilt from 1e-3f; the amplitude is 2 / r ≈ 2000.
		double r = (double)1e-3f;
		Assert.Equal(2 / r, lw.get_Amplitude(16, 16), 0);
		// Phases are compared after k r has been wrapped into -π..π with IEEERemainder.
		Assert.Equal(Math.IEEERemainder(lw.k * r, 2 * Math.PI), lw.get_Phase(16, 16), 2);
		lw.AddSphericalWave(0, 0, 1e-3f, 2);
		Assert.Equal(4 / r, lw.get_Amplitude(16, 16), 0);
		// InitSphericalWaveRF clears the field, and AddSphericalWaveRF then adds a wave whose
		// phase is k r plus 0.5 minus the tilt term k x sin 0.1, checked at column 20.
		lw.InitSphericalWaveRF(0.1);
		Assert.Equal(0, lw.get_Amplitude(16, 16));
		lw.AddSphericalWaveRF(0, 0, 1e-3f, 1, 0.5f);
		double x = lw.itox(20), rr = Math.Sqrt(x * x + r * r);
		Assert.Equal(Math.IEEERemainder(lw.k * rr + 0.5 - lw.k * x * Math.Sin(0.1), 2 * Math.PI), lw.get_Phase(20, 16), 2);
	}

	[Fact]
	public void FftOfAnySizeAndItsInverseGiveTheFieldBack()
	{
		using LightWave lw = new LightWave(30, 15, 2e-6);
		lw.set_Real(15, 7, 1);
		// A single sample transforms to unit amplitude everywhere, and the pitch becomes the
		// frequency spacing 1 / (nx px) = 1 / 60 µm; 30 x 15 is not a power-of-two size.
		lw.FFT(-1);
		Assert.True(lw.IsSpectrum);
		Assert.Equal(1 / (30 * 2e-6), lw.Px, 6);
		Assert.Equal(1, lw.get_Amplitude(3, 11), 5);
		using LightWave field = Gauss(30);
		using LightWave copy = new LightWave(field);
		// A forward and inverse pair scales the field by N, so dividing by N = 900 for the 30 x 30
		// beam restores it, along with its 1 µm pitch and real-space form.
		field.FFT(-1).FFT(1).MultiplyBy(1f / field.N);
		Assert.True(field.IsRealSpace && field.IsComplexAmplitude);
		Assert.Equal(1e-6, field.Px, 12);
		AssertSame(copy, field, 1e-5);
	}

	[Fact]
	public void PropagationKeepsPowerAndReturns()
	{
		using LightWave lw = Gauss(64);
		using LightWave copy = new LightWave(lw);
		double power = Power(lw);
		// Plane-wave propagation keeps the power to 15 decimals while the peak spreads below 0.99,
		// and the opposite distance brings the copy back.
		lw.SPWProp(50e-6);
		Assert.Equal(power, Power(lw), 15);
		Assert.True(lw.get_Amplitude(32, 32) < 0.99);
		lw.SPWProp(-50e-6);
		AssertSame(copy, lw, 1e-4);

		lw.FresnelProp(0.01);
		// Fresnel propagation rescales the pitch to λ z / (nx px): 632.8 nm · 0.01 m / 64 µm ≈
		// 98.9 µm, with the power kept; a distance of 0 is refused as PARAMETER.
		Assert.Equal(lw.Lambda * 0.01 / (64 * 1e-6), lw.Px, 12);
		Assert.Equal(power, Power(lw), 15);
		Assert.Equal(LightWaveCLR.ErrorCode.PARAMETER, Assert.Throws<LightWaveException>(() => lw.FresnelProp(0)).ErrorCode);

		using LightWave f = new LightWave(copy);
		f.FourierProp(0.01).FourierProp(-0.01);
		Assert.Equal(1e-6, f.Px, 12);
		AssertSame(copy, f, 1e-4);
	}

	[Fact]
	public void ArithmeticWorksSampleBySampleOnTheLeftOperand()
	{
		using LightWave a = new LightWave(8, 8).SetConstReal(2);
		using LightWave b = new LightWave(8, 8).SetConstImag(1);
		// Operators change and return the left operand itself, so a + b leaves a = 2 + 1i.
		Assert.Same(a, a + b);
		Assert.Equal(new[] { 2f, 1f }, new[] { a.get_Pixel(3, 3).Real, a.get_Pixel(3, 3).Imag });
		(a * b).Subtract(b).DivideBy(b);
		Assert.Equal(new[] { 1f, 1f }, new[] { a.get_Pixel(0, 7).Real, a.get_Pixel(0, 7).Imag });
		_ = a - b / b;
		using LightWave c = new LightWave(4, 8);
		// Operands of different sizes are refused with PARAMETER.
		Assert.Equal(LightWaveCLR.ErrorCode.PARAMETER, Assert.Throws<LightWaveException>(() => a.Add(c)).ErrorCode);
	}

	[Fact]
	public void SizeChangesMoveThePatternAndPitch()
	{
		using LightWave lw = new LightWave(4, 4, 2e-6);
		lw.set_Real(1, 2, 5);
		// Embed(2) doubles the grid with zeros and keeps the pitch, so sample (1, 2) moves by the
		// margin of 2 to (3, 4).
		lw.Embed(2);
		Assert.Equal((8, 8, 2e-6), (lw.Nx, lw.Ny, lw.Px));
		Assert.Equal(5, lw.get_Pixel(3, 4).Real);
		lw.Extract(2);
		Assert.Equal((4, 5f), (lw.Nx, lw.get_Pixel(1, 2).Real));
		// Subdivide(2) splits each sample into 2 x 2 at half the pitch, so the value at (1, 2) now
		// fills columns 2..3 and rows 4..5.
		lw.Subdivide(2);
		Assert.Equal((8, 1e-6), (lw.Ny, lw.Py));
		Assert.Equal(new[] { 5f, 5f, 5f, 5f, 0f }, new[] { lw.get_Pixel(2, 4).Real, lw.get_Pixel(3, 4).Real, lw.get_Pixel(2, 5).Real, lw.get_Pixel(3, 5).Real, lw.get_Pixel(4, 4).Real });
		lw.Pixelation(4);
		// Pixelation(4) averages each 4 x 4 block; the block holding rows 4..7 and columns 0..3
		// contains the four copies of 5, so every sample in it is 20 / 16.
		Assert.Equal(20f / 16, lw.get_Pixel(0, 7).Real);
		using LightWave z = new LightWave(2, 2, 2e-6).SetConstReal(1);
		// EnlargeZeroFill(3) places each sample at the top-left of a 3 x 3 block at a third of the
		// pitch and fills the rest with zeros.
		z.EnlargeZeroFill(3);
		Assert.Equal((6, 2e-6 / 3), (z.Nx, z.Px));
		Assert.Equal(new[] { 1f, 0f, 0f, 1f }, new[] { z.get_Pixel(0, 0).Real, z.get_Pixel(1, 0).Real, z.get_Pixel(0, 2).Real, z.get_Pixel(3, 3).Real });
		z.Replicate(2);
		// Replicate(2) tiles the 6 x 6 pattern twice in each direction, so (9, 6) repeats (3, 0),
		// which is the corner of a filled block.
		Assert.Equal((12, 1f), (z.Ny, z.get_Pixel(9, 6).Real));
		z.Embed();
		Assert.Equal(12, z.Nx);
		// Extracting 20 from a 12-sample grid is refused with PARAMETER.
		Assert.Equal(LightWaveCLR.ErrorCode.PARAMETER, Assert.Throws<LightWaveException>(() => z.Extract(20)).ErrorCode);
	}

	[Fact]
	public void PhaseModulationAndQuantisation()
	{
		using LightWave lw = Gauss();
		// Random phase keeps every amplitude, so the centre stays at 1 while neighbouring phases
		// differ.
		lw.ModRandomPhase();
		Assert.Equal(1, lw.get_Amplitude(16, 16), 5);
		Assert.NotEqual(lw.get_Phase(16, 16), lw.get_Phase(17, 16));
		// Four levels put every phase on a multiple of π/2, with both ±π possible.
		lw.HardClipPhase(4);
		for (int i = 0; i < 32; i++)
			Assert.Contains(Math.Round(lw.get_Phase(i, 16) / (Math.PI / 2), 4), new[] { -2.0, -1, 0, 1, 2 });
		// With two levels and a factor of 0.5, phase 0.3 moves halfway toward its nearest level 0,
		// giving 0.15.
		lw.SetConstPhase(0.3f).PartialClipPhase(2, 0.5);
		Assert.Equal(0.15, lw.get_Phase(16, 16), 5);
		lw.SetConstAmplitude(0.8f);
		lw.set_Amplitude(0, 0, 1);
		// Under the peak of 1 at (0, 0), these values fit levels 0, 0.5 and 1: 0.8 moves halfway
		// to 1, giving 0.9, and a hard clip to two levels then gives 1.
		lw.PartialClipAmplitude(3, 0.5);
		Assert.Equal(0.9, lw.get_Amplitude(5, 5), 5);
		lw.HardClipAmplitude(2);
		Assert.Equal(1, lw.get_Amplitude(5, 5), 5);
		lw.SetQuadraticPhase(0.1);
		// A lens phase of -k r² / (2f) at 5 µm off centre with f = 0.1 m; the amplitude is left at
		// 1.
		Assert.Equal(Math.IEEERemainder(-lw.k * (5e-6 * 5e-6) / 0.2, 2 * Math.PI), lw.get_Phase(21, 16), 4);
		Assert.Equal(1, lw.get_Amplitude(21, 16), 5);
	}

	[Fact]
	public void NormalisationScalesToTheLargestAmplitude()
	{
		using LightWave lw = Gauss();
		lw.Normalize(2);
		Assert.Equal(2, lw.GetAmplitudeMaxWhole(), 5);
		lw.Window = new Rectangle(0, 0, 4, 4);
		double corner = lw.GetAmplitudeMax();
		Assert.True(corner < 0.01);
		// NormalizeWin scales the whole field so that the window's peak becomes 1, which raises
		// the whole-field peak from 2 to 2 / corner.
		lw.NormalizeWin();
		Assert.Equal(1, lw.GetAmplitudeMax(), 5);
		Assert.Equal(2 / corner, lw.GetAmplitudeMaxWhole(), 0);
		using LightWave zero = new LightWave(4, 4);
		// An all-zero field stays zero rather than being divided by zero.
		zero.Normalize();
		Assert.Equal(0, zero.GetAmplitudeMaxWhole());
	}

	[Fact]
	public void ConstantsInTheWholeFieldOrTheWindow()
	{
		using LightWave lw = new LightWave(8, 8);
		// A negative height makes the window run downward from y = 6, covering rows 2..5 and
		// columns 2..4, as the inside and outside samples below show.
		lw.Window = new Rectangle(2, 6, 3, -4);
		// Real 1 and imaginary 1 give phase π/4, and setting amplitude 2 afterwards keeps that
		// phase.
		lw.SetConstWinReal(1).SetConstWinImag(1).SetConstWinAmplitude(2);
		Assert.Equal((0d, 2d), (lw.get_Amplitude(1, 3), Math.Round(lw.get_Amplitude(2, 2), 5)));
		Assert.Equal((0d, 2d), (lw.get_Amplitude(2, 6), Math.Round(lw.get_Amplitude(4, 5), 5)));
		Assert.Equal(Math.PI / 4, lw.get_Phase(3, 4), 5);
		lw.SetConstWinPhase(1);
		Assert.Equal((1d, 2d), (Math.Round(lw.get_Phase(3, 4), 5), Math.Round(lw.get_Amplitude(3, 4), 5)));
		lw.SetConstAmplitude(3);
		Assert.Equal(3, lw.get_Amplitude(0, 0), 5);
		lw.SetWindowMax();
		Assert.Equal(new Rectangle(0, 0, 8, 8), lw.Window);
		lw.Clear();
		// After Clear, setting only the phase gives the sample amplitude 1.
		lw.set_Phase(0, 0, 1);
		Assert.Equal(1, lw.get_Amplitude(0, 0), 5);
	}

	[Fact]
	public void FilesSaveAndLoadTheWave()
	{
		using LightWave lw = Gauss(16);
		// Plane wave, half amplitude, a new wavelength and an FFT, so the saved form is SPECTRUM
		// and the pitch is a frequency spacing.
		lw.SetPlaneWave(1e5, 2e5).MultiplyBy(0.5f);
		lw.Lambda = 5e-7;
		lw.FFT(-1);
		string lwFile = Temp(".lw"), caFile = Temp(".ca");
		lw.SaveAsLW(lwFile);
		lw.SaveAsCA(caFile);
		using LightWave a = new LightWave(2, 2).LoadLW(lwFile);
		using LightWave b = new LightWave().LoadCA(caFile);
		AssertSame(lw, a, 1e-9);
		// .ca passes through float amplitude and phase, so it matches only to 1e-5, while .lw
		// matches to 1e-9; λ is rounded because it returns through k.
		AssertSame(lw, b, 1e-5);
		Assert.Equal((lw.Px, 5e-7, ComplexForm.SPECTRUM), (b.Px, Math.Round(b.Lambda, 15), b.Form));
		// A .lw file read as .ca fails the tag check, so the error is FILEREAD and not FILEOPEN.
		Assert.Equal(LightWaveCLR.ErrorCode.FILEREAD, Assert.Throws<LightWaveException>(() => a.LoadCA(lwFile)).ErrorCode);
		Assert.Equal(LightWaveCLR.ErrorCode.FILEOPEN, Assert.Throws<LightWaveException>(() => a.LoadLW(lwFile + ".missing")).ErrorCode);
		Assert.Equal(LightWaveCLR.ErrorCode.FILEWRITE, Assert.Throws<LightWaveException>(() => a.SaveAsLW("/nonexistent/dir/x.lw")).ErrorCode);
	}

	[Fact]
	public void ImagesKeepThePartTheModeNames()
	{
		using LightWave lw = new LightWave(5, 3, 3e-6);
		// Real parts 1 and -0.5 and an imaginary 1, so the largest amplitude is 1 and REAL and
		// AMPLITUDE come back on the same scale.
		lw.set_Real(1, 0, 1);
		lw.set_Real(2, 2, -0.5f);
		lw.set_Imag(4, 1, 1);
		foreach (string ext in new[] { ".hbi", ".bmp" })
		{
			string file = Temp(ext);
			foreach (Mode mode in new[] { Mode.REAL, Mode.AMPLITUDE, Mode.PHASE })
			{
				using LightWave back = new LightWave(2, 2, 3e-6);
				if (ext == ".hbi") { lw.SaveAsHBI(file, mode); back.LoadHBI(file, mode); }
				else { lw.SaveAsBMP(file, mode); back.LoadBMP(file, mode); }
				Assert.Equal((5, 3), (back.Nx, back.Ny));
				for (int j = 0; j < 3; j++)
					for (int i = 0; i < 5; i++)
					{
						double expected = mode == Mode.REAL ? lw.get_Pixel(i, j).Real : mode == Mode.AMPLITUDE ? lw.get_Amplitude(i, j) : lw.get_Phase(i, j);
						double actual = mode == Mode.REAL ? back.get_Pixel(i, j).Real : mode == Mode.AMPLITUDE ? back.get_Amplitude(i, j) : back.get_Phase(i, j);
						// One decimal covers the 1/255 byte quantisation.
						Assert.Equal(expected, actual, 1);
					}
			}
		}
		string grey = Temp(".bmp");
		lw.SaveAsBMP(grey, Mode.REAL);
		using Bitmap bmp = new Bitmap(grey);
		// Real 1 at (1, 0) maps to 255 and, flipped in a 3-row bitmap, sits in bitmap row 2.
		Assert.Equal((System.Drawing.Imaging.PixelFormat.Format8bppIndexed, 255), (bmp.PixelFormat, (int)bmp.GetPixel(1, 2).R));
	}

	[Fact]
	public void CsvHoldsTheRowInsideTheWindow()
	{
		using LightWave lw = new LightWave(8, 4, 1e-6);
		lw.set_Real(5, 2, 0.5f);
		// The window covers columns 4..6 and all rows, so row 2 gives the header and three
		// samples.
		lw.Window = new Rectangle(4, 0, 3, 4);
		string file = Temp(".csv");
		lw.SaveAsCSV(file, 2);
		string[] lines = File.ReadAllLines(file);
		Assert.Equal(4, lines.Length);
		Assert.Equal("i,x,real,imaginary,amplitude,phase,intensity", lines[0]);
		// x = (i - nx / 2) · px, so column 5 of 8 is 1 µm.
		Assert.Equal("5,1E-06,0.5,0,0.5,0,0.25", lines[2]);
		Assert.Equal(LightWaveCLR.ErrorCode.PARAMETER, Assert.Throws<LightWaveException>(() => lw.SaveAsCSV(file, 4)).ErrorCode);
	}

	[Fact]
	public void CoordinatesAndPropertiesFollowTheSampling()
	{
		using LightWave lw = new LightWave(256, 128, 1e-6);
		// x = (i - nx / 2) px and y = (j - ny / 2) py, so jtoy(74) = (74 - 64) µm = 10 µm.
		Assert.Equal(-1.28e-4, lw.itox(0), 12);
		Assert.Equal(10e-6, lw.jtoy(74), 12);
		// xtoi rounds to the nearest column: -0.6 µm is closer to column 127 at -1 µm than to
		// column 128 at 0, and ytoj(1.4 µm) is 64 + 1.4, which rounds to 65.
		Assert.Equal((0, 127, 255), (lw.xtoi(-1.28e-4), lw.xtoi(-0.6e-6), lw.xtoi(1.27e-4)));
		Assert.Equal(65, lw.ytoj(1.4e-6));
		Assert.Equal(2 * Math.PI / 6.328e-7, lw.k, 3);
		lw.Lambda = 5e-7;
		Assert.Equal(5e-7, lw.Lambda, 15);
		Assert.Equal((uint)(256 * 128), lw.N);
		lw.set_Real(0, 0, 1);
		// Setting Nx resizes the field and clears it: N becomes 4 · 128 and the earlier sample is
		// gone.
		lw.Nx = 4;
		Assert.Equal((4u * 128, 0d), (lw.N, lw.get_Amplitude(0, 0)));
		lw.Form = ComplexForm.POLAR;
		Assert.True(lw.IsPolarForm && lw.IsComplexAmplitude && !lw.IsComplexForm && !lw.IsFourierSpace);
		// In polar form the indexer still writes intensity, so 4 gives amplitude 2.
		lw[1, 1] = 4;
		Assert.Equal((4d, 2d), (lw[1, 1], lw.get_Amplitude(1, 1)));
		Assert.Equal(IntPtr.Size == 8, LightWave.X64);
	}
}
