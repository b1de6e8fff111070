namespace LightWaveCLR.Browser
{
	using System;

	/// <summary>
	/// One entry of the undo stack: a wave with the step that made it, its selection, and its
	/// largest amplitudes, cached until they are invalidated.
	/// </summary>
	public class LightWavePlus : IDisposable
	{
		private LightWave lw;
		private double maxAmplitude = -1;
		private double maxAmplitudeWin = -1;

		public string Text;
		public bool Selected;
		public int Id;

		public LightWavePlus(LightWave alw, int id)
		{
			lw = alw;
			Id = id;
		}

		public LightWave LightWave
		{
			get
			{
				return lw;
			}
		}

		/// <summary>
		/// What the status bar shows for the entry: the step that made it.
		/// </summary>
		public string Caption
		{
			get
			{
				return Text ?? "(Memory Object)";
			}
		}

		public double MaxAmplitude
		{
			get
			{
				if (maxAmplitude < 0)
					maxAmplitude = lw.GetAmplitudeMaxWhole();
				return maxAmplitude;
			}
		}

		public double MaxAmplitudeWin
		{
			get
			{
				if (maxAmplitudeWin < 0)
					maxAmplitudeWin = lw.GetAmplitudeMax();
				return maxAmplitudeWin;
			}
		}

		public void InvalidateMax()
		{
			maxAmplitude = -1;
			maxAmplitudeWin = -1;
		}

		public void InvalidateMaxWin()
		{
			maxAmplitudeWin = -1;
		}

		public void Dispose()
		{
			lw.Dispose();
		}
	}
}
