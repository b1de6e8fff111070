/*
 * Managed implementation of the native field core: an unmanaged struct whose samples live in
 * HGlobal memory, with static ML_ functions that fill, transform, resample and quantise it.
 * ML_Init allocates the struct and its samples, while ML_Term frees only the samples and ML_Free
 * only the struct, so both are needed. Per-sample work goes through ForEach with a lambda on each
 * (real, imaginary) pair. Transforms share Transform2D with its centred index, and size changes
 * share Resample, which swaps in a new buffer and resets the window.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using LightWaveCLR;
using MathNet.Numerics.IntegralTransforms;
using NComplex = System.Numerics.Complex;

namespace LightWaveLib;

/// <summary>
/// The native core that LightWaveCLR.LightWave wraps: an unmanaged object holding k, the pitches,
/// the form, the size and the window corners, followed by the pointer to nx·ny (real, imaginary)
/// float pairs, sample (i, j) at j·nx + i.
/// The window corners may be stored in either order; the window spans [min, max) on each axis.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe partial struct LightWave
{
	public double k;
	public double px;
	public double py;
	public int form;
	public int nx;
	public int ny;
	public int left;
	public int top;
	public int right;
	public int bottom;
	/// <summary>
	/// Owned by this struct: Replace and ML_Term free it, so it must never be shared by two live
	/// structs.
	/// </summary>
	public float* cmp;
	// Angles of the reference plane wave kept by ML_SphWaveRF.
	public double refAngleX;
	public double refAngleY;

	/// <summary>
	/// Receives the sample's float pair and its column i and row j.
	/// </summary>
	private delegate void SampleFunc(float* c, int i, int j);

	private static readonly Random random = new Random();

	public static bool X64 => IntPtr.Size == 8;

	private static LightWaveException Error(ErrorCode ec, string msg, [CallerLineNumber] int line = 0, [CallerFilePath] string file = "")
	{
		return new LightWaveException(ec, msg, line, file);
	}

	/// <summary>
	/// AllocHGlobal reports failure as OutOfMemoryException; it is turned into a LightWaveException
	/// with ErrorCode.MEMORY.
	/// </summary>
	private static void* Alloc(long bytes)
	{
		try
		{
			return (void*)Marshal.AllocHGlobal((IntPtr)bytes);
		}
		catch (OutOfMemoryException)
		{
			throw Error(ErrorCode.MEMORY, $"cannot allocate {bytes} bytes");
		}
	}

	private static float* AllocCmp(int nx, int ny)
	{
		if (nx <= 0 || ny <= 0)
		{
			throw Error(ErrorCode.PARAMETER, $"size {nx} x {ny}");
		}
		// Counted in long so large sizes do not overflow int, and zeroed because AllocHGlobal does
		// not clear memory; Resample relies on the zeros for unmapped samples.
		long n = 2L * nx * ny;
		float* c = (float*)Alloc(n * sizeof(float));
		for (long m = 0; m < n; m++)
		{
			c[m] = 0f;
		}
		return c;
	}

	// Replaces the samples by c, of size nx x ny, and makes the window the whole field.
	private void Replace(float* c, int nx, int ny)
	{
		// The window is reset because the old one may lie outside the new size.
		if (cmp != null)
		{
			Marshal.FreeHGlobal((IntPtr)cmp);
		}
		cmp = c;
		this.nx = nx;
		this.ny = ny;
		SetWindowMax();
	}

	private void SetWindowMax()
	{
		left = top = 0;
		right = nx;
		bottom = ny;
	}

	private long Count => (long)nx * ny;

	private double Lambda => Math.PI * 2.0 / k;

	/// <summary>
	/// Index nx/2 is coordinate zero: for nx = 256, i = 128 gives 0 and i = 0 gives -128·px.
	/// </summary>
	private double X(int i) => (i - nx / 2) * px;

	private double Y(int j) => (j - ny / 2) * py;

	private float* At(int i, int j) => cmp + 2 * ((long)j * nx + i);

	public Complex* GetCmp(int i, int j) => (Complex*)At(i, j);

	private static void Polar(float* c, double amp, double phs)
	{
		c[0] = (float)(amp * Math.Cos(phs));
		c[1] = (float)(amp * Math.Sin(phs));
	}

	private static double Amp(float* c) => Math.Sqrt((double)c[0] * c[0] + (double)c[1] * c[1]);

	private static double Phs(float* c) => Math.Atan2(c[1], c[0]);

	private static void Store(float* c, NComplex v)
	{
		c[0] = (float)v.Real;
		c[1] = (float)v.Imaginary;
	}

	public double Intensity(int i, int j)
	{
		float* c = At(i, j);
		return (double)c[0] * c[0] + (double)c[1] * c[1];
	}

	public void put(int i, int j, double intensity) => SetAmplitude(i, j, Math.Sqrt(intensity));

	/// <summary>
	/// Keeps the phase; a zero sample has Atan2(0, 0) = 0, so it keeps phase zero.
	/// </summary>
	public void SetAmplitude(int i, int j, double amp) => Polar(At(i, j), amp, Phs(At(i, j)));

	public void SetPhase(int i, int j, double phs)
	{
		double amp = Amp(At(i, j));
		// A zero amplitude becomes 1, otherwise the phase would be lost.
		Polar(At(i, j), amp == 0.0 ? 1.0 : amp, phs);
	}

	public void SetReal(int i, int j, float re) => At(i, j)[0] = re;

	public void SetImag(int i, int j, float im) => At(i, j)[1] = im;

	public bool IsFourierSpace() => form == (int)ComplexForm.SPECTRUM;

	public bool IsSpectrum() => form == (int)ComplexForm.SPECTRUM;

	public bool IsRealSpace() => form != (int)ComplexForm.SPECTRUM;

	public bool IsComplexForm() => form == (int)ComplexForm.COMPLEX;

	public bool IsPolarForm() => form == (int)ComplexForm.POLAR;

	public bool IsComplexAmplitude() => form == (int)ComplexForm.COMPLEX || form == (int)ComplexForm.POLAR;

	/// <summary>
	/// Calls f for every sample, or for the samples inside the window only.
	/// </summary>
	private static void ForEach(LightWave* lw, bool window, SampleFunc f)
	{
		int i0 = 0, i1 = lw->nx, j0 = 0, j1 = lw->ny;
		if (window)
		{
			lw->GetWindow(out i0, out i1, out j0, out j1);
		}
		for (int j = j0; j < j1; j++)
		{
			for (int i = i0; i < i1; i++)
			{
				f(lw->At(i, j), i, j);
			}
		}
	}

	// The window's columns [i0, i1) and rows [j0, j1), within the field.
	private void GetWindow(out int i0, out int i1, out int j0, out int j1)
	{
		// Corners are sorted and clipped: left = 300, right = 10 on nx = 256 gives columns [10,
		// 256).
		i0 = Math.Max(0, Math.Min(left, right));
		i1 = Math.Min(nx, Math.Max(left, right));
		j0 = Math.Max(0, Math.Min(top, bottom));
		j1 = Math.Min(ny, Math.Max(top, bottom));
	}

	// ------------------------------ object ------------------------------ //

	public static LightWave* ML_Init(int nx, int ny, double p, double lmd)
	{
		// Zeroing first leaves cmp null, so Replace frees nothing and a failed allocation frees
		// only the struct.
		LightWave* lw = (LightWave*)Alloc(sizeof(LightWave));
		*lw = default;
		lw->k = Math.PI * 2.0 / lmd;
		lw->px = lw->py = p;
		lw->form = (int)ComplexForm.COMPLEX;
		lw->nx = nx;
		lw->ny = ny;
		try
		{
			ML_InitCmp(lw, 0);
		}
		catch
		{
			ML_Free(lw);
			throw;
		}
		return lw;
	}

	public static LightWave* ML_Init(LightWave* other)
	{
		LightWave* lw = (LightWave*)Alloc(sizeof(LightWave));
		*lw = *other;
		long bytes = 2 * other->Count * sizeof(float);
		try
		{
			lw->cmp = (float*)Alloc(bytes);
		}
		catch
		{
			ML_Free(lw);
			throw;
		}
		Buffer.MemoryCopy(other->cmp, lw->cmp, bytes, bytes);
		return lw;
	}

	/// <summary>
	/// Nulling the pointer makes a second ML_Term harmless; the struct itself still needs ML_Free.
	/// </summary>
	public static void ML_Term(LightWave* lw)
	{
		if (lw->cmp != null)
		{
			Marshal.FreeHGlobal((IntPtr)lw->cmp);
			lw->cmp = null;
		}
	}

	public static void ML_Free(LightWave* lw) => Marshal.FreeHGlobal((IntPtr)lw);

	/// <summary>
	/// (Re)allocates the samples for nx x ny with the real part v, and makes the window the whole field.
	/// </summary>
	public static void ML_InitCmp(LightWave* lw, int v)
	{
		// AllocCmp leaves the imaginary parts zero; only the real part is then set.
		lw->Replace(AllocCmp(lw->nx, lw->ny), lw->nx, lw->ny);
		ML_CmpReal(lw, v);
	}

	public static void ML_ClearCmp(LightWave* lw) => ForEach(lw, false, (c, i, j) => c[0] = c[1] = 0f);

	public static void ML_SetWindowMax(LightWave* lw) => lw->SetWindowMax();

	// ----------------------------- constants ----------------------------- //

	public static void ML_CmpReal(LightWave* lw, float v) => ForEach(lw, false, (c, i, j) => c[0] = v);

	public static void ML_CmpImag(LightWave* lw, float v) => ForEach(lw, false, (c, i, j) => c[1] = v);

	public static void ML_CmpAmp(LightWave* lw, float v) => ForEach(lw, false, (c, i, j) => Polar(c, v, Phs(c)));

	public static void ML_CmpPhs(LightWave* lw, float v) => ForEach(lw, false, (c, i, j) => Polar(c, Amp(c), v));

	public static void ML_CmpWinReal(LightWave* lw, float v) => ForEach(lw, true, (c, i, j) => c[0] = v);

	public static void ML_CmpWinImag(LightWave* lw, float v) => ForEach(lw, true, (c, i, j) => c[1] = v);

	public static void ML_CmpWinAmp(LightWave* lw, float v) => ForEach(lw, true, (c, i, j) => Polar(c, v, Phs(c)));

	public static void ML_CmpWinPhs(LightWave* lw, float v) => ForEach(lw, true, (c, i, j) => Polar(c, Amp(c), v));

	// ------------------------------ sources ------------------------------ //

	public static void ML_PlaneWave(LightWave* lw, double kx, double ky, double a)
	{
		// Phase kx·x + ky·y on centred coordinates, so the centre sample has phase zero.
		ForEach(lw, false, (c, i, j) => Polar(c, a, kx * lw->X(i) + ky * lw->Y(j)));
	}

	public static void ML_Gaussian(LightWave* lw, double r, double n, double a)
	{
		// Amplitude a·exp(-(ρ/r)^n) with phase zero; at ρ = r it is a/e, and n = 2 gives the usual
		// Gaussian.
		ForEach(lw, false, (c, i, j) => Polar(c, a * Math.Exp(-Math.Pow(Math.Sqrt(lw->X(i) * lw->X(i) + lw->Y(j) * lw->Y(j)) / r, n)), 0.0));
	}

	public static void ML_SepGaussian(LightWave* lw, double rx, double ry, double ox, double oy, double a)
	{
		ForEach(lw, false, (c, i, j) => Polar(c, a * Math.Exp(-Math.Pow(Math.Abs(lw->X(i) / rx), ox) - Math.Pow(Math.Abs(lw->Y(j) / ry), oy)), 0.0));
	}

	public static void ML_SetRect(LightWave* lw, double wx, double wy, double a)
	{
		ForEach(lw, false, (c, i, j) =>
		{
			// Half-open on each side: for even nx and wx = 4·px, x runs from -2·px to px, giving
			// four samples.
			bool inside = -wx / 2 <= lw->X(i) && lw->X(i) < wx / 2 && -wy / 2 <= lw->Y(j) && lw->Y(j) < wy / 2;
			Polar(c, inside ? a : 0.0, 0.0);
		});
	}

	// Adds a/r·exp(i(s·k·r + φ)) times the conjugate reference plane wave of the angles given.
	private static void AddSphWave(LightWave* lw, double x, double y, double z, double a, double phs, int s, double thx, double thy)
	{
		double k = lw->k;
		ForEach(lw, false, (c, i, j) =>
		{
			double dx = lw->X(i) - x, dy = lw->Y(j) - y;
			double r = Math.Sqrt(dx * dx + dy * dy + z * z);
			// s sets the sign of the spherical phase; the last term removes the tilt of the
			// reference plane wave.
			double t = s * k * r + phs - k * (lw->X(i) * Math.Sin(thx) + lw->Y(j) * Math.Sin(thy));
			c[0] += (float)(a / r * Math.Cos(t));
			c[1] += (float)(a / r * Math.Sin(t));
		});
	}

	public static void ML_SetSphWave(LightWave* lw, double x, double y, double z, double a, int s)
	{
		ML_ClearCmp(lw);
		AddSphWave(lw, x, y, z, a, 0.0, s, 0.0, 0.0);
	}

	public static void ML_AddSphWave(LightWave* lw, double x, double y, double z, double a, int s)
	{
		AddSphWave(lw, x, y, z, a, 0.0, s, 0.0, 0.0);
	}

	/// <summary>
	/// Only stores the angles; ML_AddSphWaveRF calls afterwards use them.
	/// </summary>
	public static void ML_SphWaveRF(LightWave* lw, double thx, double thy)
	{
		ML_ClearCmp(lw);
		lw->refAngleX = thx;
		lw->refAngleY = thy;
	}

	public static void ML_AddSphWaveRF(LightWave* lw, double x, double y, double z, double a, double phs, int s)
	{
		AddSphWave(lw, x, y, z, a, phs, s, lw->refAngleX, lw->refAngleY);
	}

	// ----------------------------- transforms ----------------------------- //

	private static int Rotate(int i, int n) => ((i - n / 2) % n + n) % n;

	// Transforms the n samples from c on, stride samples apart, with the index n/2 as zero.
	private static void TransformLine(float* c, int n, long stride, NComplex[] line, int s)
	{
		for (int m = 0; m < n; m++)
		{
			line[Rotate(m, n)] = new NComplex(c[2 * m * stride], c[2 * m * stride + 1]);
		}
		if (s < 0)
		{
			// A negative s runs the forward transform, any other the inverse; neither is scaled,
			// so a round trip multiplies by n.
			Fourier.Forward(line, FourierOptions.NoScaling);
		}
		else
		{
			Fourier.Inverse(line, FourierOptions.NoScaling);
		}
		for (int m = 0; m < n; m++)
		{
			Store(c + 2 * m * stride, line[Rotate(m, n)]);
		}
	}

	/// <summary>
	/// Unnormalised 2-D transform with exponent sign s, index nx/2 (ny/2) being zero both before
	/// and after; the pitch and form are left to the caller.
	/// </summary>
	private static void Transform2D(LightWave* lw, int s)
	{
		NComplex[] row = new NComplex[lw->nx], col = new NComplex[lw->ny];
		for (int j = 0; j < lw->ny; j++)
		{
			TransformLine(lw->At(0, j), lw->nx, 1, row, s);
		}
		for (int i = 0; i < lw->nx; i++)
		{
			// A column's samples are nx samples apart, hence the stride.
			TransformLine(lw->At(i, 0), lw->ny, lw->nx, col, s);
		}
	}

	// Multiplies every sample by the complex factor m gives for its position.
	private static void Modulate(LightWave* lw, Func<int, int, NComplex> m)
	{
		ForEach(lw, false, (c, i, j) => Store(c, new NComplex(c[0], c[1]) * m(i, j)));
	}

	public static void ML_FFT(LightWave* lw, int s)
	{
		Transform2D(lw, s);
		// The pitch becomes 1/(N·p), e.g. nx = 256 and px = 1E-06 give 3906.25 per metre; the
		// reverse transform restores it. Amplitudes are not rescaled, so a round trip multiplies
		// the field by nx·ny.
		lw->px = 1.0 / (lw->nx * lw->px);
		lw->py = 1.0 / (lw->ny * lw->py);
		lw->form = (int)(s < 0 ? ComplexForm.SPECTRUM : ComplexForm.COMPLEX);
	}

	/// <summary>
	/// Plane-wave expansion over d: each plane-wave component advances by exp(i·d·kz); evanescent
	/// components are dropped.
	/// </summary>
	public static void ML_SPW(LightWave* lw, double d)
	{
		// 1/n undoes the growth of the two unscaled transforms, so the pitch and level stay as
		// they were.
		double k = lw->k, n = lw->Count;
		double dkx = Math.PI * 2.0 / (lw->nx * lw->px), dky = Math.PI * 2.0 / (lw->ny * lw->py);
		Transform2D(lw, -1);
		Modulate(lw, (i, j) =>
		{
			double kx = (i - lw->nx / 2) * dkx, ky = (j - lw->ny / 2) * dky;
			double kz2 = k * k - kx * kx - ky * ky;
			// kz² < 0 marks an evanescent component, set to zero; others get unit magnitude and
			// phase d·kz.
			return kz2 < 0.0 ? NComplex.Zero : NComplex.FromPolarCoordinates(1.0 / n, d * Math.Sqrt(kz2));
		});
		Transform2D(lw, 1);
	}

	// The transform of the field times exp(i·pre(x, y)), scaled by px·py/(λd) and by exp(i·post(x, y))
	// at the new pitch λd/(N·p); Fresnel, Fourier and inverse Fourier differ only in s and the phases.
	private static void ScaledTransform(LightWave* lw, double d, int s, Func<double, double, double> pre, Func<double, double, double> post)
	{
		if (d <= 0.0)
		{
			throw Error(ErrorCode.PARAMETER, $"distance {d}");
		}
		// The new pitch λd/(N·p): λ = 632.8 nm, d = 0.1 m, N = 256 and p = 1E-05 m give about
		// 2.47E-05 m.
		double ld = lw->Lambda * d, a = lw->px * lw->py / ld;
		Modulate(lw, (i, j) => NComplex.FromPolarCoordinates(1.0, pre(lw->X(i), lw->Y(j))));
		Transform2D(lw, s);
		lw->px = ld / (lw->nx * lw->px);
		lw->py = ld / (lw->ny * lw->py);
		// Must follow the pitch update, since X and Y now give output-plane coordinates.
		Modulate(lw, (i, j) => NComplex.FromPolarCoordinates(a, post(lw->X(i), lw->Y(j))));
	}

	public static void ML_Fresnel(LightWave* lw, double d)
	{
		double k = lw->k;
		// The quadratic phase k(x² + y²)/(2d) before the transform and, with k·d - π/2, after it,
		// at the output coordinates.
		ScaledTransform(lw, d, -1, (x, y) => k * (x * x + y * y) / (2 * d), (x, y) => k * d - Math.PI / 2 + k * (x * x + y * y) / (2 * d));
	}

	/// <summary>
	/// f serves as the distance; only a constant -π/2 phase is applied, and the inverse uses +π/2
	/// with s = 1.
	/// </summary>
	public static void ML_Fourier(LightWave* lw, double f) => ScaledTransform(lw, f, -1, (x, y) => 0.0, (x, y) => -Math.PI / 2);

	public static void ML_InvFourier(LightWave* lw, double f) => ScaledTransform(lw, f, 1, (x, y) => 0.0, (x, y) => Math.PI / 2);

	// ---------------------------- normalisation ---------------------------- //

	private static double AmpMax(LightWave* lw, bool window)
	{
		double max = 0.0;
		// 0 for an all-zero field or an empty window.
		ForEach(lw, window, (c, i, j) => max = Math.Max(max, Amp(c)));
		return max;
	}

	public static double ML_AmpMax(LightWave* lw) => AmpMax(lw, true);

	public static double ML_WholeAmpMax(LightWave* lw) => AmpMax(lw, false);

	private static void Scale(LightWave* lw, double a) => ForEach(lw, false, (c, i, j) =>
	{
		c[0] = (float)(c[0] * a);
		c[1] = (float)(c[1] * a);
	});

	public static void ML_MultConst(LightWave* lw, float a) => Scale(lw, a);

	private static void NormalizeTo(LightWave* lw, double max, double m)
	{
		// An all-zero field is left as it is; the factor found over the window still scales the
		// whole field.
		if (max > 0.0)
		{
			Scale(lw, m / max);
		}
	}

	public static void ML_Normalize(LightWave* lw, float m) => NormalizeTo(lw, ML_WholeAmpMax(lw), m);

	public static void ML_WinNormalize(LightWave* lw, float m) => NormalizeTo(lw, ML_AmpMax(lw), m);

	// ----------------------------- arithmetic ----------------------------- //

	private static void Combine(LightWave* lw, LightWave* other, Func<NComplex, NComplex, NComplex> op)
	{
		// Only the sizes are checked, not pitch or form; the result goes into lw and other is left
		// unchanged.
		if (lw->nx != other->nx || lw->ny != other->ny)
		{
			throw Error(ErrorCode.PARAMETER, $"sizes {lw->nx} x {lw->ny} and {other->nx} x {other->ny} differ");
		}
		ForEach(lw, false, (c, i, j) =>
		{
			float* o = other->At(i, j);
			Store(c, op(new NComplex(c[0], c[1]), new NComplex(o[0], o[1])));
		});
	}

	public static void ML_AddCmp(LightWave* lw, LightWave* other) => Combine(lw, other, (a, b) => a + b);

	public static void ML_SubtractCmp(LightWave* lw, LightWave* other) => Combine(lw, other, (a, b) => a - b);

	public static void ML_MultCmp(LightWave* lw, LightWave* other) => Combine(lw, other, (a, b) => a * b);

	public static void ML_DivCmp(LightWave* lw, LightWave* other) => Combine(lw, other, (a, b) => a / b);

	// -------------------------------- size -------------------------------- //

	/// <summary>
	/// Makes a field of nx x ny whose sample (i, j) is the old sample at the index src gives
	/// (zero for -1), and divides the pitch by div.
	/// </summary>
	private static void Resample(LightWave* lw, int n, int nx, int ny, int div, Func<int, int, long> src)
	{
		// n is checked before anything is allocated, so a bad factor leaves the field untouched.
		if (n < 1)
		{
			throw Error(ErrorCode.PARAMETER, $"factor {n}");
		}
		float* c = AllocCmp(nx, ny);
		for (int j = 0; j < ny; j++)
		{
			for (int i = 0; i < nx; i++)
			{
				long m = src(i, j);
				if (m >= 0)
				{
					c[2 * ((long)j * nx + i)] = lw->cmp[2 * m];
					c[2 * ((long)j * nx + i) + 1] = lw->cmp[2 * m + 1];
				}
			}
		}
		lw->Replace(c, nx, ny);
		// Subdividing divides the pitch; the other resamplings pass 1 and keep it.
		lw->px /= div;
		lw->py /= div;
	}

	public static void ML_Embed(LightWave* lw, int n)
	{
		// The old field is centred in the larger one: nx = 256 and n = 2 put it at columns 128 to
		// 383.
		int nx = lw->nx, ny = lw->ny, ox = n * nx / 2 - nx / 2, oy = n * ny / 2 - ny / 2;
		Resample(lw, n, n * nx, n * ny, 1, (i, j) =>
			i - ox >= 0 && i - ox < nx && j - oy >= 0 && j - oy < ny ? (long)(j - oy) * nx + i - ox : -1);
	}

	public static void ML_Extract(LightWave* lw, int n)
	{
		// The centre nx/n by ny/n part: nx = 256 and n = 4 keep columns 96 to 159; Math.Max only
		// avoids division by zero before Resample rejects n < 1.
		int nx = lw->nx, mx = nx / Math.Max(n, 1), my = lw->ny / Math.Max(n, 1);
		int ox = nx / 2 - mx / 2, oy = lw->ny / 2 - my / 2;
		Resample(lw, n, mx, my, 1, (i, j) => (long)(j + oy) * nx + i + ox);
	}

	public static void ML_Subdivide(LightWave* lw, int n)
	{
		int nx = lw->nx;
		// Each sample is repeated over an n x n block.
		Resample(lw, n, n * nx, n * lw->ny, n, (i, j) => (long)(j / n) * nx + i / n);
	}

	public static void ML_EnZF(LightWave* lw, int n)
	{
		int nx = lw->nx;
		// Old samples go to multiples of n and the rest stay zero.
		Resample(lw, n, n * nx, n * lw->ny, n, (i, j) => i % n == 0 && j % n == 0 ? (long)(j / n) * nx + i / n : -1);
	}

	public static void ML_Replication(LightWave* lw, int n)
	{
		int nx = lw->nx, ny = lw->ny;
		// n x n copies of the whole field tiled side by side.
		Resample(lw, n, n * nx, n * ny, 1, (i, j) => (long)(j % ny) * nx + i % nx);
	}

	/// <summary>
	/// Replaces each n x n block, counted from sample (0, 0), by its mean; the size is kept.
	/// </summary>
	public static void ML_Pixel(LightWave* lw, int n)
	{
		if (n < 1)
		{
			throw Error(ErrorCode.PARAMETER, $"factor {n}");
		}
		for (int j0 = 0; j0 < lw->ny; j0 += n)
		{
			for (int i0 = 0; i0 < lw->nx; i0 += n)
			{
				// Blocks at the right and bottom edges may be smaller: nx = 10 and n = 4 leave a
				// last block of 2 columns, and count uses the real size.
				int i1 = Math.Min(i0 + n, lw->nx), j1 = Math.Min(j0 + n, lw->ny);
				double re = 0.0, im = 0.0;
				for (int j = j0; j < j1; j++)
				{
					for (int i = i0; i < i1; i++)
					{
						re += lw->At(i, j)[0];
						im += lw->At(i, j)[1];
					}
				}
				int count = (i1 - i0) * (j1 - j0);
				for (int j = j0; j < j1; j++)
				{
					for (int i = i0; i < i1; i++)
					{
						lw->At(i, j)[0] = (float)(re / count);
						lw->At(i, j)[1] = (float)(im / count);
					}
				}
			}
		}
	}

	// ------------------------- phase and quantisation ------------------------- //

	public static void ML_ModPhsRandom(LightWave* lw)
	{
		// Adds a phase drawn evenly from [-π, π) to each sample, keeping the amplitude.
		ForEach(lw, false, (c, i, j) => Polar(c, Amp(c), Phs(c) + (random.NextDouble() * 2.0 - 1.0) * Math.PI));
	}

	public static void ML_QuadPhs(LightWave* lw, double f)
	{
		double k = lw->k;
		// The old samples are discarded: unit amplitude and phase -k(x² + y²)/(2f).
		ForEach(lw, false, (c, i, j) => Polar(c, 1.0, -k * (lw->X(i) * lw->X(i) + lw->Y(j) * lw->Y(j)) / (2 * f)));
	}

	// The phase moved toward the nearest of L levels -π + m·2π/L by the fraction eps, the shorter
	// way round the circle.
	public static void ML_PhsClipP(LightWave* lw, int level, double eps)
	{
		if (level < 1)
		{
			throw Error(ErrorCode.PARAMETER, $"level {level}");
		}
		double step = Math.PI * 2.0 / level;
		ForEach(lw, false, (c, i, j) =>
		{
			double p = Phs(c);
			// L = 4 gives step π/2; p = 0.7 rounds to level 0, so d = -0.7 and eps = 0.5 leaves
			// phase 0.35.
			double d = (-Math.PI + Math.Round((p + Math.PI) / step) * step) - p;
			Polar(c, Amp(c), p + eps * d);
		});
	}

	// The amplitude moved toward the nearest of L levels m·max/(L - 1) by the fraction eps.
	public static void ML_AmpClipP(LightWave* lw, int level, double eps)
	{
		if (level < 2)
		{
			throw Error(ErrorCode.PARAMETER, $"level {level}");
		}
		// The step comes from the whole-field maximum: L = 3 and max 2 give step 1, so amplitude
		// 1.4 goes to 1; an all-zero field is left unchanged.
		double step = ML_WholeAmpMax(lw) / (level - 1);
		if (step > 0.0)
		{
			ForEach(lw, false, (c, i, j) =>
			{
				double a = Amp(c);
				Polar(c, a + eps * (Math.Round(a / step) * step - a), Phs(c));
			});
		}
	}

	/// <summary>
	/// eps = 1 puts every sample exactly on its level.
	/// </summary>
	public static void ML_PhsClip(LightWave* lw, int level) => ML_PhsClipP(lw, level, 1.0);

	public static void ML_AmpClip(LightWave* lw, int level) => ML_AmpClipP(lw, level, 1.0);
}
