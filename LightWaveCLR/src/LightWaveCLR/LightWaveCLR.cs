/*
 * Wraps a native light-wave field behind a managed class, alongside a managed complex value and an
 * exception that carries an error code, message, source line and file. Each LightWave constructor
 * takes ownership of the pointer returned by ML_Init. That pointer is released by ML_Term followed
 * by ML_Free, either in Dispose or when SetUnmanageLightWaveObject replaces it. Every instance
 * member reads through that pointer, and the pointer is null after Dispose. Most operations
 * forward to a single native ML_ function and return this, so calls can be chained. Pixel reads
 * copy native values into the managed Complex, whose properties convert between polar and
 * rectangular form in double and store floats.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using LightWaveLib;
namespace LightWaveCLR;

/// <summary>
/// Holds its four values in private fields set once by the constructor.
/// </summary>
public class LightWaveException : Exception
{
	private ErrorCode ec;

	private string msg;

	private int line;

	private string file;

	public ErrorCode ErrorCode => ec;

	/// <summary>
	/// The base Exception constructor is never given the text, so this override is the only way the
	/// message reaches callers.
	/// </summary>
	public override string Message => msg;

	public int Line => line;

	public string SourceFile => file;

	public LightWaveException(ErrorCode aec, string amsg, int aline, string afile)
	{
		ec = aec;
		msg = amsg;
		line = aline;
		file = afile;
	}
}

/// <summary>
/// Mirrors the native 8-byte complex value as a float real part followed by a float imaginary part.
/// Every setter computes in double and rounds back to float on store.
/// </summary>
public struct Complex
{
	public const double PI = Math.PI;

	private float Re;

	private float Im;

	public float Real
	{
		get
		{
			return Re;
		}
		set
		{
			Re = value;
		}
	}

	public float Imag
	{
		get
		{
			return Im;
		}
		set
		{
			Im = value;
		}
	}

	public double Amplitude
	{
		get
		{
			return Math.Sqrt((double)Re * (double)Re + (double)Im * (double)Im);
		}
		// Keeps the current phase and rescales. At (0,0), Atan2 returns 0, so setting an amplitude
		// of 2 yields (2,0).
		set
		{
			double phase = Math.Atan2(Im, Re);
			Re = (float)(Math.Cos(phase) * value);
			Im = (float)(Math.Sin(phase) * value);
		}
	}

	public double Phase
	{
		// Atan2 keeps the result in the range -π to π, so (0,-1) reads as -π/2.
		get
		{
			return Math.Atan2(Im, Re);
		}
		// Keeps the current amplitude. Setting a phase on (0,0) therefore leaves it (0,0), and
		// (0,1) given phase 0 becomes (1,0).
		set
		{
			double amplitude = Math.Sqrt((double)Re * (double)Re + (double)Im * (double)Im);
			Re = (float)(Math.Cos(value) * amplitude);
			Im = (float)(Math.Sin(value) * amplitude);
		}
	}

	public double Intensity
	{
		get
		{
			// Equals Amplitude squared with no square root, so (3,4) gives 25.
			return (double)Re * (double)Re + (double)Im * (double)Im;
		}
		set
		{
			// Intensity is stored by its square root, so setting 9 on (0,2) gives (0,3). A
			// negative value makes the root NaN, and both parts become NaN.
			value = Math.Sqrt(value);
			double phase = Math.Atan2(Im, Re);
			Re = (float)(Math.Cos(phase) * value);
			Im = (float)(Math.Sin(phase) * value);
		}
	}

	/// <summary>
	/// Reads the float at offset 0 as the real part and the float at offset 4 as the imaginary
	/// part, matching the 8-byte native layout. c must point at a readable native value.
	/// </summary>
	public unsafe Complex(LightWaveLib.Complex* c)
	{
		Re = *(float*)c;
		Im = *(float*)((nint)c + 4);
	}

	public Complex(double r, double i)
	{
		Re = (float)r;
		Im = (float)i;
	}

	public Complex(double r)
	{
		Re = (float)r;
		Im = 0f;
	}

	/// <summary>
	/// Gives the same zero value as default(Complex).
	/// </summary>
	public Complex()
	{
		Re = 0f;
		Im = 0f;
	}
}

public class LightWave : IDisposable
{
	/// <summary>
	/// Native object owned by this wrapper. It is set to null by Dispose and is swapped out only by
	/// SetUnmanageLightWaveObject.
	/// </summary>
	private unsafe LightWaveLib.LightWave* lw;

	/// <summary>
	/// Static flag read from the native library; it needs no instance.
	/// </summary>
	public static bool X64
	{
		get
		{
			return LightWaveLib.LightWave.X64;
		}
	}

	public unsafe double Lambda
	{
		get
		{
			// The native object stores the wave number k = 2π/λ, so Lambda converts both ways;
			// for λ = 6.328E-07 m, k ≈ 9.93E+06 per metre.
			return (Math.PI * 2.0) / lw->k;
		}
		set
		{
			// Only k is stored. λ = 0 gives an infinite k, and k = 0 makes Lambda read as
			// infinity.
			lw->k = (Math.PI * 2.0) / value;
		}
	}

	public unsafe double k
	{
		get
		{
			return lw->k;
		}
		set
		{
			lw->k = value;
		}
	}

	/// <summary>
	/// The product is formed in int before the cast, so 256 × 256 gives 65536.
	/// </summary>
	public unsafe uint N => (uint)(lw->nx * lw->ny);

	public unsafe int Nx
	{
		get
		{
			return lw->nx;
		}
		set
		{
			lw->nx = value;
			// Each size change runs ML_InitCmp(lw, 0), the same call Init makes, so setting Nx and
			// then Ny runs it twice.
			LightWaveLib.LightWave.ML_InitCmp(lw, 0);
		}
	}

	public unsafe int Ny
	{
		get
		{
			return lw->ny;
		}
		set
		{
			lw->ny = value;
			LightWaveLib.LightWave.ML_InitCmp(lw, 0);
		}
	}

	public unsafe double Px
	{
		get
		{
			return lw->px;
		}
		set
		{
			lw->px = value;
		}
	}

	public unsafe double Py
	{
		get
		{
			return lw->py;
		}
		set
		{
			lw->py = value;
		}
	}

	public unsafe ComplexForm Form
	{
		get
		{
			return (ComplexForm)lw->form;
		}
		set
		{
			// The enum is stored as its integer value, so POLAR is 0 and LINE_Y_COMPLEX is 3.
			lw->form = (int)value;
		}
	}

	/// <summary>
	/// The native object keeps the window as two corner points, left/top and right/bottom; width
	/// and height are rebuilt with Math.Abs so corners stored in either order still give a
	/// non-negative size.
	/// </summary>
	public unsafe Rectangle Window
	{
		get
		{
			return new Rectangle(lw->left, lw->top, Math.Abs(lw->right - lw->left), Math.Abs(lw->bottom - lw->top));
		}
		set
		{
			// Rectangle.Right is X + Width and Bottom is Y + Height. Storing (10, 20, 100, 50)
			// therefore keeps left 10, top 20, right 110 and bottom 70, which reads back as the
			// same rectangle.
			lw->left = value.Left;
			lw->top = value.Top;
			lw->right = value.Right;
			lw->bottom = value.Bottom;
		}
	}

	/// <summary>
	/// IndexerName renames the indexer from Item to Intensity as seen by other .NET languages.
	/// Reads return the native Intensity, while writes go through the native put, which decides
	/// what the stored value means.
	/// </summary>
	[IndexerName("Intensity")]
	public unsafe double this[int i, int j]
	{
		get
		{
			return lw->Intensity(i, j);
		}
		set
		{
			lw->put(i, j, value);
		}
	}

	public unsafe bool IsRealSpace
	{
		get
		{
			return lw->IsRealSpace();
		}
	}

	public unsafe bool IsComplexAmplitude
	{
		get
		{
			return lw->IsComplexAmplitude();
		}
	}

	public unsafe bool IsFourierSpace
	{
		get
		{
			return lw->IsFourierSpace();
		}
	}

	public unsafe bool IsSpectrum
	{
		get
		{
			return lw->IsSpectrum();
		}
	}

	public unsafe bool IsComplexForm
	{
		get
		{
			return lw->IsComplexForm();
		}
	}

	public unsafe bool IsPolarForm
	{
		get
		{
			return lw->IsPolarForm();
		}
	}

	/// <summary>
	/// Copies the pixel into a managed Complex and takes the root of the sum of squares in double.
	/// Writes instead go straight to the native SetAmplitude.
	/// </summary>
	public unsafe double get_Amplitude(int i, int j)
	{
		return new Complex(lw->GetCmp(i, j)).Amplitude;
	}

	public unsafe void set_Amplitude(int i, int j, double amp)
	{
		lw->SetAmplitude(i, j, amp);
	}

	public unsafe Complex get_Pixel(int i, int j)
	{
		return new Complex(lw->GetCmp(i, j));
	}

	public unsafe void set_Real(int i, int j, float re)
	{
		lw->SetReal(i, j, re);
	}

	public unsafe void set_Imag(int i, int j, float im)
	{
		lw->SetImag(i, j, im);
	}

	/// <summary>
	/// Computed on the managed copy with Atan2, so the result lies between -π and π whatever the
	/// native setter stored.
	/// </summary>
	public unsafe double get_Phase(int i, int j)
	{
		return new Complex(lw->GetCmp(i, j)).Phase;
	}

	public unsafe void set_Phase(int i, int j, double phs)
	{
		lw->SetPhase(i, j, phs);
	}

	/// <summary>
	/// Defaults are a 256 × 256 grid, 1E-06 passed as the pitch and 6.328E-07 as the wavelength.
	/// The shorter overloads below fill in the same values.
	/// </summary>
	public unsafe LightWave()
	{
		lw = LightWaveLib.LightWave.ML_Init(256, 256, 1E-06, 6.328E-07);
	}

	public unsafe LightWave(int nx, int ny, double p, double lmd)
	{
		lw = LightWaveLib.LightWave.ML_Init(nx, ny, p, lmd);
	}

	public unsafe LightWave(int nx, int ny, double p)
	{
		lw = LightWaveLib.LightWave.ML_Init(nx, ny, p, 6.328E-07);
	}

	public unsafe LightWave(int nx, int ny)
	{
		lw = LightWaveLib.LightWave.ML_Init(nx, ny, 1E-06, 6.328E-07);
	}

	public unsafe LightWave(LightWave olw)
	{
		// Passes the other wrapper's pointer to the one-argument ML_Init and owns the pointer it
		// returns. olw keeps and later frees its own.
		lw = LightWaveLib.LightWave.ML_Init(olw.lw);
	}

	/// <summary>
	/// Terminates and frees the current native object before adopting the new pointer. From then on
	/// Dispose frees the adopted object, so it must not also be freed elsewhere or handed to a
	/// second wrapper.
	/// </summary>
	public unsafe void SetUnmanageLightWaveObject(void* lw)
	{
		if (this.lw != null)
		{
			LightWaveLib.LightWave.ML_Term(this.lw);
			LightWaveLib.LightWave.ML_Free(this.lw);
		}
		this.lw = (LightWaveLib.LightWave*)lw;
	}

	public virtual unsafe void Dispose()
	{
		// Clearing lw afterwards makes a second Dispose do nothing.
		if (lw != null)
		{
			LightWaveLib.LightWave.ML_Term(lw);
			LightWaveLib.LightWave.ML_Free(lw);
			lw = null;
		}
	}

	public unsafe LightWave Init()
	{
		LightWaveLib.LightWave.ML_InitCmp(lw, 0);
		return this;
	}

	public unsafe LightWave Clear()
	{
		LightWaveLib.LightWave.ML_ClearCmp(lw);
		return this;
	}

	public unsafe LightWave SetWindowMax()
	{
		LightWaveLib.LightWave.ML_SetWindowMax(lw);
		return this;
	}

	/// <summary>
	/// Each SetConst method passes its float to one native ML_Cmp call. The Win forms call the
	/// ML_CmpWin counterparts instead.
	/// </summary>
	public unsafe LightWave SetConstReal(float rl)
	{
		LightWaveLib.LightWave.ML_CmpReal(lw, rl);
		return this;
	}

	public unsafe LightWave SetConstImag(float im)
	{
		LightWaveLib.LightWave.ML_CmpImag(lw, im);
		return this;
	}

	public unsafe LightWave SetConstAmplitude(float amp)
	{
		LightWaveLib.LightWave.ML_CmpAmp(lw, amp);
		return this;
	}

	public unsafe LightWave SetConstPhase(float phs)
	{
		LightWaveLib.LightWave.ML_CmpPhs(lw, phs);
		return this;
	}

	public unsafe LightWave SetConstWinReal(float rl)
	{
		LightWaveLib.LightWave.ML_CmpWinReal(lw, rl);
		return this;
	}

	public unsafe LightWave SetConstWinImag(float im)
	{
		LightWaveLib.LightWave.ML_CmpWinImag(lw, im);
		return this;
	}

	public unsafe LightWave SetConstWinAmplitude(float amp)
	{
		LightWaveLib.LightWave.ML_CmpWinAmp(lw, amp);
		return this;
	}

	public unsafe LightWave SetConstWinPhase(float phs)
	{
		LightWaveLib.LightWave.ML_CmpWinPhs(lw, phs);
		return this;
	}

	public unsafe LightWave SetPlaneWave(double kx, double ky)
	{
		// The shorter overload passes an amplitude of 1.0.
		LightWaveLib.LightWave.ML_PlaneWave(lw, kx, ky, 1.0);
		return this;
	}

	public unsafe LightWave SetPlaneWave(double kx, double ky, double a)
	{
		LightWaveLib.LightWave.ML_PlaneWave(lw, kx, ky, a);
		return this;
	}

	public unsafe LightWave SetGaussian(double r)
	{
		// Overloads fill in 2.0 for n and 1.0 for a. The separable forms below use 2.0 for each
		// order and 1.0 for a.
		LightWaveLib.LightWave.ML_Gaussian(lw, r, 2.0, 1.0);
		return this;
	}

	public unsafe LightWave SetGaussian(double r, double n)
	{
		LightWaveLib.LightWave.ML_Gaussian(lw, r, n, 1.0);
		return this;
	}

	public unsafe LightWave SetGaussian(double r, double n, double a)
	{
		LightWaveLib.LightWave.ML_Gaussian(lw, r, n, a);
		return this;
	}

	public unsafe LightWave SetSeparableGaussian(double x, double y)
	{
		LightWaveLib.LightWave.ML_SepGaussian(lw, x, y, 2.0, 2.0, 1.0);
		return this;
	}

	public unsafe LightWave SetSeparableGaussian(double x, double y, double nx, double ny)
	{
		LightWaveLib.LightWave.ML_SepGaussian(lw, x, y, nx, ny, 1.0);
		return this;
	}

	public unsafe LightWave SetSeparableGaussian(double x, double y, double nx, double ny, double a)
	{
		LightWaveLib.LightWave.ML_SepGaussian(lw, x, y, nx, ny, a);
		return this;
	}

	/// <summary>
	/// Pixel nx/2, using integer division, maps to 0. With nx = 256 and px = 1E-06, i = 0 gives
	/// -1.28E-04 and i = 255 gives 1.27E-04.
	/// </summary>
	public unsafe double itox(int i)
	{
		return (i - lw->nx / 2) * lw->px;
	}

	public unsafe double jtoy(int j)
	{
		return (j - lw->ny / 2) * lw->py;
	}

	/// <summary>
	/// The cast truncates toward zero, so subtracting 0.5 for negatives rounds half away from zero.
	/// With px = 1E-06 and nx = 256, -1.6E-06 becomes (int)(-2.1) = -2 plus 128, giving 126.
	/// Positions outside the grid give indices outside 0 to nx-1 with no check.
	/// </summary>
	public unsafe int xtoi(double x)
	{
		if (x < 0.0)
		{
			return (int)(x / lw->px - 0.5) + lw->nx / 2;
		}
		return (int)(x / lw->px + 0.5) + lw->nx / 2;
	}

	public unsafe int ytoj(double y)
	{
		// Rounds in the same way as xtoi, using py and ny.
		if (y < 0.0)
		{
			return (int)(y / lw->py - 0.5) + lw->ny / 2;
		}
		return (int)(y / lw->py + 0.5) + lw->ny / 2;
	}

	public unsafe LightWave SPWProp(double d)
	{
		LightWaveLib.LightWave.ML_SPW(lw, d);
		return this;
	}

	public unsafe LightWave FresnelProp()
	{
		// The parameterless form propagates a distance of 0.1.
		LightWaveLib.LightWave.ML_Fresnel(lw, 0.1);
		return this;
	}

	public unsafe LightWave FresnelProp(double d)
	{
		LightWaveLib.LightWave.ML_Fresnel(lw, d);
		return this;
	}

	public unsafe LightWave FourierProp()
	{
		LightWaveLib.LightWave.ML_Fourier(lw, 0.1);
		return this;
	}

	public unsafe LightWave FourierProp(double f)
	{
		// The sign of f picks the direction, so f = -0.2 calls ML_InvFourier with 0.2. An f of 0
		// goes to ML_Fourier.
		if (f < 0.0)
		{
			LightWaveLib.LightWave.ML_InvFourier(lw, -f);
		}
		else
		{
			LightWaveLib.LightWave.ML_Fourier(lw, f);
		}
		return this;
	}

	public unsafe LightWave FFT(int s)
	{
		LightWaveLib.LightWave.ML_FFT(lw, s);
		return this;
	}

	public unsafe LightWave Normalize()
	{
		// Without an argument the target maximum is 1.
		LightWaveLib.LightWave.ML_Normalize(lw, 1f);
		return this;
	}

	public unsafe LightWave Normalize(float max)
	{
		LightWaveLib.LightWave.ML_Normalize(lw, max);
		return this;
	}

	public unsafe LightWave NormalizeWin()
	{
		LightWaveLib.LightWave.ML_WinNormalize(lw, 1f);
		return this;
	}

	public unsafe LightWave NormalizeWin(float max)
	{
		LightWaveLib.LightWave.ML_WinNormalize(lw, max);
		return this;
	}

	public unsafe double GetAmplitudeMax()
	{
		return LightWaveLib.LightWave.ML_AmpMax(lw);
	}

	public unsafe double GetAmplitudeMaxWhole()
	{
		return LightWaveLib.LightWave.ML_WholeAmpMax(lw);
	}

	/// <summary>
	/// Changes this object in place using the values of val; val itself is only read.
	/// </summary>
	public unsafe LightWave Add(LightWave val)
	{
		LightWaveLib.LightWave.ML_AddCmp(lw, val.lw);
		return this;
	}

	public unsafe LightWave Subtract(LightWave val)
	{
		LightWaveLib.LightWave.ML_SubtractCmp(lw, val.lw);
		return this;
	}

	public unsafe LightWave MultiplyBy(LightWave val)
	{
		LightWaveLib.LightWave.ML_MultCmp(lw, val.lw);
		return this;
	}

	public unsafe LightWave MultiplyBy(float val)
	{
		LightWaveLib.LightWave.ML_MultConst(lw, val);
		return this;
	}

	public unsafe LightWave DivideBy(LightWave val)
	{
		LightWaveLib.LightWave.ML_DivCmp(lw, val.lw);
		return this;
	}

	/// <summary>
	/// The operators modify and return the left operand instead of building a new object. After c =
	/// a + b, a holds the sum and c is the same object as a.
	/// </summary>
	public static LightWave operator +(LightWave lw1, LightWave lw2)
	{
		unsafe
		{
			LightWaveLib.LightWave.ML_AddCmp(lw1.lw, lw2.lw);
		}
		return lw1;
	}

	public static LightWave operator -(LightWave lw1, LightWave lw2)
	{
		unsafe
		{
			LightWaveLib.LightWave.ML_SubtractCmp(lw1.lw, lw2.lw);
		}
		return lw1;
	}

	public static LightWave operator *(LightWave lw1, LightWave lw2)
	{
		unsafe
		{
			LightWaveLib.LightWave.ML_MultCmp(lw1.lw, lw2.lw);
		}
		return lw1;
	}

	public static LightWave operator /(LightWave lw1, LightWave lw2)
	{
		unsafe
		{
			LightWaveLib.LightWave.ML_DivCmp(lw1.lw, lw2.lw);
		}
		return lw1;
	}

	/// <summary>
	/// Angles default to 0. Unlike the Add and Set wave methods, these return nothing, so they
	/// cannot sit inside a chain.
	/// </summary>
	public unsafe void InitSphericalWaveRF()
	{
		LightWaveLib.LightWave.ML_SphWaveRF(lw, 0.0, 0.0);
	}

	public unsafe void InitSphericalWaveRF(double xRefAngle)
	{
		LightWaveLib.LightWave.ML_SphWaveRF(lw, xRefAngle, 0.0);
	}

	public unsafe void InitSphericalWaveRF(double xRefAngle, double yRefAngle)
	{
		LightWaveLib.LightWave.ML_SphWaveRF(lw, xRefAngle, yRefAngle);
	}

	public unsafe LightWave AddSphericalWaveRF(float x, float y, float z)
	{
		// Unset amplitude and initial phase default to 1.0 and 0.0. The last argument is always 1
		// in these wrappers.
		LightWaveLib.LightWave.ML_AddSphWaveRF(lw, x, y, z, 1.0, 0.0, 1);
		return this;
	}

	public unsafe LightWave AddSphericalWaveRF(float x, float y, float z, float a)
	{
		LightWaveLib.LightWave.ML_AddSphWaveRF(lw, x, y, z, a, 0.0, 1);
		return this;
	}

	public unsafe LightWave AddSphericalWaveRF(float x, float y, float z, float a, float InitPhase)
	{
		LightWaveLib.LightWave.ML_AddSphWaveRF(lw, x, y, z, a, InitPhase, 1);
		return this;
	}

	public unsafe LightWave AddSphericalWave(float x, float y, float z)
	{
		LightWaveLib.LightWave.ML_AddSphWave(lw, x, y, z, 1.0, 1);
		return this;
	}

	public unsafe LightWave AddSphericalWave(float x, float y, float z, float a)
	{
		LightWaveLib.LightWave.ML_AddSphWave(lw, x, y, z, a, 1);
		return this;
	}

	public unsafe LightWave SetSphericalWave(float x, float y, float z)
	{
		LightWaveLib.LightWave.ML_SetSphWave(lw, x, y, z, 1.0, 1);
		return this;
	}

	public unsafe LightWave SetSphericalWave(float x, float y, float z, float a)
	{
		LightWaveLib.LightWave.ML_SetSphWave(lw, x, y, z, a, 1);
		return this;
	}

	public unsafe LightWave SetRect(float wx, float wy)
	{
		LightWaveLib.LightWave.ML_SetRect(lw, wx, wy, 1.0);
		return this;
	}

	public unsafe LightWave SetRect(float wx, float wy, float a)
	{
		LightWaveLib.LightWave.ML_SetRect(lw, wx, wy, a);
		return this;
	}

	public unsafe LightWave Embed()
	{
		// Each size-changing method defaults n to 1 when called without it.
		LightWaveLib.LightWave.ML_Embed(lw, 1);
		return this;
	}

	public unsafe LightWave Embed(int n)
	{
		LightWaveLib.LightWave.ML_Embed(lw, n);
		return this;
	}

	public unsafe LightWave Extract()
	{
		LightWaveLib.LightWave.ML_Extract(lw, 1);
		return this;
	}

	public unsafe LightWave Extract(int n)
	{
		LightWaveLib.LightWave.ML_Extract(lw, n);
		return this;
	}

	public unsafe LightWave Subdivide()
	{
		LightWaveLib.LightWave.ML_Subdivide(lw, 1);
		return this;
	}

	public unsafe LightWave Subdivide(int n)
	{
		LightWaveLib.LightWave.ML_Subdivide(lw, n);
		return this;
	}

	public unsafe LightWave EnlargeZeroFill()
	{
		LightWaveLib.LightWave.ML_EnZF(lw, 1);
		return this;
	}

	public unsafe LightWave EnlargeZeroFill(int n)
	{
		LightWaveLib.LightWave.ML_EnZF(lw, n);
		return this;
	}

	public unsafe LightWave Pixelation()
	{
		LightWaveLib.LightWave.ML_Pixel(lw, 1);
		return this;
	}

	public unsafe LightWave Pixelation(int n)
	{
		LightWaveLib.LightWave.ML_Pixel(lw, n);
		return this;
	}

	public unsafe LightWave Replicate()
	{
		LightWaveLib.LightWave.ML_Replication(lw, 1);
		return this;
	}

	public unsafe LightWave Replicate(int n)
	{
		LightWaveLib.LightWave.ML_Replication(lw, n);
		return this;
	}

	public unsafe LightWave ModRandomPhase()
	{
		LightWaveLib.LightWave.ML_ModPhsRandom(lw);
		return this;
	}

	public unsafe LightWave SetRandomPhase()
	{
		// Makes the same native call as ModRandomPhase, so the two methods behave the same.
		LightWaveLib.LightWave.ML_ModPhsRandom(lw);
		return this;
	}

	public unsafe LightWave SetQuadraticPhase(double f)
	{
		LightWaveLib.LightWave.ML_QuadPhs(lw, f);
		return this;
	}

	public unsafe LightWave HardClipPhase(int level)
	{
		LightWaveLib.LightWave.ML_PhsClip(lw, level);
		return this;
	}

	public unsafe LightWave HardClipAmplitude(int level)
	{
		LightWaveLib.LightWave.ML_AmpClip(lw, level);
		return this;
	}

	public unsafe LightWave PartialClipPhase(int level, double epsilon)
	{
		LightWaveLib.LightWave.ML_PhsClipP(lw, level, epsilon);
		return this;
	}

	public unsafe LightWave PartialClipAmplitude(int level, double epsilon)
	{
		LightWaveLib.LightWave.ML_AmpClipP(lw, level, epsilon);
		return this;
	}

	public unsafe LightWave LoadLW(string file)
	{
		// Load methods return this for chaining, while save methods return void.
		LightWaveLib.LightWave.ML_LoadLW(lw, file);
		return this;
	}

	public unsafe void SaveAsLW(string file)
	{
		LightWaveLib.LightWave.ML_SaveLW(lw, file);
	}

	public unsafe LightWave LoadCA(string file)
	{
		LightWaveLib.LightWave.ML_LoadCA(lw, file);
		return this;
	}

	public unsafe void SaveAsCA(string file)
	{
		LightWaveLib.LightWave.ML_SaveCA(lw, file);
	}

	public unsafe LightWave LoadHBI(string file, Mode mode)
	{
		// The mode is handed straight to the native loader along with the path.
		LightWaveLib.LightWave.ML_LoadHBI(lw, file, mode);
		return this;
	}

	public unsafe void SaveAsHBI(string file, Mode mode)
	{
		LightWaveLib.LightWave.ML_SaveHBI(lw, file, mode);
	}

	public unsafe LightWave LoadBMP(string file, Mode mode)
	{
		LightWaveLib.LightWave.ML_LoadBMP(lw, file, mode);
		return this;
	}

	public unsafe void SaveAsBMP(string file, Mode mode)
	{
		LightWaveLib.LightWave.ML_SaveBMP(lw, file, mode);
	}

	/// <summary>
	/// Writes row j inside the window as CSV: i, x, real, imaginary, amplitude, phase, intensity.
	/// </summary>
	public unsafe void SaveAsCSV(string file, int j)
	{
		// The row index j is passed unchanged to the native writer.
		LightWaveLib.LightWave.ML_SaveCSV(lw, file, j);
	}
}
