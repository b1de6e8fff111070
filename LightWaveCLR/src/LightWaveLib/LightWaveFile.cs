/*
 * Reads and writes a LightWave field on disk in its own binary formats, as one byte per sample of
 * a chosen part, as an 8-bit grey bitmap, and as a CSV row. Every writer goes through Write and
 * every tagged reader through Read, which turn any non-library exception into a LightWaveException
 * with FILEWRITE or FILEREAD and the file name; OpenRead reports FILEOPEN. The .lw and .ca formats
 * share SaveWave and LoadWave and differ in their tag and in whether samples are stored as
 * amplitude and phase. The image formats share ToBytes, which scales the chosen part to 0..255,
 * and FromBytes, which builds a fresh field and sets that part sample by sample.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using LightWaveCLR;

namespace LightWaveLib;

/// <summary>
/// The file formats, little-endian. .lw and .ca: a 4-byte tag, nx, ny (int32), px, py, λ (double),
/// form (int32), then the samples row 0 first, as (real, imaginary) or (amplitude, phase) floats.
/// .hbi: a tag, width, height (int32), one byte a sample, row 0 first. .bmp: an 8-bit grey bitmap,
/// row 0 at the bottom.
/// </summary>
public unsafe partial struct LightWave
{
	/// <summary>
	/// Four-byte ASCII tags that open each tagged format; Read compares a file's first four bytes
	/// with one of them before reading anything else.
	/// </summary>
	private const string TagLW = "LW01";
	private const string TagCA = "CA01";
	private const string TagHBI = "HBI1";

	/// <summary>
	/// Maps one sample, given as a pointer to its (real, imaginary) float pair, to a value that
	/// ToBytes then scales by 255.
	/// </summary>
	private delegate double PartFunc(float* c);

	private static FileStream OpenRead(string file)
	{
		try
		{
			return File.OpenRead(file);
		}
		catch (Exception e)
		{
			// Only opening is wrapped here, so a file that cannot be opened is FILEOPEN, while
			// failures after opening become FILEREAD in Read or ML_LoadBMP.
			throw Error(ErrorCode.FILEOPEN, $"{file}: {e.Message}");
		}
	}

	private static void Write(string file, Action<BinaryWriter> write)
	{
		// LightWaveExceptions raised inside the callback keep their own code; any other failure,
		// including one from File.Create, becomes FILEWRITE with the file name.
		try
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(file)))
			{
				write(w);
			}
		}
		catch (Exception e) when (e is not LightWaveException)
		{
			throw Error(ErrorCode.FILEWRITE, $"{file}: {e.Message}");
		}
	}

	private static void Read(string file, string tag, Action<BinaryReader> read)
	{
		// The stream is opened outside the try, so an open failure keeps its FILEOPEN code, and
		// the using closes the file on every path.
		using (BinaryReader r = new BinaryReader(OpenRead(file)))
		{
			try
			{
				// A file shorter than four bytes makes ReadBytes return fewer bytes, so it fails
				// this comparison too and is reported as not a tagged file.
				if (Encoding.ASCII.GetString(r.ReadBytes(4)) != tag)
				{
					throw Error(ErrorCode.FILEREAD, $"{file}: not a {tag} file");
				}
				read(r);
			}
			catch (Exception e) when (e is not LightWaveException)
			{
				throw Error(ErrorCode.FILEREAD, $"{file}: {e.Message}");
			}
		}
	}

	/// <summary>
	/// Writes the header in the order LoadWave reads it, then 8 bytes per sample; with polar set,
	/// each pair is stored as (amplitude, phase) instead of (real, imaginary).
	/// </summary>
	private static void SaveWave(LightWave* lw, string file, string tag, bool polar)
	{
		Write(file, w =>
		{
			w.Write(Encoding.ASCII.GetBytes(tag));
			w.Write(lw->nx);
			w.Write(lw->ny);
			w.Write(lw->px);
			w.Write(lw->py);
			w.Write(lw->Lambda);
			w.Write(lw->form);
			for (long m = 0; m < lw->Count; m++)
			{
				// Samples are adjacent float pairs in cmp, so sample m starts at float 2m; for
				// example, m = 3 is floats 6 and 7.
				float* c = lw->cmp + 2 * m;
				// Amp and Phs return doubles, which are narrowed to float so that every sample
				// takes exactly 8 bytes.
				w.Write(polar ? (float)Amp(c) : c[0]);
				w.Write(polar ? (float)Phs(c) : c[1]);
			}
		});
	}

	private static void LoadWave(LightWave* lw, string file, string tag, bool polar)
	{
		Read(file, tag, r =>
		{
			int nx = r.ReadInt32(), ny = r.ReadInt32();
			double px = r.ReadDouble(), py = r.ReadDouble(), lambda = r.ReadDouble();
			int form = r.ReadInt32();
			// The form is checked before anything is allocated, so a bad form leaves the field
			// untouched.
			if (!Enum.IsDefined(typeof(ComplexForm), form))
			{
				throw Error(ErrorCode.COMPLEX_FORM, $"{file}: form {form}");
			}
			// Rejects non-positive sizes and any header that promises more samples than the stream
			// holds, at 8 bytes per sample and counted in long so that nx * ny cannot overflow
			// int; a 16 x 16 file must still have 2048 bytes after its 40-byte header.
			if (nx <= 0 || ny <= 0 || (long)nx * ny * 8 > r.BaseStream.Length - r.BaseStream.Position)
			{
				throw Error(ErrorCode.FILEREAD, $"{file}: size {nx} x {ny}");
			}
			// Samples go into a new buffer, and the field takes it over through Replace only after
			// every read has succeeded, so a failing read leaves the old field in place.
			float* c = AllocCmp(nx, ny);
			for (long m = 0; m < (long)nx * ny; m++)
			{
				float a = r.ReadSingle(), b = r.ReadSingle();
				if (polar)
				{
					// In polar mode the stored pair is the amplitude and phase that SaveWave
					// wrote, and Polar receives it for this sample.
					Polar(c + 2 * m, a, b);
				}
				else
				{
					c[2 * m] = a;
					c[2 * m + 1] = b;
				}
			}
			lw->Replace(c, nx, ny);
			lw->px = px;
			lw->py = py;
			// Only the wave number is kept, derived from the file's wavelength as 2π / λ; λ = 5e-7
			// m gives k ≈ 1.2566e7 per metre.
			lw->k = Math.PI * 2.0 / lambda;
			lw->form = form;
		});
	}

	/// <summary>
	/// The .lw pair stores real and imaginary parts as they are, and the .ca pair stores amplitude
	/// and phase.
	/// </summary>
	public static void ML_SaveLW(LightWave* lw, string file) => SaveWave(lw, file, TagLW, false);

	public static void ML_LoadLW(LightWave* lw, string file) => LoadWave(lw, file, TagLW, false);

	public static void ML_SaveCA(LightWave* lw, string file) => SaveWave(lw, file, TagCA, true);

	public static void ML_LoadCA(LightWave* lw, string file) => LoadWave(lw, file, TagCA, true);

	// ------------------------------ images ------------------------------ //

	/// <summary>
	/// The part that mode names as one byte a sample, row 0 first: amplitude and intensity 0..255
	/// relative to the largest value, real and imaginary -1..1 relative to the largest amplitude,
	/// phase -π..π.
	/// </summary>
	private static byte[] ToBytes(LightWave* lw, Mode mode)
	{
		// Every mode divides by the value ML_WholeAmpMax returns for the whole field; an all-zero
		// field uses 1 so that the division stays defined.
		double max = ML_WholeAmpMax(lw);
		max = max > 0.0 ? max : 1.0;
		// With max = 2, a real part of -1 maps to (-0.5 + 1) / 2 = 0.25 and is stored as byte 64,
		// and a phase of 0 maps to 0.5 and is stored as 128.
		PartFunc b = mode switch
		{
			Mode.AMPLITUDE => c => Amp(c) / max,
			Mode.INTENSITY => c => Amp(c) * Amp(c) / (max * max),
			Mode.REAL => c => (c[0] / max + 1.0) / 2.0,
			Mode.IMAGINARY => c => (c[1] / max + 1.0) / 2.0,
			Mode.PHASE => c => (Phs(c) + Math.PI) / (Math.PI * 2.0),
			_ => throw Error(ErrorCode.PARAMETER, $"mode {mode}")
		};
		byte[] bytes = new byte[lw->Count];
		for (long m = 0; m < bytes.Length; m++)
		{
			// Adding 0.5 before truncation rounds to the nearest byte, and results outside 0..1
			// are clamped to 0 or 255.
			bytes[m] = (byte)Math.Max(0, Math.Min(255, (int)(b(lw->cmp + 2 * m) * 255.0 + 0.5)));
		}
		return bytes;
	}

	/// <summary>
	/// A new nx x ny field, pitch kept, whose part that mode names is set from b = byte / 255 as
	/// MainForm.LoadImage does.
	/// </summary>
	private static void FromBytes(LightWave* lw, int nx, int ny, Mode mode, Func<int, int, double> b)
	{
		// The setter is chosen before the field is replaced, so an unknown mode throws PARAMETER
		// without touching the field. Real and imaginary map 0..1 back to -1..1 and phase back to
		// -π..π, undoing ToBytes; amplitude and intensity take v as it is, so the scale that
		// ToBytes divided out is not restored.
		Action<int, int, double> set = mode switch
		{
			Mode.AMPLITUDE => (i, j, v) => lw->SetAmplitude(i, j, v),
			Mode.INTENSITY => (i, j, v) => lw->put(i, j, v),
			Mode.REAL => (i, j, v) => lw->SetReal(i, j, (float)(2.0 * v - 1.0)),
			Mode.IMAGINARY => (i, j, v) => lw->SetImag(i, j, (float)(2.0 * v - 1.0)),
			Mode.PHASE => (i, j, v) => lw->SetPhase(i, j, Math.PI * (2.0 * v - 1.0)),
			_ => throw Error(ErrorCode.PARAMETER, $"mode {mode}")
		};
		// A fresh buffer of the new size replaces the field, and then only the part the mode names
		// is set at each sample from b(i, j).
		lw->Replace(AllocCmp(nx, ny), nx, ny);
		ForEach(lw, false, (c, i, j) => set(i, j, b(i, j)));
	}

	public static void ML_SaveHBI(LightWave* lw, string file, Mode mode)
	{
		// The bytes are computed before the file is created, so a bad mode throws PARAMETER
		// without leaving an empty file behind.
		byte[] bytes = ToBytes(lw, mode);
		Write(file, w =>
		{
			w.Write(Encoding.ASCII.GetBytes(TagHBI));
			w.Write(lw->nx);
			w.Write(lw->ny);
			w.Write(bytes);
		});
	}

	public static void ML_LoadHBI(LightWave* lw, string file, Mode mode)
	{
		Read(file, TagHBI, r =>
		{
			int nx = r.ReadInt32(), ny = r.ReadInt32();
			// ReadBytes returns fewer bytes when the file ends early, which the length check turns
			// into a FILEREAD size error; non-positive sizes skip the read and fail the same
			// check.
			byte[] bytes = nx > 0 && ny > 0 ? r.ReadBytes(nx * ny) : null;
			if (bytes == null || bytes.Length != nx * ny)
			{
				throw Error(ErrorCode.FILEREAD, $"{file}: size {nx} x {ny}");
			}
			// Samples are stored row by row, so sample (i, j) is byte j * nx + i; for example, (2,
			// 1) in a 5-wide image is byte 7.
			FromBytes(lw, nx, ny, mode, (i, j) => bytes[j * nx + i] / 255.0);
		});
	}

	public static void ML_SaveBMP(LightWave* lw, string file, Mode mode)
	{
		byte[] bytes = ToBytes(lw, mode);
		int nx = lw->nx, ny = lw->ny;
		Write(file, w =>
		{
			using (Bitmap bmp = new Bitmap(nx, ny, PixelFormat.Format8bppIndexed))
			{
				// Palette entry n is grey level n, so each byte written is its own brightness.
				ColorPalette palette = bmp.Palette;
				for (int n = 0; n < 256; n++)
				{
					palette.Entries[n] = Color.FromArgb(n, n, n);
				}
				bmp.Palette = palette;
				BitmapData data = bmp.LockBits(new Rectangle(0, 0, nx, ny), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
				for (int j = 0; j < ny; j++)
				{
					// Rows are copied one at a time because a bitmap row is Stride bytes long,
					// which can exceed nx. Each row is also flipped so that field row 0 lands in
					// the bottom bitmap row; with ny = 3, row 0 goes to bitmap row 2.
					Marshal.Copy(bytes, j * nx, data.Scan0 + (ny - 1 - j) * data.Stride, nx);
				}
				bmp.UnlockBits(data);
				bmp.Save(w.BaseStream, ImageFormat.Bmp);
			}
		});
	}

	public static void ML_LoadBMP(LightWave* lw, string file, Mode mode)
	{
		// The stream stays open while the bitmap is in use, as GDI+ requires for a bitmap built
		// from a stream; decoding errors become FILEREAD.
		using (FileStream s = OpenRead(file))
		{
			Bitmap bmp;
			try
			{
				bmp = new Bitmap(s);
			}
			catch (Exception e)
			{
				throw Error(ErrorCode.FILEREAD, $"{file}: {e.Message}");
			}
			using (bmp)
			{
				// Any image format the platform decodes is accepted. GetBrightness gives 0..1 per
				// pixel, and rows are flipped back so that the bottom image row becomes field row
				// 0.
				FromBytes(lw, bmp.Width, bmp.Height, mode, (i, j) => bmp.GetPixel(i, bmp.Height - 1 - j).GetBrightness());
			}
		}
	}

	/// <summary>
	/// Row j inside the window, a line a sample after a header line.
	/// </summary>
	public static void ML_SaveCSV(LightWave* lw, string file, int j)
	{
		// A row outside the field is a PARAMETER error, while a row inside the field but outside
		// the window produces a file holding only the header line.
		if (j < 0 || j >= lw->ny)
		{
			throw Error(ErrorCode.PARAMETER, $"row {j}");
		}
		StringBuilder text = new StringBuilder("i,x,real,imaginary,amplitude,phase,intensity\r\n");
		lw->GetWindow(out int i0, out int i1, out int j0, out int j1);
		if (j >= j0 && j < j1)
		{
			for (int i = i0; i < i1; i++)
			{
				float* c = lw->At(i, j);
				// Invariant culture keeps decimal points from clashing with the commas, and
				// intensity is written as the squared amplitude.
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6}",
					i, lw->X(i), c[0], c[1], Amp(c), Phs(c), Amp(c) * Amp(c)));
			}
		}
		// The whole text is built first and written as ASCII in one call.
		Write(file, w => w.Write(Encoding.ASCII.GetBytes(text.ToString())));
	}
}
