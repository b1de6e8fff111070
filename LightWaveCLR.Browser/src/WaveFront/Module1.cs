namespace WaveFront
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using WaveFieldLib;

	/// <summary>
	/// Unmanaged memory and vector helpers for the dialogs, and the processor and thread counts.
	/// </summary>
	public static unsafe class Module1
	{
		public static void* @new(ulong size)
		{
			return (void*)Marshal.AllocHGlobal((IntPtr)(long)size);
		}

		public static void delete(void* p)
		{
			Marshal.FreeHGlobal((IntPtr)p);
		}

		public static Vector* InitVector(Vector* v, double x, double y, double z)
		{
			v->x = x;
			v->y = y;
			v->z = z;
			return v;
		}

		public static Vector* InitVector(Vector* to, Vector* from)
		{
			*to = *from;
			return to;
		}

		public static void SetVectorX(Vector* v, double x)
		{
			v->x = x;
		}

		public static void SetVectorY(Vector* v, double y)
		{
			v->y = y;
		}

		public static void SetVectorZ(Vector* v, double z)
		{
			v->z = z;
		}

		/// <summary>
		/// Scales the vector to unit length; a zero vector stays as it is.
		/// </summary>
		public static void Normalize(Vector* v)
		{
			double length = Math.Sqrt(v->x * v->x + v->y * v->y + v->z * v->z);
			if (length > 0.0)
			{
				InitVector(v, v->x / length, v->y / length, v->z / length);
			}
		}

		public static int GetProcessorCount()
		{
			return Environment.ProcessorCount;
		}

		/// <summary>
		/// The number of threads the field computations use: one a processor.
		/// </summary>
		public static int GetThreadCount()
		{
			return GetProcessorCount();
		}
	}

	public static unsafe class Util
	{
		public static void polar(ComplexDouble* p, double amp, double phase)
		{
			p->re = amp * Math.Cos(phase);
			p->im = amp * Math.Sin(phase);
		}

		public static void complex(ComplexDouble* p, double re, double im)
		{
			p->re = re;
			p->im = im;
		}

		/// <summary>
		/// Rescales the shown angle from the previous unit to the one now selected in the list,
		/// kept within the control's range.
		/// </summary>
		public static void convertAngle(NumericUpDown nud, ComboBox list, AngleUnits previous)
		{
			decimal value = (decimal)new Angle((double)nud.Value, previous).Value((AngleUnits)list.SelectedIndex);
			nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, value));
		}
	}

	/// <summary>
	/// The angle units in the order of the dialogs' unit lists.
	/// </summary>
	public enum AngleUnits
	{
		deg,
		rad,
		pi
	}

	public struct Angle
	{
		private static readonly double[] radians = { Math.PI / 180.0, 1.0, Math.PI };

		private double rad;

		public Angle(double value, AngleUnits unit)
		{
			this.rad = value * radians[(int)unit];
		}

		public double Value(AngleUnits unit)
		{
			return this.rad / radians[(int)unit];
		}
	}

	/// <summary>
	/// Lengths shown as a value with a unit list of m, mm, μm and nm.
	/// </summary>
	public static class Length
	{
		private static readonly double[] metres = { 1.0, 1E-03, 1E-06, 1E-09 };

		public static double GetValue(NumericUpDown nud, ComboBox list)
		{
			return (double)nud.Value * metres[Math.Max(0, list.SelectedIndex)];
		}

		/// <summary>
		/// Shows the length in the largest unit in which it is at least 1 and fits the control,
		/// else in nm: 6.328E-07 m shows as 632.800 nm.
		/// </summary>
		public static void SetControl(double value, NumericUpDown nud, ComboBox list)
		{
			int unit = 0;
			while (unit < metres.Length - 1 && !(Math.Abs(value) >= metres[unit] && Math.Abs(value) / metres[unit] <= (double)nud.Maximum))
			{
				unit++;
			}
			list.SelectedIndex = unit;
			nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, (decimal)(value / metres[unit])));
		}
	}
}
