namespace WaveFieldLib
{
	/// <summary>
	/// A vector of three doubles, used through pointers by the WaveFront dialogs.
	/// </summary>
	public struct Vector
	{
		public double x;
		public double y;
		public double z;

		public double get_X()
		{
			return this.x;
		}

		public double get_Y()
		{
			return this.y;
		}

		public double get_Z()
		{
			return this.z;
		}
	}

	/// <summary>
	/// The parameters of a sampled field: sampling numbers, pitches and wavelength in metres, and
	/// the normal vector of its plane.
	/// </summary>
	public struct FieldParam
	{
		public int Nx;
		public int Ny;
		public double Px;
		public double Py;
		public double Lambda;
		public Vector Normal;

		public FieldParam(int nx, int ny, double p, double lambda)
		{
			this.Nx = nx;
			this.Ny = ny;
			this.Px = p;
			this.Py = p;
			this.Lambda = lambda;
			this.Normal = new Vector { z = 1.0 };
		}
	}

	public struct ComplexDouble
	{
		public double re;
		public double im;
	}
}
