namespace LightWaveCLR.Browser
{
	/// <summary>
	/// What the window holds: nothing yet (Ready), a loaded LW file, a loaded image, a wave made
	/// in memory, or a wave handed on from another window (Selected).
	/// </summary>
	public enum State
	{
		Ready,
		Load,
		LoadImage,
		Temp,
		Selected
	}

	/// <summary>
	/// A propagation over a distance, run on the calculation thread.
	/// </summary>
	public delegate LightWave CalcPropFunc(double distance);

	public enum QuantizeMode
	{
		Amplitude,
		Phase
	}
}
